/*
 * Holds the game's progress, ad and prompt counters as public fields so that JsonUtility can write
 * them to GameDb.json and read them back through OGDatastore; the field initializers are a new
 * player's values.
 */
using System;

[Serializable]
public class GameDb
{
    /// <summary>
    /// Written to the JSON with the other fields, so a loaded file carries the version it was saved
    /// with.
    /// </summary>
    public int gameDbSchemaVersion = 2;
    public bool isVirginDb = true;

    // Game progress
    public bool isTutorialPass = false;
    public bool IsRivalModeComplete = false;
    public bool HomeScene_FirstTimeAlertShow = false;
    public int OutterStageOrder = 1;
    public bool isLevel5RatusShow = false;
    public float BiasPercentagePivot = 10f;
    public bool[] RivalMode_GifShare = new bool[10];

    // Ads and purchases
    public bool IsRemoveAds = false;
    public float LastInterstitialShowTimeInSeconds = 0f;
    public int NumOfInterstitialShow = 0;
    public int NumOfCrossSellShow = 0;
    public int NumOfTodayVideoWatch = 0;
    public bool RunOutOfVideoQuota = false;
    public int RunOutOfVideoQuotaDate = 0;

    // Prompts
    public int NumOfRateUsShow = 0;
    public int NumOfShareShow = 0;
    public int NumOfShareShare = 0;
    public int NumOfShareClose = 0;
}
