// Stand-in for the remote-config service behind TechMgr (OGRemote): there is no remote-config server, so
// Config holds the local defaults of the settings the game reads.
using System;

public class OGRemote
{
    public OGRemoteConfig Config = new OGRemoteConfig();
}

/// <summary>The remotely tunable settings, at their local defaults.</summary>
[Serializable]
public class OGRemoteConfig
{
    /// <summary>"attempts,seconds" pairs: after that many attempts, an interstitial at most every that many seconds.</summary>
    public string AdInterstitialShowLogic = "3,120,6,60";
    public int AdBannerShowFromStageNum = 2;
    public int AdInterstitialShowFromStageNum = 2;
    public float BannerRefreshInterval = 60f;
    public int AdVideoWatchLimitPerDay = 10;
}
