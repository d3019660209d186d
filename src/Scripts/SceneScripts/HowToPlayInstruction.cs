/*
 * Plays a looping tutorial in which a finger taps the left hit button twice and then the right one
 * twice, with the figure moving, the buttons pressing and elements fading in and out.
 * ShowHowToPlay scales the group by GameMgr's UI scale factor and starts the animation coroutine.
 * It also marks the current scene as the how-to-play screen, allows going back, and pulses the OK
 * button. The coroutine has no exit and runs until it is stopped or its object is disabled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HowToPlayInstruction : MonoBehaviour {

	public GameObject HowToPlayScalingGroup;
	public Image InstructionImage;
	public Sprite HitRightInstructionSprite;
	public Sprite HitLeftInstructionSprite;

	public Image LeftFingerImage;
	public Image RightFingerImage;
	public Sprite FingerUpSprite;
	public Sprite FingerDownSprite;

	public Image LeftBallLineImage;
	public Image RightBallLineImage;

	public Image ManAImage;
	public Image HitLeftBtnImage;
	public Image HitLeftBtnShadowImage;
	public Image HitRightBtnImage;
	public Image HitRightBtnShadowImage;

	public GameObject OKBtn;
	public void ShowHowToPlay() {
		HowToPlayScalingGroup.transform.localScale = Vector3.one * Singleton<GameMgr>.Instance.UIScaleFactor;
		// Started by name so it can be stopped by name. Each call to ShowHowToPlay starts another
		// copy.
		StartCoroutine ("HowToPlayAnim");
		Singleton<GameMgr>.Instance.SetCurScene (GameMgr.SceneEnum.HomeScene_HowToPlay);
		Singleton<GameMgr>.Instance.canBack = true;
		// Cancelling first keeps repeated calls from stacking scale tweens on the OK button.
		LeanTween.cancel (OKBtn);
		// A loop count of -1 makes the 1 s ping-pong to 1.03 times scale repeat forever.
		LeanTween.scale (OKBtn, Vector3.one * 1.03f, 1f).setEase(LeanTweenType.easeOutSine).setLoopPingPong(-1);
	}

	public IEnumerator HowToPlayAnim() {
		// The right-side finger and line start transparent and the left text is shown, because
		// every pass begins with the left demo.
		RightBallLineImage.color = new Color (1, 1, 1, 0);
		InstructionImage.sprite = HitLeftInstructionSprite;
		RightFingerImage.color = new Color (1, 1, 1, 0);
		while (true) {
			//Loop
			LeanTween.alpha (LeftBallLineImage.rectTransform, 1, 0.2f);
			LeanTween.alpha (LeftFingerImage.rectTransform, 1, 0.5f);
			LeanTween.alpha (InstructionImage.rectTransform, 1, 0.5f);
			// The 1 s wait outlasts the 0.5 s fade-ins, so the taps begin on fully visible
			// elements.
			yield return new WaitForSeconds (1f);
			//shoot left 1st
			LeftFingerImage.sprite = FingerUpSprite;
			yield return new WaitForSeconds (0.3f);
			// Puts the figure on the left side for the left hit. The right demo moves it to x 5.
			ManAImage.rectTransform.localPosition = new Vector3 (-269f, -202f, 0f); 
			LeftFingerImage.sprite = FingerDownSprite;
			// A press drops the button 13 units, from -507.82 to -520.82, and hides its shadow.
			// The release restores both, and two presses run 0.3 s apart.
			HitLeftBtnImage.rectTransform.localPosition = new Vector3 (-264.63f, -520.82f, 0f);
			HitLeftBtnShadowImage.enabled = false;
			yield return new WaitForSeconds (0.3f);
			LeftFingerImage.sprite = FingerUpSprite;
			HitLeftBtnImage.rectTransform.localPosition = new Vector3 (-264.63f, -507.82f, 0f);
			HitLeftBtnShadowImage.enabled = true;
			yield return new WaitForSeconds (0.3f);
			LeftFingerImage.sprite = FingerDownSprite;
			HitLeftBtnImage.rectTransform.localPosition = new Vector3 (-264.63f, -520.82f, 0f);
			HitLeftBtnShadowImage.enabled = false;
			yield return new WaitForSeconds (0.3f);
			LeftFingerImage.sprite = FingerUpSprite;
			HitLeftBtnImage.rectTransform.localPosition = new Vector3 (-264.63f, -507.82f, 0f);
			HitLeftBtnShadowImage.enabled = true;
			yield return new WaitForSeconds (0.5f);
			LeanTween.alpha (LeftFingerImage.rectTransform, 0, 0.5f);
			LeanTween.alpha (InstructionImage.rectTransform, 0, 0.5f);
			LeanTween.alpha (LeftBallLineImage.rectTransform, 0, 0.5f);

			// Waits out the 0.5 s fade-outs so the instruction sprite is swapped while invisible.
			yield return new WaitForSeconds (0.5f);

			InstructionImage.sprite = HitRightInstructionSprite;




			yield return new WaitForSeconds (0.3f);
			LeanTween.alpha (RightFingerImage.rectTransform, 1, 0.5f);
			LeanTween.alpha (InstructionImage.rectTransform, 1, 0.5f);
			LeanTween.alpha (RightBallLineImage.rectTransform, 1, 0.5f);
			yield return new WaitForSeconds (0.5f);
			//shoot right 1st
			RightFingerImage.sprite = FingerUpSprite;
			yield return new WaitForSeconds (0.3f);
			ManAImage.rectTransform.localPosition = new Vector3 (5f, -202, 0f);
			RightFingerImage.sprite = FingerDownSprite;
			HitRightBtnImage.rectTransform.localPosition = new Vector3 (261f, -520.82f, 0f);
			HitRightBtnShadowImage.enabled = false;
			yield return new WaitForSeconds (0.3f);
			RightFingerImage.sprite = FingerUpSprite;
			HitRightBtnImage.rectTransform.localPosition = new Vector3 (261f, -507.82f, 0f);
			HitRightBtnShadowImage.enabled = true;
			yield return new WaitForSeconds (0.3f);
			RightFingerImage.sprite = FingerDownSprite;
			HitRightBtnImage.rectTransform.localPosition = new Vector3 (261f, -520.82f, 0f);
			HitRightBtnShadowImage.enabled = false;
			yield return new WaitForSeconds (0.3f);
			RightFingerImage.sprite = FingerUpSprite;
			HitRightBtnImage.rectTransform.localPosition = new Vector3 (261f, -507.82f, 0f);
			HitRightBtnShadowImage.enabled = true;
			yield return new WaitForSeconds (0.5f);
			LeanTween.alpha (RightFingerImage.rectTransform, 0, 0.5f);
			LeanTween.alpha (InstructionImage.rectTransform, 0, 0.5f);
			LeanTween.alpha (RightBallLineImage.rectTransform, 0, 0.5f);
			yield return new WaitForSeconds (0.5f);
			// Restores the left text while it is faded out. One full pass of waits totals 6.5 s.
			InstructionImage.sprite = HitLeftInstructionSprite;
			yield return new WaitForSeconds (0.3f);
		}
	}
}
