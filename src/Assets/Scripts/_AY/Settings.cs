/*
 * Runs a settings menu as a Unity component whose buttons navigate home, toggle sound, open a
 * social page, trigger rate-us, run the credits scroll, restore purchases and show how-to-play.
 * Init must run first: it scales the list and hooks the purchase and restore handlers, only once.
 * The IsSettingShow flag drives which menu pieces the show helpers toggle, and ResetOnLeaveScene
 * puts them back when the scene is left.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class Settings : MonoBehaviour {

    public GameObject SettingListGroup;
    public GameObject CreditPanel;
    public GameObject RivalModeLeaderBoardGroup;
    public GameObject HowToPlayPanel;
    public Image BgImage;
    public Image SettingBtnImage;
    public Image SettingBtnBgImage;
    public Image SettingBgImage;
    public Image SettingBtnShadowImage;
    public Image SettingBtnTouchPanel;

    public Image HomeBtnImage;
    public Image VolumeBtnImage;
    public Image FacebookBtnImage;
    public Image RateUsBtnImage;
    public Image CreditBtnImage;
    public Image RestoreBtnShadowImage;
    public Image RestoreBtnImage;
    public Image NoAdsImage;
    public Image CoachImage;

    /// <summary>
    /// Default overlay tint is roughly (1, 0.8, 0.22) at 70% alpha, and SetBgColor replaces it.
    /// </summary>
    Color BgColorTmp = new Color(255f / 255f, 203f / 255f, 57f / 255f, 0.7f);
    /// <summary>
    /// One flag drives both effects and music, so the first press mutes both.
    /// </summary>
    bool IsEnableSfx = true;

    public Sprite CrossSprite;
    public Sprite ListSprite;
    public Sprite MuteSprite;
    public Sprite UnMuteSprite;
    public Sprite MenuSprite;
    public Sprite PauseSprite;

    public void Init() {
        // The guard keeps handlers from being added twice, which would make each billing event
        // call them twice.
        if (IsInit == false) {
            IsInit = true;

            // Scales the half-width to a 2272-unit-tall reference, so a 1080x1920 screen gives x =
            // 540 / (1920 / 2272) ≈ 639.
            topRightAnchor = new Vector3(Screen.width / 2f / (Screen.height / 2272f), 2272f, 0f);
            ResolutionAdjust();
            TechMgr.Billing.OnPurchaseProductFailedDelegate += OnPurchaseFailed;
            TechMgr.Billing.OnPurchaseProductSucceedDelegate += OnPurchaseSuccessed;
            TechMgr.Billing.OnRestoreCompletedDelegate += OnRestoreCompletedDelegate;
        }
    }

    bool IsInit = false;
    Vector3 topRightAnchor;
    int settingListAnimId;
    int coachAnimId;
    int restoreAnimId;

    public void SetBgColor(Color color, float alpha) {
        // The given alpha overrides whatever alpha the passed color carried.
        BgColorTmp = new Color(color.r, color.g, color.b, alpha);
    }

    public void OnHomeBtnDown() {
        Singleton<GameMgr>.Instance.Scenes.PopupAndShowScene<HomeScene>();
        BaseScene[] allScenes = FindObjectsOfType<BaseScene>();
        // Cancels every running tween, including the credit scroll, before the other scenes are
        // hidden.
        LeanTween.cancelAll();
        for (int i = 0; i < allScenes.Length; i++)
            if (!(allScenes[i] as HomeScene))
                allScenes[i].SetViewActive(false);
    }

    public void OnVolumeBtnDown() {
        IsEnableSfx = !IsEnableSfx;
        Singleton<GameMgr>.Instance.Audios.EnabledSfx(IsEnableSfx);
        Singleton<GameMgr>.Instance.Audios.EnabledBgm(IsEnableSfx);

        if (IsEnableSfx)
            VolumeBtnImage.sprite = UnMuteSprite;
        else
            VolumeBtnImage.sprite = MuteSprite;
    }

    public void OnFacebookBtnDown() {
        Application.OpenURL("https://www.facebook.com/RentelorStudio/");
    }

    public void OnRateUsBtnDown() {
        // The counter is increased before the prompt is shown, so it counts attempts rather than
        // completions.
        TechMgr.Datastore.GameDb.NumOfRateUsShow++;
        TechMgr.RateUs.ShowRateUs();
    }

    public void OnCreditBtnDown() {
        CreditPanel.SetActive(true);
        Singleton<GameMgr>.Instance.SetCurScene(GameMgr.SceneEnum.HomeScene_Credit);

        // Scrolls the credits from top (1) to bottom (0) over 20 seconds.
        LeanTween.value(CreditPanel, (float value) => {
            CreditPanel.GetComponent<ScrollRect>().verticalNormalizedPosition = value;
        }, 1f, 0f, 20);
    }

    public void OnRestoreBtnDown() {
        TechMgr.Billing.RestorePurchases();
    }

    public bool IsSettingShow = false;

    public void ResetOnLeaveScene() {
        StopAllCoroutines();
        IsSettingShow = false;
        // Parks the list 300 units left of the settings button, and the coach image at a fixed
        // spot.
        SettingListGroup.transform.localPosition = new Vector3(SettingBtnImage.rectTransform.localPosition.x - 300, 970.9f, 0f);
        CoachImage.transform.localPosition = new Vector3(1852f, -567f, 0f);
        BgImage.gameObject.SetActive(false);
    }

    public void OnCreditCloseBtnDown() {
        Singleton<GameMgr>.Instance.SetCurScene(GameMgr.SceneEnum.HomeScene);

        CreditPanel.gameObject.SetActive(false);
    }

    public void CreditAnim() {
    }

    public void OnHowToPlayBtnDown() {
        HowToPlayPanel.SetActive(true);
        HowToPlayPanel.GetComponent<HowToPlayInstruction>().ShowHowToPlay();
    }

    public void OnHowToPlayCloseBtnDown() {
        HowToPlayPanel.SetActive(false);
        Singleton<GameMgr>.Instance.SetCurScene(GameMgr.SceneEnum.HomeScene);
    }

    public void ResolutionAdjust() {
        // Only shrinks the list: a factor of 0.8 gives scale 0.8, while 1.2 leaves it unchanged.
        if (Singleton<GameMgr>.Instance.UIScaleFactor < 1f) {
            SettingListGroup.transform.localScale = new Vector3(Singleton<GameMgr>.Instance.UIScaleFactor, Singleton<GameMgr>.Instance.UIScaleFactor, 1f);
        }
    }

    public void ChangeSettingSpriteToMenuSprite() {
        // Despite the method name, the button is given ListSprite at a fixed 58x64 size.
        SettingBtnImage.rectTransform.sizeDelta = new Vector2(58f, 64f);
        SettingBtnImage.sprite = ListSprite;
    }

    void RestoreShowAnimation() {
        // Restore shadow and list follow IsSettingShow, so the flag must be set before this runs.
        RestoreBtnShadowImage.gameObject.SetActive(IsSettingShow);
        SettingListGroup.SetActive(IsSettingShow);
    }

    void CoachShowAnimation() {
        CoachImage.gameObject.SetActive(IsSettingShow);
        SettingListGroup.SetActive(IsSettingShow);
        BgImage.gameObject.SetActive(IsSettingShow);
        RestoreBtnShadowImage.gameObject.SetActive(IsSettingShow);

        // Back navigation is allowed again once the coach pieces have been toggled.
        Singleton<GameMgr>.Instance.canBack = true;
    }

    void RestoreShowOnCoachAnimation() {
        // Hides the pieces unconditionally, whatever IsSettingShow holds.
        CoachImage.gameObject.SetActive(false);
        SettingListGroup.SetActive(false);
        RestoreBtnShadowImage.gameObject.SetActive(false);
    }
}
