// Stand-in for the ad services behind TechMgr (OGAd: interstitial and rewarded-video ads; OGCrossSell: the
// maker's cross-promotion ads). No ad network is reached: a load fills at once, showing is logged.
using UnityEngine;

public class OGAd
{
    private bool m_interstitialLoaded;
    private bool m_videoLoaded;

    public void LoadInterstitial()
    {
        m_interstitialLoaded = true;
        Debug.Log("OGAd LoadInterstitial: filled");
    }

    public void LoadVideo()
    {
        m_videoLoaded = true;
        Debug.Log("OGAd LoadVideo: filled");
    }

    public bool HasInterstitial()
    {
        return m_interstitialLoaded;
    }

    public bool HasVideo()
    {
        return m_videoLoaded;
    }

    public void ShowInterstitial()
    {
        if (!m_interstitialLoaded)
        {
            Debug.Log("OGAd ShowInterstitial: no interstitial loaded");
            return;
        }
        m_interstitialLoaded = false;
        Debug.Log("OGAd ShowInterstitial");
    }
}

public class OGCrossSell
{
    public void ShowFullAd()
    {
        Debug.Log("OGCrossSell ShowFullAd: cross-promotion ad shown");
    }
}
