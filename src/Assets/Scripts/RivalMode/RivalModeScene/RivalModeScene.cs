/*
 * Runs the rival-mode screen's state changes. Init wires the GIF-share close handler and starts
 * the tutorial for a player who has not passed it. Showing the view sets the current scene and the
 * music, and also shows the rules alert for a player who has passed the tutorial. Each button
 * handler hides its group and tells GameMgr which sub-state is active, so the SceneEnum value
 * follows the visible panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class RivalModeScene : BaseScene
{
    public Image EnemyScorePadImage;
    public Image PlayerScorePadImage;
    public Text EnemyScoreText;
    public Text PlayerScoreText;
    public Text DotText;
    public GameObject RuleAlertGroup;
    public GameObject RetryGroup;
    public RivalModeTutorial Tutorial;
    public ShareGIF ShareGIF;

    public override void Init()
    {
        // Assigned, not added with +=, so calling Init again replaces the handler instead of
        // stacking it.
        ShareGIF.CancelShare_Delegate = OnShareGIFClose;
        if (TechMgr.Datastore.GameDb.isTutorialPass == false)
        {
            Tutorial.Init();
        }
    }

    protected override void OnViewEnable()
    {
        Singleton<GameMgr>.Instance.SetCurScene(GameMgr.SceneEnum.RivalModeScene);
        Singleton<GameMgr>.Instance.Audios.SetBGMVolume(1f);
        Singleton<GameMgr>.Instance.Audios.PlayBgm(Singleton<GameMgr>.Instance.Audios.BGM);
        if (TechMgr.Datastore.GameDb.isTutorialPass)
        {
            RuleAlertGroup.SetActive(true);
            // This second SetCurScene call overrides the first, so RuleShow stays current while
            // the alert is shown.
            Singleton<GameMgr>.Instance.SetCurScene(GameMgr.SceneEnum.RivalModeScene_RuleShow);
        }
    }

    public void RuleAlertOKBtnClick()
    {
        RuleAlertGroup.SetActive(false);
        Singleton<GameMgr>.Instance.SetCurScene(GameMgr.SceneEnum.RivalModeScene);
    }

    public void OnResumeBtnClick()
    {
        Singleton<GameMgr>.Instance.SetCurScene(GameMgr.SceneEnum.RivalModeScene);
        Singleton<GameMgr>.Instance.Audios.ResumeBgm();
        Singleton<GameMgr>.Instance.canBack = true;
    }

    public void ShowRetry()
    {
        RetryGroup.SetActive(true);
        Singleton<GameMgr>.Instance.SetCurScene(GameMgr.SceneEnum.RivalModeScene_Retry);
    }

    public void OnRetryBtnCLick()
    {
        RetryGroup.SetActive(false);
        // The count goes up before the interstitial check, so the check sees this retry.
        Singleton<GameMgr>.Instance.numOfAttempt++;
        Singleton<GameMgr>.Instance.ShowInterStitialWithCondition();
        // Only the shown score texts are reset to zero here.
        EnemyScoreText.text = "0";
        PlayerScoreText.text = "0";
        Singleton<GameMgr>.Instance.SetCurScene(GameMgr.SceneEnum.RivalModeScene);
    }

    void OnShareGIFClose()
    {
        ShareGIF.ResetOnLeaveScene();
        Singleton<GameMgr>.Instance.SetCurScene(GameMgr.SceneEnum.RivalModeScene);
    }
}
