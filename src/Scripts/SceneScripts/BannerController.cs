/*
 * Shows and hides GameMgr's banner group and keeps GameMgr.IsBannerShow in step. Init records the
 * group's starting local position, which PutBannerBack restores, so Init must come first.
 * ShowRemoveAdsAgain is a coroutine that shows the remove-ads image for three seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BannerController : MonoBehaviour {
	public Image RemoveAdsImage;
	Vector3 bannerPos;

	public void Init() {
		GameObject bannerGroup = Singleton<GameMgr>.Instance.BannerGroup;
		bannerPos = bannerGroup.transform.localPosition;
		bannerGroup.SetActive(false);
		RemoveAdsImage.gameObject.SetActive(false);
		Singleton<GameMgr>.Instance.IsBannerShow = false;
	}

	public void Show() {
		Singleton<GameMgr>.Instance.BannerGroup.SetActive(true);
		Singleton<GameMgr>.Instance.IsBannerShow = true;
		Debug.Log("Banner shown");
	}

	public IEnumerator ShowRemoveAdsAgain() {
		RemoveAdsImage.gameObject.SetActive(true);
		yield return new WaitForSeconds(3f);
		RemoveAdsImage.gameObject.SetActive(false);
	}

	public void PutBannerBack() {
		Singleton<GameMgr>.Instance.BannerGroup.transform.localPosition = bannerPos;
	}
}
