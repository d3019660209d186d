/*
 * Handles player A's swing. Each swing plays the force sound and starts a cooldown that LeanTween
 * clears after SwingColddown seconds. The swing counts as a hit-back only when hitting back is
 * allowed and the hit position equals A's current position.
 */
using UnityEngine;
using UnityEngine.UI;

public class Core : MonoBehaviour {
	public string ManACurPos = "A1";
	public string ManBCurPos = "B1";
	public string ManAHitPos = string.Empty;
	public bool IsAbleToHitBack = false;
	public bool IsHitBack = false;
	public bool IsInSwingColddown = false;
	public float SwingColddown = 0.2f;
	public Image ManAImage;
	public Image TableImage;
	public Image HitOnTableNotificationImage;

	public void ManASwing() {
		IsInSwingColddown = true;
		Singleton<GameMgr>.Instance.Audios.PlaySfx(Singleton<GameMgr>.Instance.Audios.ManAUseForce);
		if (IsAbleToHitBack && ManAHitPos == ManACurPos) {
			IsHitBack = true;
			Singleton<GameMgr>.Instance.Audios.PlaySfx(Singleton<GameMgr>.Instance.Audios.PingPongPlayer);
		}
		LeanTween.delayedCall(SwingColddown, () => {
			IsInSwingColddown = false;
		});
	}
}
