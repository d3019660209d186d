// Stand-in for the remote-config service behind TechMgr (OGRemote): there is no remote-config server, so
// Config holds the local defaults of the settings the game reads.
using System;

public class OGRemote
{
    public OGRemoteConfig Config = new OGRemoteConfig();
}

[Serializable]
public class OGRemoteConfig
{
    // "attempts,seconds" pairs: after that many attempts, an interstitial at most every that many seconds.
    public string AdInterstitialShowLogic = "3,120,6,60";
    public int AdBannerShowFromStageNum = 2;
    public int AdInterstitialShowFromStageNum = 2;
    public float BannerRefreshInterval = 60f;
    public int AdVideoWatchLimitPerDay = 10;
}
