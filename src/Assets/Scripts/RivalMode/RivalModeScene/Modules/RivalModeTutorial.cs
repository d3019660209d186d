/*
 * Runs the rival-mode tutorial overlay and its skip flow on top of the shared `Core` (`BTCore`)
 * and `RivalModeScene` objects, which `Init` must locate before any other method runs. The left
 * and right buttons move the player avatar, trigger `BTCore.ManASwing`, and set the tutorial's
 * public pass and hit-back flags. This class sets those flags but never reads them. Skipping goes
 * through three steps: the skip button opens a yes/no alert, Yes swaps it for a second alert with
 * an OK button, and OK saves the tutorial as passed and plays the exit animation. After that
 * animation, `Reset_AllDataAfterTutorialPass` restores the match layout and `GameMgr.canBack` is
 * switched back on.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using Firebase.Analytics;

public class RivalModeTutorial : MonoBehaviour {

	public GameObject TutorialGroup;

	public GameObject Tutorial_BottomBarGroup;

	public GameObject Tutorial_TopBarGroup;

	public GameObject People10Line1Group;
	public GameObject People10Line2Group;
	public GameObject People10Line3Group;
	public GameObject People10Line4Group;

	public Image Tutorial_LeftFingerImage;
	public Image Tutorial_RightFingerImage;
	public Image Tutorial_FingerImageTmp;
	public Text Tutorial_GreatText;
	public Text Tutorial_LittleMissionText;
	public Text Tutorial_TryAgainText;

	public Sprite FingerUpSprite;
	public Sprite FingerDownSprite;

	public Sprite Tutorial_HitRightInstructionSprite;

	public Image Tutorial_InstructionImage;

	public Image Tutorial_RightBtnImage;

	public Image Tutorial_LeftBtnImage;

	public Image Tutorial_GoLeftPanel;
	public Image Tutorial_GoRightPanel;
	public Image People25HiDialogImage;
	public Image People25PingPongKingImage;
	public Image People25GoalDialogImage;
	public Image People25ReadyDialogImage;

	public Image ImReadyImage;
	public Image ImReadyShadowImage;

	public Shadow Tutorial_LeftBtnShadow;
	public Shadow Tutorial_RightBtnShadow;

	public bool Tutorial_IsManASwing = false;

	public bool Tutorial_FirstTutorialStart = false;
	/// <summary>
	/// Set to true by `Tutorial_HitLeft` only while `Tutorial_FirstTutorialStart` is true.
	/// </summary>
	public bool Tutorial_FirstTutorialPass = false;

	public bool Tutorial_SecondTutorialStart = false;
	/// <summary>
	/// Set to true by `Tutorial_HitRight` only while `Tutorial_SecondTutorialStart` is true.
	/// </summary>
	public bool Tutorial_SecondTutorialPass = false;

	public bool Tutorial_LittleMissionStart = false;
	public bool Tutorial_LittleMissionPass = false;
	public bool Tutorial_LittleMission1Pass = false;
	public bool Tutorial_LittleMission2Pass = false;
	public bool Tutorial_LittleMission3Pass = false;
	public bool Tutorial_LittleMission4Pass = false;
	public bool Tutorial_LittleMission5Pass = false;
	public bool Tutorial_IsHitBack = false;
	public bool Tutorial_IsEnableHit = false;

	public bool Tutorial_IsPlayerAtLeft = true;
	public bool Tutorial_IsBallFromLeft = true;

	public bool Tutorial_IsDidntSwing = true;

	public bool Tutorial_IsTooLateToHitRange = false;

	public bool Tutorial_IsTooEarlyToHitRange = false;

	public bool Tutorial_IsTooEarlyToHit = false;

	public bool Tutorial_IsTooLateToHit = false;

	public bool Tutorial_IsHitWrongSide = false;

	public bool IsBringItOnClick = false;
	/// <summary>
	/// Set to true when the pressed side matches `BTCore.ManAHitPos` while `BTCore.IsAbleToHitBack`
	/// holds; nothing in this class sets it back to false.
	/// </summary>
	public bool IsHitBack = false;

	public bool IsLittleMissionLose = false;

	/// <summary>
	/// Becomes true only once `TutorialEndAnim` has run to its end, about 1.6 s after it starts.
	/// </summary>
	public bool IsKnowTheRuleClick = false;

	/// <summary>
	/// True from the skip-button click until the alert's closing scale tween completes, not when
	/// the closing tween starts.
	/// </summary>
	public bool IsSkipAlertShow = false;

	/// <summary>
	/// Once true, `Tutorial_OnSkipBtnClick` returns at once, so the alert cannot be reopened after
	/// the skip is confirmed.
	/// </summary>
	public bool IsTutorialSkip = false;

	public int Tutorial_RemainGoal = 0;

	public Image[] Tutorial_RemainBallImage;

	public Image[] Tutorial_RemainBallCoverImage;

	[Header("Skip Group")]
	public GameObject SkipGroup;
	public GameObject SkipTutorialAlertGroup;

	public Text SkipText;
	public Image SkipArrowImage1;
	public Image SkipArrowImage2;

	public Image SkipAlertBGImage;

	public Text SkipAlert1Text;

	public Text SkipAlert2_1Text;
	public Text SkipAlert2_2Text;
	public Text SkipAlert2_3Text;

	public Image SkipAlertYesBtn;
	public Image SkipAlertNoBtn;
	public Image SkipAlertOKBtn;

	public Text SkipAlertYesText;
	public Text SkipAlertNoText;
	public Text SkipAlertOKText;

	public Image SkipMenuImage;
	public Image SkipHowToPlayImage;

	public Image SkipAlertArrow1Image;
	public Image SkipAlertArrow2Image;
	[Header("Goal Group")]
	public Text Goal1Text;
	public Text Goal2Text;
	public Text Goal3Text;
	public Text Goal4Text;

	public Image BringItOnBtnImage;
	/// <summary>
	/// `BTCore` and `Scene` stay null until `Init` runs, and nearly every method here dereferences
	/// one of them.
	/// </summary>
	private Core BTCore;
	private RivalModeBridge Bridge;
	private RivalModeModel RivalModeModel;
	private RivalModeScene Scene;

	private WaitForSeconds TutorialBallTrailFrameInterval = new WaitForSeconds(0.06f);

	private WaitForSeconds TutorialBallTrailFrameIntervalSlow = new WaitForSeconds(0.072f);

	private WaitForEndOfFrame TutorialWaitEndOfFrameDelay = new WaitForEndOfFrame();

	/// <summary>
	/// Makes `Init` run its body once, which keeps `ResolutionAdjust` from scaling the positions a
	/// second time.
	/// </summary>
	private bool isInit;

	/// <summary>
	/// Puts the avatars back on A1 and B1 and clears both hit-back flags so the match starts fresh.
	/// Positions are multiplied by `UIScaleFactor`, but `sizeDelta` is set to fixed values. The
	/// table comes back here from x = -2000, where `TutorialEndAnim` moved it.
	/// </summary>
	public void Reset_AllDataAfterTutorialPass()
	{
		BTCore.ManACurPos = "A1";
		BTCore.ManBCurPos = "B1";
		BTCore.IsAbleToHitBack = false;
		BTCore.IsHitBack = false;
		BTCore.ManAImage.rectTransform.localPosition = new Vector3(-387.6f, -240f, 0) * GameMgr.Instance.UIScaleFactor;
		BTCore.TableImage.rectTransform.localPosition = new Vector3(0, 105f, 0) * GameMgr.Instance.UIScaleFactor;
		BTCore.TableImage.rectTransform.sizeDelta = new Vector2(483f, 554f);
		BTCore.ManAImage.rectTransform.sizeDelta = new Vector2(410f, 410f);

		// Each score element is set to the given color and enabled now, and the delayed tween
		// below raises its alpha to 1, so the scores fade in rather than pop in.
		Scene.EnemyScorePadImage.color = OGGameUtil.HexToColor("16161600");
		Scene.EnemyScorePadImage.enabled = true;

		Scene.PlayerScorePadImage.color = OGGameUtil.HexToColor("16161600");
		Scene.PlayerScorePadImage.enabled = true;

		Scene.EnemyScoreText.color = OGGameUtil.HexToColor("16161600");
		Scene.EnemyScoreText.enabled = true;

		Scene.PlayerScoreText.color = OGGameUtil.HexToColor("16161600");
		Scene.PlayerScoreText.enabled = true;

		Scene.DotText.color = OGGameUtil.HexToColor("16161600");
		Scene.DotText.enabled = true;

		// The fade starts 0.8 s after this call and lasts 0.4 s, so the scores are fully shown
		// about 1.2 s after the reset.
		LeanTween.delayedCall(0.8f, () => {
			LeanTween.alpha(Scene.EnemyScorePadImage.rectTransform, 1f, 0.4f);
			LeanTween.alpha(Scene.PlayerScorePadImage.rectTransform, 1f, 0.4f);
			LeanTween.textAlpha(Scene.EnemyScoreText.rectTransform, 1f, 0.4f);
			LeanTween.textAlpha(Scene.PlayerScoreText.rectTransform, 1f, 0.4f);
			LeanTween.textAlpha(Scene.DotText.rectTransform, 1f, 0.4f);
		});
	}

	/// <summary>
	/// Scales the tutorial widgets by `UIScaleFactor` and sizes the two tap panels to half the
	/// screen width.
	/// </summary>
	public void ResolutionAdjust() {
		Tutorial_LeftBtnImage.rectTransform.localScale = Vector3.one * GameMgr.Instance.UIScaleFactor;
		Tutorial_RightBtnImage.rectTransform.localScale = Vector3.one * GameMgr.Instance.UIScaleFactor;
		Tutorial_LittleMissionText.rectTransform.localScale = Vector3.one * GameMgr.Instance.UIScaleFactor;
		Tutorial_InstructionImage.transform.localScale = Vector3.one * GameMgr.Instance.UIScaleFactor;

		// The screen width is converted to units of a 2272-high reference, the *1280 and /1280
		// cancel out, and /2 gives half. Example: on a 1080x1920 screen, 1080 / (1920/2272) ≈
		// 1278, so each panel is about 639 wide.
		Tutorial_GoLeftPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(1280f * (Screen.width / (Screen.height / 2272f)) / 1280f / 2f, 2272f);
		Tutorial_GoRightPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(1280f * (Screen.width / (Screen.height / 2272f)) / 1280f / 2f, 2272f);

		People10Line1Group.transform.localScale = Vector3.one * GameMgr.Instance.UIScaleFactor;
		People10Line2Group.transform.localScale = Vector3.one * GameMgr.Instance.UIScaleFactor;
		People10Line3Group.transform.localScale = Vector3.one * GameMgr.Instance.UIScaleFactor;
		People10Line4Group.transform.localScale = Vector3.one * GameMgr.Instance.UIScaleFactor;

		// Positions are multiplied in place, so every call scales them again; `Init` calls this
		// once.
		People10Line1Group.transform.localPosition = People10Line1Group.transform.localPosition * GameMgr.Instance.UIScaleFactor;
		People10Line2Group.transform.localPosition = People10Line2Group.transform.localPosition * GameMgr.Instance.UIScaleFactor;
		People10Line3Group.transform.localPosition = People10Line3Group.transform.localPosition * GameMgr.Instance.UIScaleFactor;
		People10Line4Group.transform.localPosition = People10Line4Group.transform.localPosition * GameMgr.Instance.UIScaleFactor;

		People25HiDialogImage.transform.localPosition = People25HiDialogImage.transform.localPosition * GameMgr.Instance.UIScaleFactor;
		People25PingPongKingImage.transform.localPosition = People25PingPongKingImage.transform.localPosition * GameMgr.Instance.UIScaleFactor;
		People25GoalDialogImage.transform.localPosition = People25GoalDialogImage.transform.localPosition * GameMgr.Instance.UIScaleFactor;
		People25ReadyDialogImage.transform.localPosition = People25ReadyDialogImage.transform.localPosition * GameMgr.Instance.UIScaleFactor;
	}
	private IEnumerator Tutorial_ShowTutorialFinger()
	{
		yield return null;
	}
	/// <summary>
	/// The group is deactivated only in the text fade's completion callback, so the arrows and text
	/// finish fading before the group disappears.
	/// </summary>
	public void SkipBtnHide() {
		LeanTween.alpha(SkipArrowImage1.rectTransform, 0f, 0.2f);
		LeanTween.alpha(SkipArrowImage2.rectTransform, 0f, 0.2f);
		LeanTween.textAlpha(SkipText.rectTransform, 0f, 0.2f).setOnComplete(() => {
			SkipGroup.SetActive(false);
		});
	}
	/// <summary>
	/// The pressed look (button dropped to -746.8, shadow off) is applied even during swing
	/// cooldown. Only the move, the hit-back check and the swing are skipped while
	/// `BTCore.IsInSwingColddown` is true.
	/// </summary>
	public void Tutorial_HitLeft()
	{
		LeanTween.moveLocalY(Tutorial_LeftBtnImage.gameObject, -746.8f, 0.03f);
		Tutorial_LeftBtnShadow.enabled = false;
		if (!BTCore.IsInSwingColddown)
		{
			BTCore.ManACurPos = "A1";
			// A hit-back counts only when the pressed side equals the position `Core` expects,
			// here "A1".
			if (BTCore.IsAbleToHitBack && BTCore.ManAHitPos == "A1")
			{
				BTCore.HitOnTableNotificationImage.enabled = false;
				IsHitBack = true;
			}
			if (Tutorial_FirstTutorialStart)
			{
				Tutorial_FirstTutorialPass = true;
			}
			// `ManASwing` runs from the completion callback, so the swing happens only after the
			// 0.05 s move to the left slot ends.
			LeanTween.moveLocal(BTCore.ManAImage.gameObject, new Vector3(-387.6f, -240f, 0f), 0.05f).setEase(LeanTweenType.easeOutBack).setOnComplete(delegate ()
			{
				BTCore.ManASwing();
			});
		}
	}
	public void Tutorial_OnHitLeftBtnUp()
	{
		// Cancelling first stops a still-running press tween from overwriting the resting position
		// set below.
		LeanTween.cancel(Tutorial_LeftBtnImage.gameObject);
		Tutorial_LeftBtnShadow.enabled = true;
		Tutorial_LeftBtnImage.rectTransform.localPosition = new Vector3(-78f, -732f, 0);
	}
	/// <summary>
	/// Mirrors `Tutorial_HitLeft` for the right side: the position is "A2", the avatar goes to x =
	/// 0, and this side sets the second-tutorial pass flag.
	/// </summary>
	public void Tutorial_HitRight()
	{
		LeanTween.moveLocalY(Tutorial_RightBtnImage.gameObject, -746.8f, 0.03f);
		Tutorial_RightBtnShadow.enabled = false;
		if (!BTCore.IsInSwingColddown)
		{
			BTCore.ManACurPos = "A2";
			if (BTCore.IsAbleToHitBack && BTCore.ManAHitPos == "A2")
			{
				BTCore.HitOnTableNotificationImage.enabled = false;
				IsHitBack = true;
			}
			if (Tutorial_SecondTutorialStart)
			{
				Tutorial_SecondTutorialPass = true;
			}
			LeanTween.moveLocal(BTCore.ManAImage.gameObject, new Vector3(0f, -240f, 0f), 0.05f).setEase(LeanTweenType.easeOutBack).setOnComplete(delegate ()
			{
				BTCore.ManASwing();
			});
		}
	}
	/// <summary>
	/// Same release handling as `Tutorial_OnHitLeftBtnUp`, with the right button resting at x = 78.
	/// </summary>
	public void Tutorial_OnHitRightBtnUp()
	{
		LeanTween.cancel(Tutorial_RightBtnImage.gameObject);
		Tutorial_RightBtnShadow.enabled = true;
		Tutorial_RightBtnImage.rectTransform.localPosition = new Vector3(78f, -732f, 0);
	}
	public void Tutorial_OnSkipBtnClick() {
		if (IsTutorialSkip) { return; }
		IsSkipAlertShow = true;
		SkipTutorialAlertGroup.SetActive(true);
		// Yes and No become clickable and Back is enabled only after the 0.25 s pop-in ends, which
		// blocks taps on a half-grown alert. OK stays unclickable in this first alert.
		LeanTween.scale(SkipAlertBGImage.gameObject, Vector3.one * GameMgr.Instance.UIScaleFactor, 0.25f).setEase(LeanTweenType.easeOutElastic).setOnComplete(() => {
			GameMgr.Instance.SetCurScene(GameMgr.SceneEnum.Tutorial_SkipAlert1);
			GameMgr.Instance.canBack = true;
			SkipAlertYesBtn.raycastTarget = true;
			SkipAlertNoBtn.raycastTarget = true;
			SkipAlertOKBtn.raycastTarget = false;
		});
	}
	/// <summary>
	/// All three buttons and Back are disabled at once so nothing can be tapped twice during the
	/// swap. The first alert's content fades out over 0.2 s, and the second alert starts fading in
	/// after 0.1 s, so the two overlap.
	/// </summary>
	public void Tutorail_OnSkipAlert1_YesBtnClick() {
		SkipAlertYesBtn.raycastTarget = false;
		SkipAlertNoBtn.raycastTarget = false;
		SkipAlertOKBtn.raycastTarget = false;
		GameMgr.Instance.canBack = false;
		LeanTween.alpha(SkipAlertNoBtn.rectTransform, 0f, 0.2f);
		LeanTween.alpha(SkipAlertYesBtn.rectTransform, 0f, 0.2f);
		LeanTween.textAlpha(SkipAlertYesText.rectTransform, 0f, 0.2f);
		LeanTween.textAlpha(SkipAlertNoText.rectTransform, 0f, 0.2f);
		LeanTween.textAlpha(SkipAlert1Text.rectTransform, 0f, 0.2f);
		LeanTween.delayedCall(0.1f, () => {
			LeanTween.textAlpha(SkipAlert2_1Text.rectTransform, 0.8f, 0.3f);
			LeanTween.textAlpha(SkipAlert2_2Text.rectTransform, 0.8f, 0.3f);
			LeanTween.textAlpha(SkipAlert2_3Text.rectTransform, 1f, 0.3f);
			LeanTween.textAlpha(SkipAlertOKText.rectTransform, 1f, 0.3f);
			LeanTween.alpha(SkipAlertArrow1Image.rectTransform, 1f, 0.3f);
			LeanTween.alpha(SkipAlertArrow2Image.rectTransform, 1f, 0.3f);
			LeanTween.alpha(SkipMenuImage.rectTransform, 1f, 0.3f);
			LeanTween.alpha(SkipHowToPlayImage.rectTransform, 1f, 0.3f);
			// Only after the second alert has fully appeared do the scene state, Back and the OK
			// button become active.
			LeanTween.alpha(SkipAlertOKBtn.rectTransform, 1f, 0.3f).setOnComplete(() => {
				GameMgr.Instance.SetCurScene(GameMgr.SceneEnum.Tutorial_SkipAlert2);
				GameMgr.Instance.canBack = true;
				SkipAlertOKBtn.raycastTarget = true;
			});
		});
	}
	/// <summary>
	/// The scene state goes back to `RivalModeScene` at once, but `IsSkipAlertShow` is cleared and
	/// the group hidden only after the 0.15 s shrink.
	/// </summary>
	public void Tutorail_OnSkipAlert1_NoBtnClick() {
		SkipAlertYesBtn.raycastTarget = false;
		SkipAlertNoBtn.raycastTarget = false;
		SkipAlertOKBtn.raycastTarget = false;
		GameMgr.Instance.canBack = false;
		GameMgr.Instance.SetCurScene(GameMgr.SceneEnum.RivalModeScene);
		LeanTween.scale(SkipAlertBGImage.gameObject, Vector3.zero, 0.15f).setEase(LeanTweenType.easeInBack).setOnComplete(() => {
			IsSkipAlertShow = false;
			SkipTutorialAlertGroup.SetActive(false);
		});
	}
	/// <summary>
	/// Removes the tutorial characters, dialogs, table and avatar in steps 0.15 s apart. Six 0.15 s
	/// waits plus the final 0.7 s make 1.6 s before `IsKnowTheRuleClick` is set. `Vector3.zero *
	/// UIScaleFactor` is still zero, so each dialog shrinks to nothing.
	/// </summary>
	private IEnumerator TutorialEndAnim() {
		LeanTween.alpha(ImReadyImage.rectTransform, 0f, 0.25f);
		LeanTween.alpha(ImReadyShadowImage.rectTransform, 0f, 0.25f);
		LeanTween.scale(People25HiDialogImage.gameObject, Vector3.zero * GameMgr.Instance.UIScaleFactor, 0.25f).setEase(LeanTweenType.easeInBack);
		yield return new WaitForSeconds(0.15f);
		LeanTween.scale(People25PingPongKingImage.gameObject, Vector3.zero * GameMgr.Instance.UIScaleFactor, 0.25f).setEase(LeanTweenType.easeInBack);
		yield return new WaitForSeconds(0.15f);
		LeanTween.scale(People25GoalDialogImage.gameObject, Vector3.zero * GameMgr.Instance.UIScaleFactor, 0.25f).setEase(LeanTweenType.easeInBack);
		yield return new WaitForSeconds(0.15f);
		LeanTween.scale(People25ReadyDialogImage.gameObject, Vector3.zero * GameMgr.Instance.UIScaleFactor, 0.25f).setEase(LeanTweenType.easeInBack);
		yield return new WaitForSeconds(0.15f);
		LeanTween.moveLocalX(People10Line1Group, 2000f, 0.3f).setEase(LeanTweenType.easeInBack);
		LeanTween.moveLocalX(People10Line2Group, 2000f, 0.3f).setEase(LeanTweenType.easeInBack);
		LeanTween.moveLocalX(People10Line3Group, 2000f, 0.3f).setEase(LeanTweenType.easeInBack);
		LeanTween.moveLocalX(People10Line4Group, 2000f, 0.3f).setEase(LeanTweenType.easeInBack);
		yield return new WaitForSeconds(0.15f);
		LeanTween.moveLocalX(BTCore.TableImage.gameObject, -2000f, 0.3f).setEase(LeanTweenType.easeInBack);
		yield return new WaitForSeconds(0.15f);
		LeanTween.moveLocalX(BTCore.ManAImage.gameObject, -2000f, 0.3f).setEase(LeanTweenType.easeInBack);
		yield return new WaitForSeconds(0.7f);
		IsKnowTheRuleClick = true;
	}
	/// <summary>
	/// Uses `FindObjectOfType`, which returns the first active `RivalModeScene` and `Core` it
	/// finds. Must run before any button handler or reset, and `isInit` makes later calls do
	/// nothing.
	/// </summary>
	public void Init()
	{
		if (isInit) { return; }
		isInit = true;
		Scene = FindObjectOfType<RivalModeScene>();
		BTCore = FindObjectOfType<Core>();
		ResolutionAdjust();
	}
	/// <summary>
	/// `IsTutorialSkip` is set before anything else so a quick second tap on skip is ignored.
	/// `isTutorialPass` is stored in the game database and written through `SaveGameDbToDiskIfOk`.
	/// Back stays disabled until `Tutorial_SkipEndAnim` finishes.
	/// </summary>
	public void Tutorial_OnSkipAlert2_OKBtnClick() {
		SkipAlertOKBtn.raycastTarget = false;
		GameMgr.Instance.canBack = false;
		IsTutorialSkip = true;
		TechMgr.Datastore.GameDb.isTutorialPass = true;
		TechMgr.Datastore.SaveGameDbToDiskIfOk();
		GameMgr.Instance.SetCurScene(GameMgr.SceneEnum.RivalModeScene);
		LeanTween.scale(SkipAlertBGImage.gameObject, Vector3.zero, 0.15f).setEase(LeanTweenType.easeInBack).setOnComplete(() => {
			IsSkipAlertShow = false;
			SkipTutorialAlertGroup.SetActive(false);
		});
		SkipBtnHide();
		StartCoroutine(Tutorial_SkipEndAnim());
	}
	/// <summary>
	/// `yield return StartCoroutine` waits for the whole exit animation before the reset, so the
	/// table and avatar are restored only after they have slid off. Back is turned on right after
	/// the reset, while the score fade is still running.
	/// </summary>
	private IEnumerator Tutorial_SkipEndAnim() {
		yield return StartCoroutine(TutorialEndAnim());
		Reset_AllDataAfterTutorialPass();
		GameMgr.Instance.canBack = true;
	}
}
