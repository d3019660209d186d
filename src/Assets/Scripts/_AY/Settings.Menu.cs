/*
 * The settings button toggles IsSettingShow, swaps the button sprite, shows or hides the
 * background, and slides the list group with LeanTween. The purchase callback saves ad removal in
 * the game data and hides GameMgr's banner and the no-ads image. A failed purchase or a restore
 * shows a native alert.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class Settings : MonoBehaviour {

    public void OnSettingBtnDown() {
        IsSettingShow = !IsSettingShow;
        // Cancelling first keeps an earlier slide from fighting the new one on quick taps.
        LeanTween.cancel(SettingListGroup);
        // The list slides to the button's x when shown and 300 units left of it when hidden: 200
        // and -100 for a button at x 200.
        float listX = SettingBtnImage.rectTransform.localPosition.x;
        if (IsSettingShow) {
            SettingListGroup.SetActive(true);
            SettingBtnImage.sprite = CrossSprite;
            BgImage.color = BgColorTmp;
            BgImage.gameObject.SetActive(true);
        } else {
            listX -= 300;
            SettingBtnImage.sprite = ListSprite;
            BgImage.gameObject.SetActive(false);
        }
        LeanTween.moveLocalX(SettingListGroup, listX, 0.3f).setEase(LeanTweenType.easeOutSine).setOnComplete(RestoreShowAnimation);
    }

    void OnPurchaseSuccessed(string productId) {
        TechMgr.Datastore.GameDb.IsRemoveAds = true;
        TechMgr.Datastore.SaveGameDbToDiskIfOk();
        Singleton<GameMgr>.Instance.BannerGroup.SetActive(false);
        Singleton<GameMgr>.Instance.IsBannerShow = false;
        NoAdsImage.gameObject.SetActive(false);
    }

    void OnPurchaseFailed(string productId) {
        TechMgr.NativeHelper.ShowAlert("Purchase Failed", "The purchase could not be completed. Please try again later.", "OK", null);
    }

    void OnRestoreCompletedDelegate(bool isSuccess) {
        if (isSuccess)
            TechMgr.NativeHelper.ShowAlert("Restore Purchases", "Your purchases have been restored.", "OK", null);
        else
            TechMgr.NativeHelper.ShowAlert("Restore Purchases", "Restore failed. Please try again later.", "OK", null);
    }
}
