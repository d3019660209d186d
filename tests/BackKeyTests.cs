/*
 * Presses Escape in the home and rival mode states through Press, which queues the key and runs
 * one frame. It checks that Escape first closes whatever is open, then moves to an expected state.
 * A quit is requested only from the bare home scene. The rival mode cases reach that scene with
 * PlayFromHome before forcing a state.
 */
using UnityEngine;
using Xunit;

public class BackKeyTests : SceneTest
{
    [Fact]
    public void BackOnHomeClosesTheSettingsFirstThenQuits()
    {
        // The first Escape closes the settings list without quitting, and only the second, with
        // nothing open, sets QuitRequested.
        Start();
        Game.Settings.OnSettingBtnDown();
        Press(KeyCode.Escape);
        Assert.False(Game.Settings.IsSettingShow);
        Assert.False(PlayerLoop.QuitRequested);
        Press(KeyCode.Escape);
        Assert.True(PlayerLoop.QuitRequested);
    }

    [Fact]
    public void BackClosesTheHomePanels()
    {
        Start();
        Game.Settings.OnCreditBtnDown();
        Press(KeyCode.Escape);
        Assert.False(Game.Settings.CreditPanel.activeSelf);
        Game.Settings.OnHowToPlayBtnDown();
        Press(KeyCode.Escape);
        Assert.False(Game.Settings.HowToPlayPanel.activeSelf);
        Assert.Equal(GameMgr.SceneEnum.HomeScene, Game.curSceneState);
        // This opens the first-time alert from home; after Escape the save's alert flag is set and
        // the alert group is hidden.
        Find<HomeScene>().OnLetsFightBtnClick_CheckSurvey();
        Press(KeyCode.Escape);
        Assert.True(Db.HomeScene_FirstTimeAlertShow);
        Assert.False(Find<HomeScene>().GameAlertGroup.activeSelf);
    }

    /// <summary>
    /// Each row is a state forced with SetCurScene and the state expected after one Escape and half
    /// a second of frames; for example, ReviveShow ends in Retry rather than plain rival mode.
    /// </summary>
    [Theory]
    [InlineData(GameMgr.SceneEnum.RivalModeScene, GameMgr.SceneEnum.RivalModeScene)]
    [InlineData(GameMgr.SceneEnum.RivalModeScene_RuleShow, GameMgr.SceneEnum.RivalModeScene)]
    [InlineData(GameMgr.SceneEnum.RivalModeScene_ReviveShow, GameMgr.SceneEnum.RivalModeScene_Retry)]
    [InlineData(GameMgr.SceneEnum.RivalModeScene_Retry, GameMgr.SceneEnum.RivalModeScene)]
    [InlineData(GameMgr.SceneEnum.RivalModeScene_GIFShareShow, GameMgr.SceneEnum.RivalModeScene)]
    [InlineData(GameMgr.SceneEnum.Tutorial_SkipAlert1, GameMgr.SceneEnum.RivalModeScene)]
    [InlineData(GameMgr.SceneEnum.Tutorial_SkipAlert2, GameMgr.SceneEnum.RivalModeScene)]
    public void BackInEachRivalModeState(GameMgr.SceneEnum state, GameMgr.SceneEnum after)
    {
        Start();
        PlayFromHome();
        Game.SetCurScene(state);
        Press(KeyCode.Escape);
        Wait(0.5f);
        Assert.Equal(after, Game.curSceneState);
        Assert.False(PlayerLoop.QuitRequested);
        // Some exits also leave a mark: leaving SkipAlert2 passes the tutorial, leaving Retry
        // counts one attempt, and leaving the share popup counts one close.
        if (state == GameMgr.SceneEnum.Tutorial_SkipAlert2)
            Assert.True(Db.isTutorialPass);
        if (state == GameMgr.SceneEnum.RivalModeScene_Retry)
            Assert.Equal(1, Game.numOfAttempt);
        if (state == GameMgr.SceneEnum.RivalModeScene_GIFShareShow)
            Assert.Equal(1, Db.NumOfShareClose);
    }

    [Fact]
    public void PauseInRivalModeOpensTheSettingsAndBackClosesThem()
    {
        Start();
        PlayFromHome();
        PlayerLoop.SendApplicationPause(true);
        Assert.True(Game.Settings.IsSettingShow);
        Press(KeyCode.Escape);
        Assert.False(Game.Settings.IsSettingShow);
        Assert.Equal(GameMgr.SceneEnum.RivalModeScene, Game.curSceneState);
    }

    [Fact]
    public void BackIsIgnoredWhileNotAllowed()
    {
        Start();
        // With canBack cleared the press does nothing, so no quit is requested even from home.
        Game.canBack = false;
        Press(KeyCode.Escape);
        Assert.False(PlayerLoop.QuitRequested);
    }
}
