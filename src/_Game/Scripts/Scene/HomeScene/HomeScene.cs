/*
 * Drives the home screen: a ball that bounces under 2D physics with a shadow sized from its speed,
 * staggered pop-in and pop-out of three titles, a wobbling "new" badge, and the play button press
 * flow with a first-time alert stored in GameDb. The tableScaleUpop methods hand over to the rival
 * mode view. They fade the home buttons, grow the table, fade it and the background, and then hide
 * the home view. Titles, the table, the alert panel and the ball's floor all scale with GameMgr's
 * UIScaleFactor, so sizes and positions follow that one value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using LitJson;
using GameAnalyticsSDK;
using Tao;
using Tao.Data;
using Firebase;
using Firebase.Analytics;

public partial class HomeScene : BaseScene
{
    public GameObject HomeGroup;
    public GameObject GameAlertGroup;
    public GameObject AlertPanel;
    public GameObject TournamentInfoPrefab;
    private GameObject TournamentInfoGroup;
    public Image Home_PlayBtnImage;
    public Image Home_PlayBtnShadowImage;
    public Image TableImage;
    public Image Home_BgImage;
    public Image Home_BallImage;
    public Image Home_BallShadowImage;
    public Image Title1Image;
    public Image Title2Image;
    public Image Title3Image;
    public Image PlayBtnImage;
    public Image PlayBtnShadowImage;
    public Image TouchBlockPanelImage;
    public Image OrangenoseTournamentBtnShadowImage;
    public Image OrangenoseTournamentBtnImage;
    public Image NewImage;
    public Text TournamentBtnText;
    public Rigidbody2D Home_BallRig2d;
    /// <summary>
    /// Keeps the bounce sound to at most one play per 0.3s, since the ball can sit below the floor
    /// for several frames.
    /// </summary>
    private bool isHomeBallBounceSfxPlayed = false;
    private bool isInit = false;
    private bool isTournamentInfoClose = false; 

    public IEnumerator HomeBallAnimation()
    {
        // Physics starts 1.3s after the first end of frame. Until then the ball stays where the
        // scene placed it.
        yield return new WaitForEndOfFrame();
        yield return new WaitForSeconds(1.3f);
        Home_BallRig2d.simulated = true;
        Home_BallRig2d.gravityScale = 3.3f;
        LeanTween.scale(Home_BallRig2d.gameObject, Vector3.one * 0.8f, 0.3f);
        LeanTween.delayedCall(0.3f, () => {
            Home_BallShadowImage.enabled = true;
        });
        // The floor drops as the UI shrinks. At factor 1 it is -745; at 0.8 it is -745 - 888 * 0.2
        // = -922.6. The next line lowers the shadow by the same offset so it stays on the floor.
        float lowestY = -745f - 888f * (1 - Singleton<GameMgr>.Instance.UIScaleFactor);
        Home_BallShadowImage.rectTransform.localPosition = new Vector3(Home_BallShadowImage.rectTransform.localPosition.x, Home_BallShadowImage.rectTransform.localPosition.y - 888f * (1 - Singleton<GameMgr>.Instance.UIScaleFactor), 0);
        // Never exits; it runs until the coroutine is stopped or its object is disabled.
        while (true)
        {
            // This runs each frame the ball is below the floor, so the upward velocity keeps being
            // reapplied until the ball clears it.
            if (Home_BallImage.transform.localPosition.y < lowestY)
            {
                Home_BallRig2d.velocity = new Vector2(0, 12);
                // A lower gravity on the way up and 3.3 on the way down make the rise slower than
                // the fall.
                Home_BallRig2d.gravityScale = 2.2f;
                if (isHomeBallBounceSfxPlayed == false)
                {
                    Singleton<GameMgr>.Instance.Audios.PlaySfx(Singleton<GameMgr>.Instance.Audios.PingPongPlayer);
                    isHomeBallBounceSfxPlayed = true;
                    LeanTween.delayedCall(0.3f, () => 
                    {
                        isHomeBallBounceSfxPlayed = false;
                    });
                }
            }
            if (Home_BallRig2d.velocity.y < 0)
            {
                Home_BallRig2d.gravityScale = 3.3f;
            }
            // Vector2.Lerp clamps t to 0..1. At the apex (vy 0) the width is 19.52, at |vy| 9 it
            // is about 34.96, and at 18 or more it is 50.4.
            Home_BallShadowImage.rectTransform.sizeDelta = Vector2.Lerp(new Vector2(19.52f, 16), new Vector2(50.4f, 16), Mathf.Abs(Home_BallImage.GetComponent<Rigidbody2D>().velocity.y) / 18f);
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Each title overshoots to 1.3x the UI scale over 0.5s, then settles to 1x over 0.2s, with
    /// 0.2s between titles. At factor 0.8 the peak is 1.04 and the rest is 0.8. The coroutine
    /// returns after starting the tweens, without waiting for them.
    /// </summary>
    public IEnumerator HomeTitleShowAnim()
    {
        yield return new WaitForEndOfFrame();
        LeanTween.scale(Title1Image.gameObject, Vector3.one * 1.3f * Singleton<GameMgr>.Instance.UIScaleFactor, 0.5f).setEase(LeanTweenType.easeOutSine).setOnComplete(() => {
            LeanTween.scale(Title1Image.gameObject, Vector3.one * Singleton<GameMgr>.Instance.UIScaleFactor, 0.2f);
        });
        Home_BallImage.gameObject.SetActive(true);
        LeanTween.delayedCall(0.2f, () => 
        {
            LeanTween.scale(Title2Image.gameObject, Vector3.one * 1.3f * Singleton<GameMgr>.Instance.UIScaleFactor, 0.5f).setEase(LeanTweenType.easeOutSine).setOnComplete(() => {
                LeanTween.scale(Title2Image.gameObject, Vector3.one * Singleton<GameMgr>.Instance.UIScaleFactor, 0.2f);
            });
        });
        LeanTween.delayedCall(0.4f, () => 
        {
            LeanTween.scale(Title3Image.gameObject, Vector3.one * 1.3f * Singleton<GameMgr>.Instance.UIScaleFactor, 0.5f).setEase(LeanTweenType.easeOutSine).setOnComplete(() => {
                LeanTween.scale(Title3Image.gameObject, Vector3.one * Singleton<GameMgr>.Instance.UIScaleFactor, 0.2f);
            });
        });
        yield return null;
    }

    public IEnumerator HomeTitleShowAnim_ComeBackFromRivalEnding()
    {
        // The flag is cleared first, so GameMgr no longer reports a first return from the rival
        // ending once this has started.
        Singleton<GameMgr>.Instance.IsFirstTimeBackHomeFromRivalEnding = false;
        // Play input is turned back on only inside the IsRivalModeComplete branch below. When that
        // flag is false, this method leaves it off.
        Home_PlayBtnImage.raycastTarget = false;
        yield return new WaitForEndOfFrame();
        LeanTween.scale(Title1Image.gameObject, Vector3.one * 1.3f * Singleton<GameMgr>.Instance.UIScaleFactor, 0.5f).setEase(LeanTweenType.easeOutSine).setOnComplete(() => {
            LeanTween.scale(Title1Image.gameObject, Vector3.one * Singleton<GameMgr>.Instance.UIScaleFactor, 0.2f);
        });
        Home_BallImage.gameObject.SetActive(true);
        LeanTween.delayedCall(0.2f, () =>
        {
            LeanTween.scale(Title2Image.gameObject, Vector3.one * 1.3f * Singleton<GameMgr>.Instance.UIScaleFactor, 0.5f).setEase(LeanTweenType.easeOutSine).setOnComplete(() => {
                LeanTween.scale(Title2Image.gameObject, Vector3.one * Singleton<GameMgr>.Instance.UIScaleFactor, 0.2f);
            });
        });
        LeanTween.delayedCall(0.4f, () =>
        {
            LeanTween.scale(Title3Image.gameObject, Vector3.one * 1.3f * Singleton<GameMgr>.Instance.UIScaleFactor, 0.5f).setEase(LeanTweenType.easeOutSine).setOnComplete(() => {
                LeanTween.scale(Title3Image.gameObject, Vector3.one * Singleton<GameMgr>.Instance.UIScaleFactor, 0.2f);
            });
        });


        if (TechMgr.Datastore.GameDb.IsRivalModeComplete == true)
        { 
            // Slides the play button's shadow to x -140, apparently making room for the tournament
            // button.
            LeanTween.moveLocalX(Home_PlayBtnShadowImage.gameObject, -140, 0.3f).setEase(LeanTweenType.easeOutSine);
            yield return new WaitForSeconds(0.5f);
            // Pulse sequence: 1.1x, back to 1x, then an endless 1 to 1.05 ping-pong. Input is
            // restored 0.5 + 0.5 + 0.35 = 1.35s in.
            LeanTween.scale(OrangenoseTournamentBtnShadowImage.gameObject, Vector3.one * 1.1f, 0.35f).setEase(LeanTweenType.easeOutSine);
            yield return new WaitForSeconds(0.5f);
            LeanTween.scale(OrangenoseTournamentBtnShadowImage.gameObject, Vector3.one, 0.35f).setEase(LeanTweenType.easeOutSine);
            yield return new WaitForSeconds(0.35f);
            LeanTween.scale(OrangenoseTournamentBtnShadowImage.gameObject, Vector3.one * 1.05f, 0.6f).setEase(LeanTweenType.easeOutSine).setLoopPingPong(-1);
            OrangenoseTournamentBtnImage.raycastTarget = true;
            Home_PlayBtnImage.raycastTarget = true;
        }
        yield return null;
    }

    /// <summary>
    /// The mirror of the show animation. Each title swells to 1.45x over 0.2s, then shrinks to zero
    /// over 0.5s, with a 0.15s stagger. The Vector2 targets convert to Vector3 with z = 0.
    /// </summary>
    public IEnumerator HomeTitleHideAnim()
    {
        LeanTween.scale(Title1Image.gameObject, Vector2.one * 1.45f * Singleton<GameMgr>.Instance.UIScaleFactor, 0.2f).setEase(LeanTweenType.easeOutSine).setOnComplete(() => {
            LeanTween.scale(Title1Image.gameObject, Vector2.zero, 0.5f);
        });
        LeanTween.delayedCall(0.15f, () =>
        {
            LeanTween.scale(Title2Image.gameObject, Vector2.one * 1.45f * Singleton<GameMgr>.Instance.UIScaleFactor, 0.2f).setEase(LeanTweenType.easeOutSine).setOnComplete(() => {
                LeanTween.scale(Title2Image.gameObject, Vector2.zero, 0.5f);
            });
        });
        LeanTween.delayedCall(0.3f, () =>
        {
            LeanTween.scale(Title3Image.gameObject, Vector2.one * 1.45f * Singleton<GameMgr>.Instance.UIScaleFactor, 0.2f).setEase(LeanTweenType.easeOutSine).setOnComplete(() => {
                LeanTween.scale(Title3Image.gameObject, Vector2.zero, 0.5f);
            });
        });
        yield return null;
    }


    public IEnumerator NewImageAnim()
    {
        // Each pass tilts the badge to 10 degrees over 0.3s and back over 0.3s. The 0.6s wait
        // matches that, so one wobble starts as the last ends.
        while (true)
        {
            LeanTween.rotateZ(NewImage.gameObject, 10, 0.3f).setEase(LeanTweenType.easeInSine).setLoopPingPong(1);
            yield return new WaitForSeconds(0.6f);
        }
    }

    public void OnLetsFightBtnClick_CheckSurvey()
    {
        // Returns the button from its pressed offset (18) to its rest offset (32), and blocks
        // touches while the next step runs.
        PlayBtnImage.rectTransform.localPosition = new Vector3(0, 32, 0);
        TouchBlockPanelImage.enabled = true;
        // The first press shows the alert. Later presses start play and save GameDb.
        if (TechMgr.Datastore.GameDb.HomeScene_FirstTimeAlertShow == false)
        {
            ShowCustomAlert();
        }
        else
        {
            OnLetsFightBtnUp();
            TechMgr.Datastore.SaveGameDbToDiskIfOk();
        }
    }
    
    public void ShowCustomAlert()
    {
        GameAlertGroup.SetActive(true);
        Singleton<GameMgr>.Instance.SetCurScene(GameMgr.SceneEnum.HomeScene_AlertShow);
        // The alert pops to the UI scale with an easeOutBack overshoot. Touch blocking is lifted
        // so the alert itself can be tapped.
        LeanTween.scale(AlertPanel, Vector3.one * Singleton<GameMgr>.Instance.UIScaleFactor, 0.2f).setEase(LeanTweenType.easeOutBack);
        TouchBlockPanelImage.enabled = false;
    }

    public void OnLetsFightBtnDown()
    {
        // Pressed position, 14 units below the rest position set on release.
        PlayBtnImage.rectTransform.localPosition = new Vector3(0, 18, 0);
    }

    public void OnCustomAlertClick()
    {
        TouchBlockPanelImage.enabled = true;
        GameAlertGroup.SetActive(false);
        // The flag is set and saved before re-entering the check. The repeat call therefore takes
        // the play branch instead of showing the alert again.
        TechMgr.Datastore.GameDb.HomeScene_FirstTimeAlertShow = true;
        TechMgr.Datastore.SaveGameDbToDiskIfOk();
        OnLetsFightBtnClick_CheckSurvey();
    }

    public void ResolutionAdjust()
    {
        // Only the table's scale follows the UI factor here.
        TableImage.rectTransform.localScale = Vector3.one * Singleton<GameMgr>.Instance.UIScaleFactor;
    }

    void RivalModeBtnHide()
    {
        // Only the text fades. Its alpha goes to zero over 0.5s and the button image is left as
        // is.
        LeanTween.textAlpha(TournamentBtnText.rectTransform, 0, 0.5f);
    }

    /// <summary>
    /// Writes one volume value to the music channel. It is static because it touches only the
    /// GameMgr singleton.
    /// </summary>
    static private void BgmOpeningAnimationUpdate(float obj)
    {
        Singleton<GameMgr>.Instance.Audios.SetBGMVolume(obj);
    }

    /// <summary>
    /// Applies an interpolated size to the ball's shadow.
    /// </summary>
    private void BallShadowAnimationUpdate(Vector2 obj)
    {
        Home_BallShadowImage.rectTransform.sizeDelta = obj;
    }
    /// <summary>
    /// Transition to rival mode. The buttons, badge and text fade over 0.3s, and the table jumps to
    /// y 105 in 0.1s. The table then grows from its current size to 483x554 over 0.7s. After that,
    /// the background and table fade over 0.5s, so the home view is hidden about 1.2s in.
    /// </summary>
    private void tableScaleUpop ()
    {
        LeanTween.alpha(Home_PlayBtnImage.rectTransform, 0, 0.3f);
        LeanTween.alpha(Home_PlayBtnShadowImage.rectTransform, 0, 0.3f);
        LeanTween.alpha(OrangenoseTournamentBtnImage.rectTransform, 0, 0.3f);
        LeanTween.alpha(OrangenoseTournamentBtnShadowImage.rectTransform, 0, 0.3f);
        LeanTween.alpha(NewImage.rectTransform, 0, 0.3f);
        LeanTween.textAlpha(TournamentBtnText.rectTransform, 0, 0.3f);
        LeanTween.moveLocalY(TableImage.gameObject, 105, 0.1f);
        LeanTween.value(TableImage.gameObject, (Vector2 obj) => { TableImage.rectTransform.sizeDelta = obj; }, TableImage.rectTransform.sizeDelta, new Vector2(483, 554), 0.7f).setEase(LeanTweenType.easeInOutQuint)
            .setOnComplete(() => {
                LeanTween.alpha(Home_BgImage.rectTransform, 0, 0.5f).setOnComplete(() => {
                    // Runs when the background fade finishes. The table image is disabled and the
                    // home view is switched off.
                    TableImage.enabled = false;
                    GameObject.FindObjectOfType<HomeScene>().SetViewActive(false);
                });
                LeanTween.alpha(TableImage.rectTransform, 0, 0.5f);
            });
        // The rival mode view is switched on at the start, so it is already active while the home
        // layer fades out above it.
        GameObject.FindObjectOfType<RivalModeScene>().SetViewActive(true);

        // The banner comes back only for players who have not removed ads.
        if (TechMgr.Datastore.GameDb.IsRemoveAds == false)
        {
            Singleton<GameMgr>.Instance.BannerController.PutBannerBack();
        }
    }

    private void BallShadowAnimationUpdate2 (Vector2 obj)
    {
        Home_BallShadowImage.rectTransform.sizeDelta = obj;
    }

    /// <summary>
    /// Same volume write as the opening callback, for the closing fade.
    /// </summary>
    static private void BgmClosingAnimationUpdate (float obj)
    {
        Singleton<GameMgr>.Instance.Audios.SetBGMVolume(obj);
    }

    static private void EmptyCallback ()
    {
    }

    /// <summary>
    /// The same transition as tableScaleUpop, without restoring the ad banner.
    /// </summary>
    private void tableScaleUpopSkip ()
    {
        LeanTween.alpha(Home_PlayBtnImage.rectTransform, 0, 0.3f);
        LeanTween.alpha(Home_PlayBtnShadowImage.rectTransform, 0, 0.3f);
        LeanTween.alpha(OrangenoseTournamentBtnImage.rectTransform, 0, 0.3f);
        LeanTween.alpha(OrangenoseTournamentBtnShadowImage.rectTransform, 0, 0.3f);
        LeanTween.alpha(NewImage.rectTransform, 0, 0.3f);
        LeanTween.textAlpha(TournamentBtnText.rectTransform, 0, 0.3f);
        LeanTween.moveLocalY(TableImage.gameObject, 105, 0.1f);
        LeanTween.value(TableImage.gameObject, (Vector2 obj) => { TableImage.rectTransform.sizeDelta = obj; }, TableImage.rectTransform.sizeDelta, new Vector2(483, 554), 0.7f).setEase(LeanTweenType.easeInOutQuint)
            .setOnComplete(() => {
                LeanTween.alpha(Home_BgImage.rectTransform, 0, 0.5f).setOnComplete(() => {
                    TableImage.enabled = false;
                    GameObject.FindObjectOfType<HomeScene>().SetViewActive(false);
                });
                LeanTween.alpha(TableImage.rectTransform, 0, 0.5f);
            });
        GameObject.FindObjectOfType<RivalModeScene>().SetViewActive(true);
    }

    /// <summary>
    /// Sets the music volume for the stage opening.
    /// </summary>
    static private void Bgm_StageOpeningAnimationUpdate (float obj)
    {
        Singleton<GameMgr>.Instance.Audios.SetBGMVolume(obj);
    }

    /// <summary>
    /// Applies an interpolated shadow size during the stage transition.
    /// </summary>
    private void Stage_BallShadowAnimationUpdate (Vector2 obj)
    {
        Home_BallShadowImage.rectTransform.sizeDelta = obj;
    }

    /// <summary>
    /// Performs the same steps as tableScaleUpopSkip: fade the buttons, grow the table to 483x554,
    /// fade it and the background, then swap views, with no banner step.
    /// </summary>
    private void tableScaleUpopSkip_Stage ()
    {
        LeanTween.alpha(Home_PlayBtnImage.rectTransform, 0, 0.3f);
        LeanTween.alpha(Home_PlayBtnShadowImage.rectTransform, 0, 0.3f);
        LeanTween.alpha(OrangenoseTournamentBtnImage.rectTransform, 0, 0.3f);
        LeanTween.alpha(OrangenoseTournamentBtnShadowImage.rectTransform, 0, 0.3f);
        LeanTween.alpha(NewImage.rectTransform, 0, 0.3f);
        LeanTween.textAlpha(TournamentBtnText.rectTransform, 0, 0.3f);
        LeanTween.moveLocalY(TableImage.gameObject, 105, 0.1f);
        LeanTween.value(TableImage.gameObject, (Vector2 obj) => { TableImage.rectTransform.sizeDelta = obj; }, TableImage.rectTransform.sizeDelta, new Vector2(483, 554), 0.7f).setEase(LeanTweenType.easeInOutQuint)
            .setOnComplete(() => {
                LeanTween.alpha(Home_BgImage.rectTransform, 0, 0.5f).setOnComplete(() => {
                    TableImage.enabled = false;
                    GameObject.FindObjectOfType<HomeScene>().SetViewActive(false);
                });
                LeanTween.alpha(TableImage.rectTransform, 0, 0.5f);
            });

        GameObject.FindObjectOfType<RivalModeScene>().SetViewActive(true);
    }
}
