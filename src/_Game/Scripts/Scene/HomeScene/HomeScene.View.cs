/*
 * Shows the home screen. Init runs ResolutionAdjust only once, then turns the view on.
 * OnViewEnable sets the current scene, starts the title, ball and new-image coroutines, plays the
 * home music and feeds BgmOpeningAnimationUpdate values from 0 to 1 over one second. The fight
 * button pops up the rival scene, runs the closing values from 1 to 0 over half a second and hides
 * the title. After 0.6 s it starts the table step that matches the player's tutorial state.
 */
using UnityEngine;

public partial class HomeScene : BaseScene
{
    public override void Init()
    {
        if (isInit == false)
        {
            isInit = true;
            ResolutionAdjust();
        }
        SetViewActive(true);
    }

    protected override void OnViewEnable()
    {
        Singleton<GameMgr>.Instance.SetCurScene(GameMgr.SceneEnum.HomeScene);
        TouchBlockPanelImage.enabled = false;
        if (Singleton<GameMgr>.Instance.IsFirstTimeBackHomeFromRivalEnding)
        {
            // The title coroutine depends on the GameMgr flag, which this code only reads.
            StartCoroutine(HomeTitleShowAnim_ComeBackFromRivalEnding());
        }
        else
        {
            StartCoroutine(HomeTitleShowAnim());
        }
        StartCoroutine(HomeBallAnimation());
        StartCoroutine(NewImageAnim());
        Singleton<GameMgr>.Instance.Audios.PlayBgm(Singleton<GameMgr>.Instance.Audios.HomeSceneBGM);
        LeanTween.value(gameObject, BgmOpeningAnimationUpdate, 0f, 1f, 1f);
    }

    protected override void OnViewDisable()
    {
        // Stops only this component's coroutines; LeanTween tweens started here keep running.
        StopAllCoroutines();
    }

    public void OnLetsFightBtnUp()
    {
        Singleton<GameMgr>.Instance.Scenes.PopupAndHideScene<RivalModeScene>();
        LeanTween.value(gameObject, BgmClosingAnimationUpdate, 1f, 0f, 0.5f);
        StartCoroutine(HomeTitleHideAnim());
        if (TechMgr.Datastore.GameDb.isTutorialPass)
        {
            // The delay is the same 0.6 s either way; only the follow-up call depends on the
            // tutorial state.
            LeanTween.delayedCall(0.6f, tableScaleUpop);
        }
        else
        {
            LeanTween.delayedCall(0.6f, tableScaleUpopSkip);
        }
    }
}
