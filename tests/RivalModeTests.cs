/*
 * Works the rival mode scene and its tutorial. It covers tutorial hits that move ManA and drive
 * the swing cooldown, hit-backs when the hit position matches, and the two-step skip alert. It
 * also covers the tutorial's screen scaling and the rule, resume, revive and retry buttons. Fields
 * of Core and the tutorial are set by hand before a call so one handler can be checked alone.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class RivalModeTests : SceneTest
{
    [Fact]
    public void HitLeftMovesManAAndSwingsWithACooldown()
    {
        Start();
        PlayFromHome();
        RivalModeTutorial tutorial = Find<RivalModeTutorial>();
        Core core = Find<Core>();
        // With ManA at A2 and the first tutorial step begun, a left hit moves it to A1 and passes
        // that step.
        core.ManACurPos = "A2";
        tutorial.Tutorial_FirstTutorialStart = true;
        tutorial.Tutorial_HitLeft();
        Assert.Equal("A1", core.ManACurPos);
        Assert.True(tutorial.Tutorial_FirstTutorialPass);
        Wait(0.1f);
        Assert.Equal(new Vector3(-387.6f, -240f, 0f), core.ManAImage.rectTransform.localPosition);
        Assert.True(core.IsInSwingColddown);
        Assert.Contains(Game.Audios.AudioSources, s => s.clip == Game.Audios.ManAUseForce && s.isPlaying);
        // A right hit during the swing cooldown leaves ManA at A1, and after another 0.3 seconds
        // the cooldown is over.
        tutorial.Tutorial_HitRight();
        Assert.Equal("A1", core.ManACurPos);
        Wait(0.3f);
        Assert.False(core.IsInSwingColddown);
        Assert.False(core.IsHitBack);
    }

    [Fact]
    public void HittingWhereTheBallComesHitsItBack()
    {
        Start();
        PlayFromHome();
        RivalModeTutorial tutorial = Find<RivalModeTutorial>();
        Core core = Find<Core>();
        // With hit-back allowed and the hit position at A2, a right hit counts as a hit-back at
        // once in the tutorial, and in Core after a tenth of a second.
        core.IsAbleToHitBack = true;
        core.ManAHitPos = "A2";
        tutorial.Tutorial_HitRight();
        Assert.True(tutorial.IsHitBack);
        Assert.False(core.HitOnTableNotificationImage.enabled);
        Wait(0.1f);
        Assert.True(core.IsHitBack);
        Assert.Contains(Game.Audios.AudioSources, s => s.clip == Game.Audios.PingPongPlayer && s.isPlaying);
    }

    [Fact]
    public void SkippingTheTutorialPassesItAndResetsTheMatch()
    {
        Start();
        PlayFromHome();
        RivalModeTutorial tutorial = Find<RivalModeTutorial>();
        RivalModeScene scene = Find<RivalModeScene>();
        tutorial.Tutorial_OnSkipBtnClick();
        Wait(0.3f);
        Assert.Equal(GameMgr.SceneEnum.Tutorial_SkipAlert1, Game.curSceneState);
        Assert.True(tutorial.SkipTutorialAlertGroup.activeSelf);
        // Yes on the first alert leads to the second, and OK there writes isTutorialPass to
        // GameDb.json immediately, before the three-second wait for the match reset.
        tutorial.Tutorail_OnSkipAlert1_YesBtnClick();
        Wait(0.5f);
        Assert.Equal(GameMgr.SceneEnum.Tutorial_SkipAlert2, Game.curSceneState);
        tutorial.Tutorial_OnSkipAlert2_OKBtnClick();
        Assert.True(Db.isTutorialPass);
        Assert.Contains("\"isTutorialPass\":true", File.ReadAllText(Application.persistentDataPath + "/GameDb.json"));
        Wait(3f);
        Assert.True(tutorial.IsTutorialSkip);
        Assert.True(tutorial.IsKnowTheRuleClick);
        Assert.False(tutorial.SkipGroup.activeSelf);
        Assert.False(tutorial.SkipTutorialAlertGroup.activeSelf);
        Core core = Find<Core>();
        // The expected table position is a fixed offset multiplied by UIScaleFactor.
        Assert.Equal(new Vector3(0, 105f, 0) * Game.UIScaleFactor, core.TableImage.rectTransform.localPosition);
        Assert.Equal(1f, scene.EnemyScorePadImage.color.a);
        Assert.Equal(1f, scene.DotText.color.a);
        Assert.Equal(GameMgr.SceneEnum.RivalModeScene, Game.curSceneState);
        Assert.True(Game.canBack);

        // Once the tutorial is skipped, the skip button no longer opens its alert.
        tutorial.Tutorial_OnSkipBtnClick();
        Assert.False(tutorial.IsSkipAlertShow);
    }

    [Fact]
    public void SkipAlertNoKeepsTheTutorial()
    {
        Start();
        PlayFromHome();
        RivalModeTutorial tutorial = Find<RivalModeTutorial>();
        tutorial.Tutorial_OnSkipBtnClick();
        Wait(0.3f);
        // No closes the alert and keeps the tutorial, so nothing is saved as passed.
        tutorial.Tutorail_OnSkipAlert1_NoBtnClick();
        Wait(0.3f);
        Assert.False(tutorial.SkipTutorialAlertGroup.activeSelf);
        Assert.False(tutorial.IsSkipAlertShow);
        Assert.False(Db.isTutorialPass);
    }

    [Fact]
    public void TheTutorialFitsItsLayoutToTheScreenOnce()
    {
        Start();
        // Positions are set on the prefab in ScenePrefabs[1] before the scene is built, so the
        // instance shows the scale applied to those prefab values.
        RivalModeScene prefab = (RivalModeScene)Game.Scenes.ScenePrefabs[1];
        RivalModeTutorial prefabTutorial = prefab.Tutorial;
        prefabTutorial.People10Line1Group.transform.localPosition = new Vector3(0, 100, 0);
        prefabTutorial.People10Line4Group.transform.localPosition = new Vector3(0, 400, 0);
        PlayFromHome();
        RivalModeTutorial tutorial = Find<RivalModeTutorial>();
        Assert.Equal(new Vector3(0, 100, 0) * Game.UIScaleFactor, tutorial.People10Line1Group.transform.localPosition);
        Assert.Equal(new Vector3(0, 400, 0) * Game.UIScaleFactor, tutorial.People10Line4Group.transform.localPosition);
        Assert.InRange(tutorial.Tutorial_GoLeftPanel.rectTransform.sizeDelta.x, 638.9f, 639.1f);
        // Running Init again must not scale a second time, so the group keeps the once-scaled
        // value.
        Find<RivalModeScene>().Init();
        Assert.Equal(new Vector3(0, 100, 0) * Game.UIScaleFactor, tutorial.People10Line1Group.transform.localPosition);
    }

    [Fact]
    public void RuleResumeRetryAndReviveEachEndInTheirState()
    {
        // With the tutorial already passed, entering rival mode stops at the rules alert.
        File.WriteAllText(Application.persistentDataPath + "/GameDb.json",
            "{\"isVirginDb\":false,\"gameDbSchemaVersion\":2,\"HomeScene_FirstTimeAlertShow\":true,\"isTutorialPass\":true}");
        Start();
        PlayFromHome();
        RivalModeScene scene = Find<RivalModeScene>();
        Assert.Equal(GameMgr.SceneEnum.RivalModeScene_RuleShow, Game.curSceneState);
        scene.RuleAlertOKBtnClick();
        Assert.False(scene.RuleAlertGroup.activeSelf);
        Assert.Equal(GameMgr.SceneEnum.RivalModeScene, Game.curSceneState);

        // Resume is expected to restart the paused music and allow Back again.
        Game.Audios.PauseBgm();
        Game.canBack = false;
        scene.OnResumeBtnClick();
        Assert.True(Game.Audios.AudioSources[0].isPlaying);
        Assert.True(Game.canBack);

        Find<Revive>().OnNoThanksClick();
        Assert.True(scene.RetryGroup.activeSelf);
        Assert.Equal(GameMgr.SceneEnum.RivalModeScene_Retry, Game.curSceneState);
        // Retry resets a score of 7 to 0 and counts the first attempt.
        scene.PlayerScoreText.text = "7";
        scene.OnRetryBtnCLick();
        Assert.False(scene.RetryGroup.activeSelf);
        Assert.Equal("0", scene.PlayerScoreText.text);
        Assert.Equal(1, Game.numOfAttempt);
        Assert.Equal(GameMgr.SceneEnum.RivalModeScene, Game.curSceneState);
    }
}
