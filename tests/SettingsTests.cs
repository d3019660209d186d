/*
 * Works the settings buttons from home and from rival mode. These are the list toggle with its
 * dimmed background, music mute, the page and rate-us buttons, the credits and how-to-play panels,
 * the home button and restore purchases. Buttons that leave the game are checked by what appears
 * in Log.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : SceneTest
{
    [Fact]
    public void SettingsListOpensAndCloses()
    {
        Start();
        Settings settings = Game.Settings;
        settings.OnSettingBtnDown();
        Wait(0.5f);
        Assert.True(settings.IsSettingShow);
        Assert.Same(settings.CrossSprite, settings.SettingBtnImage.sprite);
        Assert.True(settings.SettingListGroup.activeSelf);
        Assert.True(settings.BgImage.gameObject.activeSelf);
        // The background fades to an alpha of 0.7, compared to three decimal places.
        Assert.Equal(0.7f, settings.BgImage.color.a, 3);

        settings.OnSettingBtnDown();
        Wait(0.5f);
        Assert.False(settings.IsSettingShow);
        Assert.Same(settings.ListSprite, settings.SettingBtnImage.sprite);
        Assert.False(settings.SettingListGroup.activeSelf);
        // When closed, the list rests 300 units left of the settings button.
        Assert.Equal(settings.SettingBtnImage.rectTransform.localPosition.x - 300, settings.SettingListGroup.transform.localPosition.x);
    }

    [Fact]
    public void VolumeMutesAndUnmutesTheMusic()
    {
        Start();
        Game.Settings.OnVolumeBtnDown();
        // Audio source 0 carries the background music: mute stops it and swaps the sprite, and a
        // second press plays it again.
        Assert.False(Game.Audios.AudioSources[0].isPlaying);
        Assert.Same(Game.Settings.MuteSprite, Game.Settings.VolumeBtnImage.sprite);
        Game.Settings.OnVolumeBtnDown();
        Assert.True(Game.Audios.AudioSources[0].isPlaying);
        Assert.Same(Game.Settings.UnMuteSprite, Game.Settings.VolumeBtnImage.sprite);
    }

    [Fact]
    public void FacebookAndRateUsOpenTheirPages()
    {
        Start();
        Game.Settings.OnFacebookBtnDown();
        Assert.Contains("https://www.facebook.com/RentelorStudio/", Log.ToString());

        // Each rate-us press counts a show, and the alert reply decides the rest. "0,1" leaves the
        // store page unopened and "1,2" opens it, once the frame that runs the alert callback has
        // passed.
        Game.Settings.OnRateUsBtnDown();
        Assert.Equal(1, Db.NumOfRateUsShow);
        OGNativeHelper nativeHelper = Find<OGNativeHelper>();
        nativeHelper.OnAlertDismissed("0,1");
        Wait(0.1f);
        Assert.DoesNotContain(OGKey.StoreURL, Log.ToString());
        Game.Settings.OnRateUsBtnDown();
        nativeHelper.OnAlertDismissed("1,2");
        Wait(0.1f);
        Assert.Contains(OGKey.StoreURL, Log.ToString());
    }

    [Fact]
    public void CreditsScrollAndHowToPlayOpenAndClose()
    {
        Start();
        Settings settings = Game.Settings;
        settings.OnCreditBtnDown();
        Assert.Equal(GameMgr.SceneEnum.HomeScene_Credit, Game.curSceneState);
        // Ten seconds of scrolling leaves the credits near halfway, between 0.45 and 0.55.
        Wait(10f);
        Assert.InRange(settings.CreditPanel.GetComponent<ScrollRect>().verticalNormalizedPosition, 0.45f, 0.55f);
        settings.OnCreditCloseBtnDown();
        Assert.False(settings.CreditPanel.activeSelf);
        Assert.Equal(GameMgr.SceneEnum.HomeScene, Game.curSceneState);

        settings.OnHowToPlayBtnDown();
        Assert.True(settings.HowToPlayPanel.activeSelf);
        Assert.Equal(GameMgr.SceneEnum.HomeScene_HowToPlay, Game.curSceneState);
        settings.OnHowToPlayCloseBtnDown();
        Assert.False(settings.HowToPlayPanel.activeSelf);
        Assert.Equal(GameMgr.SceneEnum.HomeScene, Game.curSceneState);
    }

    [Fact]
    public void HomeButtonBringsHomeBackAndHidesTheOtherScenes()
    {
        Start();
        PlayFromHome();
        // The home button hides the rival scene's canvas but keeps the scene, since Find still
        // returns it.
        Game.Settings.OnHomeBtnDown();
        Wait(0.2f);
        Assert.False(Find<RivalModeScene>().m_canvas.activeSelf);
        Assert.True(Find<HomeScene>().m_canvas.activeSelf);
        Assert.Equal(GameMgr.SceneEnum.HomeScene, Game.curSceneState);
    }

    [Fact]
    public void RestoreTellsTheUserAndOnlyAnOwnedProductRemovesAds()
    {
        Start();
        // With nothing owned, restore only shows an alert. After remove_ads is granted, it sets
        // IsRemoveAds and hides the no-ads icon and the banner.
        Game.Settings.OnRestoreBtnDown();
        Assert.False(Db.IsRemoveAds);
        Assert.Contains("ShowAlert", Log.ToString());

        TechMgr.Billing.GrantOwnedProductForTest("remove_ads");
        Game.Settings.OnRestoreBtnDown();
        Assert.True(Db.IsRemoveAds);
        Assert.False(Game.Settings.NoAdsImage.gameObject.activeSelf);
        Assert.False(Game.BannerGroup.activeSelf);
    }
}
