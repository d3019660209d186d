/*
 * Plays Let's Fight from home on a fresh install and for a saved returning player, then moves
 * scenes directly through Scenes. It checks which canvas, state, music and layout each path ends
 * in. The returning-player case writes GameDb.json into the empty data folder before Start so the
 * saved flags are loaded.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class HomeTests : SceneTest
{
    [Fact]
    public void FirstPlayShowsTheAlertThenTheTableLeadsToRivalModeWithTheTutorial()
    {
        Start();
        Wait(1.5f);
        HomeScene home = Find<HomeScene>();
        home.OnLetsFightBtnClick_CheckSurvey();
        Assert.Equal(GameMgr.SceneEnum.HomeScene_AlertShow, Game.curSceneState);
        Assert.True(home.GameAlertGroup.activeSelf);

        // Accepting the alert starts the switch; three seconds of frames later home's canvas is
        // off, rival mode runs with the tutorial and the banner is hidden.
        home.OnCustomAlertClick();
        Wait(3f);
        RivalModeScene rival = Find<RivalModeScene>();
        Assert.True(rival.m_canvas.activeSelf);
        Assert.False(home.m_canvas.activeSelf);
        Assert.Equal(GameMgr.SceneEnum.RivalModeScene, Game.curSceneState);
        Assert.Equal(Vector3.zero, home.Title1Image.transform.localScale);
        Assert.Equal(new Vector2(483, 554), home.TableImage.rectTransform.sizeDelta);
        Assert.Same(Game.Audios.BGM, Game.Audios.AudioSources[0].clip);
        Assert.True(Db.HomeScene_FirstTimeAlertShow);
        Assert.False(Game.BannerGroup.activeSelf);

        // A right hit in the tutorial is expected to leave ManA at A2 within a tenth of a second.
        rival.Tutorial.Tutorial_HitRight();
        Wait(0.1f);
        Assert.Equal("A2", Find<Core>().ManACurPos);
    }

    [Fact]
    public void SecondPlaySkipsTheAlertAndAfterTheTutorialShowsTheRules()
    {
        File.WriteAllText(Application.persistentDataPath + "/GameDb.json",
            "{\"isVirginDb\":false,\"gameDbSchemaVersion\":2,\"HomeScene_FirstTimeAlertShow\":true,\"isTutorialPass\":true,\"OutterStageOrder\":9}");
        Start();
        // The banner is moved away first, so the last assertion shows that entering rival mode
        // sets it back to the origin.
        Game.BannerGroup.transform.localPosition = new Vector3(0, -500, 0);
        Find<HomeScene>().OnLetsFightBtnClick_CheckSurvey();
        Assert.NotEqual(GameMgr.SceneEnum.HomeScene_AlertShow, Game.curSceneState);
        Wait(3f);
        Assert.Equal(GameMgr.SceneEnum.RivalModeScene_RuleShow, Game.curSceneState);
        Assert.True(Find<RivalModeScene>().RuleAlertGroup.activeSelf);
        Assert.Equal(Vector3.zero, Game.BannerGroup.transform.localPosition);
    }

    [Fact]
    public void ScenesGoToCloseAndRestart()
    {
        Start();
        Scenes scenes = Game.Scenes;
        scenes.GoToScene<RivalModeScene>();
        Wait(0.2f);
        Assert.NotNull(Find<RivalModeScene>());
        Assert.Null(Find<HomeScene>());

        scenes.CloseScene<RivalModeScene>();
        Assert.Null(Find<RivalModeScene>());

        scenes.PopupAndShowScene<RivalModeScene>();
        Wait(0.1f);
        // RestartScenes removes the popped-up rival scene at once, and home is active again after
        // one short wait.
        scenes.RestartScenes();
        Assert.Null(Find<RivalModeScene>());
        Wait(0.1f);
        Assert.True(Find<HomeScene>().m_canvas.activeSelf);
        Assert.Equal(GameMgr.SceneEnum.HomeScene, Game.curSceneState);
    }
}
