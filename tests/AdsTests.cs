/*
 * Tests of the ad rules, driven through SceneTest's Start and Wait in game time: when ads load,
 * the daily video quota, when the banner shows, the remove-ads hint on the banner, and how many
 * attempts and how much time an interstitial needs. Some tests seed the saved JSON files before
 * Start so that the game loads them, and others set Db and Game fields after it; the remote-config
 * limits come from the defaults in OGRemoteConfig.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class AdsTests : SceneTest
{
    /// <summary>
    /// A day key: 372 is 12 × 31, so every date gets its own number and later dates get larger
    /// ones, e.g. Dec 31 is 372Y + 403 and the next Jan 1 is 372Y + 404; Today - 1 therefore always
    /// reads as an earlier day.
    /// </summary>
    static int Today => DateTime.UtcNow.Year * 372 + DateTime.UtcNow.Month * 31 + DateTime.UtcNow.Day;

    [Fact]
    public void TheAdLoopLoadsAnInterstitialAndAVideoAfterThreeSeconds()
    {
        Start();
        // The waits at 2.5 s and 3.1 s bracket the three-second delay before the first loads.
        Wait(2.5f);
        Assert.False(TechMgr.Ad.HasInterstitial());
        Wait(0.6f);
        Assert.True(TechMgr.Ad.HasInterstitial());
        Assert.True(TechMgr.Ad.HasVideo());
    }

    [Fact]
    public void TheDailyVideoQuotaStopsVideosUntilANewDay()
    {
        Start();
        // The quota is set to full for today before the first load at 3 s, so that load has to
        // mark it as run out.
        Db.NumOfTodayVideoWatch = TechMgr.Remote.Config.AdVideoWatchLimitPerDay;
        Db.RunOutOfVideoQuotaDate = Today;
        Wait(3.1f);
        Assert.True(Db.RunOutOfVideoQuota);
        Assert.Equal(Today, Db.RunOutOfVideoQuotaDate);
        Assert.False(TechMgr.Ad.HasVideo());

        // With the run-out date moved back a day, a refresh starts a new day: the flag clears and
        // the count drops to 0.
        Db.RunOutOfVideoQuotaDate = Today - 1;
        Game.LoadAndRefreshVideo();
        Assert.False(Db.RunOutOfVideoQuota);
        Assert.Equal(0, Db.NumOfTodayVideoWatch);
    }

    [Theory]
    [InlineData(true, 9, false, true)]
    [InlineData(false, 9, false, false)]
    [InlineData(true, 1, false, false)]
    [InlineData(true, 9, true, false)]
    public void TheBannerShowsOnlyWhenItsConditionsHold(bool tutorialPass, int stage, bool removeAds, bool shown)
    {
        // Only the first row meets all three conditions: tutorial passed, stage 9 at or above
        // AdBannerShowFromStageNum (2), and ads not removed.
        File.WriteAllText(Application.persistentDataPath + "/GameDb.json",
            $"{{\"isVirginDb\":false,\"gameDbSchemaVersion\":2,\"isTutorialPass\":{tutorialPass.ToString().ToLower()},\"OutterStageOrder\":{stage},\"IsRemoveAds\":{removeAds.ToString().ToLower()}}}");
        Start();
        Wait(5.2f);
        Assert.Equal(shown, Game.IsBannerShow);
        Assert.Equal(shown, Game.BannerGroup.activeSelf);
    }

    [Fact]
    public void AShownBannerBringsTheRemoveAdsHintBackAfterTheRefreshInterval()
    {
        File.WriteAllText(Application.persistentDataPath + "/Stats.json", "{\"accumAppTimeInSeconds\":600}");
        Start();
        Game.BannerController.Show();
        Game.ShowBannerWithCondition();
        Assert.False(Game.BannerController.RemoveAdsImage.gameObject.activeSelf);
        // This is past BannerRefreshInterval (60 s by default), so the next call shows the hint
        // again; 3.1 s later it is hidden.
        Wait(TechMgr.Remote.Config.BannerRefreshInterval + 1f);
        Game.ShowBannerWithCondition();
        Wait(0.1f);
        Assert.True(Game.BannerController.RemoveAdsImage.gameObject.activeSelf);
        Wait(3.1f);
        Assert.False(Game.BannerController.RemoveAdsImage.gameObject.activeSelf);
    }

    [Fact]
    public void TheInterstitialShowsOnlyAfterEnoughAttemptsAndTime()
    {
        Start();
        Db.OutterStageOrder = 9;
        Wait(3.1f);
        Game.numOfAttempt = 4;
        Game.ShowInterStitialWithCondition();
        // At 3.1 s not enough time has passed yet. With "3,120" from AdInterstitialShowLogic, 3
        // attempts are refused and 4 are shown; the sum counts either an interstitial or a
        // cross-sell, and a show resets the attempts to 0.
        Assert.Equal(0, Db.NumOfInterstitialShow + Db.NumOfCrossSellShow);

        Wait(121f);
        Game.numOfAttempt = 3;
        Game.ShowInterStitialWithCondition();
        Assert.Equal(0, Db.NumOfInterstitialShow + Db.NumOfCrossSellShow);
        Game.numOfAttempt = 4;
        Game.ShowInterStitialWithCondition();
        Assert.Equal(1, Db.NumOfInterstitialShow + Db.NumOfCrossSellShow);
        Assert.Equal(0, Game.numOfAttempt);
    }

    [Fact]
    public void NoInterstitialBeforeItsStageOrWithAdsRemoved()
    {
        Start();
        // The freshly started game is expected to be below AdInterstitialShowFromStageNum. A
        // refused call leaves numOfAttempt at 10.
        Wait(125f);
        Game.numOfAttempt = 10;
        Game.ShowInterStitialWithCondition();
        Db.OutterStageOrder = 9;
        Db.IsRemoveAds = true;
        Game.ShowInterStitialWithCondition();
        Assert.Equal(0, Db.NumOfInterstitialShow + Db.NumOfCrossSellShow);
        Assert.Equal(10, Game.numOfAttempt);
    }
}
