/*
 * Closes the revive offer and sends the rival scene to its retry screen.
 */
using UnityEngine;

public class Revive : MonoBehaviour {
	public GameObject ReviveGroup;

	public void OnNoThanksClick() {
		ReviveGroup.SetActive(false);
		FindObjectOfType<RivalModeScene>().ShowRetry();
	}
}
