/*
 * Drives a share or like prompt panel. SetShareGIF must run first: it fills the texts and button
 * sprite and, for indices 0 to 3, instantiates an animated prefab, while index 4 shows ShareImage
 * for a sprite-sequence loop. ShowShareScene slides the panel in, starts the animation, updates
 * GameMgr's back state and starts a pulsing button shadow. The share and cancel handlers record
 * counters in GameDb, stop the thumb tween, destroy the prefab and notify through
 * CancelShare_Delegate. ResetOnLeaveScene also stops coroutines and hides the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShareGIF : MonoBehaviour {
    public delegate void ShareComplete_Event();
    public delegate void CancelShare_Event();

    public enum ActionType {
        Share   = 0,
        Like    = 1
    }

    public GameObject ShareGroup;
    public GameObject RotateGroup;
    GameObject GIFPrefabTmp;
    public GameObject GIFPrefab001_BoxStep;
    public GameObject GIFPrefab002_TwistingBum;
    public GameObject GIFPrefab003_HandUpDown;
    public GameObject GIFPrefab004_A3Cut;   
    public Image BgImage;
    public Image ShareImage;
    public Image ShareBtnShadowImage;
    public Image ShareBtnImage;

    public Sprite[] GIFSpriteSequence;
    public Text TitleText;
    public Text BeggingText;
    public Image ThumbImage;

    public Sprite LikeSprite;
    public Sprite ShareSprite;

    public ShareComplete_Event ShareComplete_Delegate;
    public CancelShare_Event CancelShare_Delegate;

    int GIFIndex;
    /// <summary>
    /// A single WaitForSeconds is reused for every frame yield; SetShareGIF replaces it with the
    /// requested interval.
    /// </summary>
    WaitForSeconds GIFFrameInterval = new WaitForSeconds(0.1f);
    bool isInit = false;

    string fbPostLink = "https://www.facebook.com/RentelorStudio/";

    public void Init() {
        if (!isInit)
            ResolutionAdjust();
        isInit = true;
    }

    public void ShowShareScene() {        
        TechMgr.Datastore.GameDb.NumOfShareShow++;
        LeanTween.moveLocalX(gameObject, 0, 0.35f).setEase(LeanTweenType.easeOutQuint)
            .setOnComplete(() => {
                // Index 4 has no prefab and cycles the sprites on ShareImage instead; the other
                // indices expect SetShareGIF to have created GIFPrefabTmp.
                if(GIFIndex != 4) 
                    GIFPrefabTmp.GetComponent<GIFComponent>().PlayGIF();
                else
                    StartCoroutine(PlayGIF());
                Singleton<GameMgr>.Instance.canBack = true;
                Singleton<GameMgr>.Instance.SetCurScene(GameMgr.SceneEnum.RivalModeScene_GIFShareShow);
                // A loop count of -1 makes the pulse run until a LeanTween.cancel on the shadow
                // object.
                LeanTween.scale(ShareBtnShadowImage.gameObject, Vector3.one * 1.02f, 0.5f)
                    .setEase(LeanTweenType.easeOutSine)
                    .setLoopPingPong(-1);
            });
    }

    public void ShowThumbAnim() {
        ThumbImage.enabled = true;
        // Bounces forever between the current y and 148; the handlers below cancel it and restore
        // the resting position.
        LeanTween.moveLocalY(ThumbImage.gameObject, 148f, 0.5f).setEase(LeanTweenType.easeOutSine).setLoopPingPong(-1);
    }

    public void SetShareGIF(string title, string beggingText, Sprite[] sequence, float interval, int gifIndex, string link, ActionType type) {
        TitleText.text = title;
        BeggingText.text = beggingText;
        GIFSpriteSequence = sequence;
        GIFFrameInterval = new WaitForSeconds(interval);
        GIFIndex = gifIndex;
        fbPostLink = link;

        // Sets the button art only; the chosen ActionType has no other effect.
        if (type == ActionType.Like)
            ShareBtnImage.sprite = LikeSprite;
        else if (type == ActionType.Share)
            ShareBtnImage.sprite = ShareSprite;

        switch (GIFIndex) {
            case 0:
                GIFPrefabTmp = Instantiate(GIFPrefab001_BoxStep, gameObject.transform);
                // Taking the title's sibling index inserts the prefab just before the title, so
                // the title is drawn on top of it.
                GIFPrefabTmp.transform.SetSiblingIndex(TitleText.transform.GetSiblingIndex());
                GIFPrefabTmp.GetComponent<GIFComponent>().Init();
                break;
            case 1:
                GIFPrefabTmp = Instantiate(GIFPrefab002_TwistingBum, gameObject.transform);
                GIFPrefabTmp.transform.SetSiblingIndex(TitleText.transform.GetSiblingIndex());
                GIFPrefabTmp.GetComponent<GIFComponent>().Init();
                break;
            case 2:
                GIFPrefabTmp = Instantiate(GIFPrefab003_HandUpDown, gameObject.transform);
                GIFPrefabTmp.transform.SetSiblingIndex(TitleText.transform.GetSiblingIndex());
                GIFPrefabTmp.GetComponent<GIFComponent>().Init();
                break;
            case 3:
                GIFPrefabTmp = Instantiate(GIFPrefab004_A3Cut, gameObject.transform);
                GIFPrefabTmp.transform.SetSiblingIndex(TitleText.transform.GetSiblingIndex());
                GIFPrefabTmp.GetComponent<GIFComponent>().Init();
                break;
            case 4:
                // Only this case uses ShareImage; the prefab cases leave it in whatever state it
                // already had.
                ShareImage.gameObject.SetActive(true);
                break;
        }
    }

    IEnumerator PlayGIF() {
        while (true) {
            // Each sprite stays up for GIFFrameInterval, so 10 sprites at 0.1 s give a 1 s cycle;
            // the loop never ends and stops only through StopAllCoroutines.
            for (int i = 0; i < GIFSpriteSequence.Length; ++i) {
                ShareImage.sprite = GIFSpriteSequence[i];
                yield return GIFFrameInterval;
            }
        }
    }

    public void OnShareBtnClick() {
        Application.OpenURL(fbPostLink);
        // GIFIndex is used directly as the array position that marks this entry as shared.
        TechMgr.Datastore.GameDb.RivalMode_GifShare[GIFIndex] = true;
        TechMgr.Datastore.GameDb.NumOfShareShare++;

        LeanTween.cancel(ThumbImage.gameObject);
        // Puts back the resting position that the moveLocalY ping-pong displaced.
        ThumbImage.rectTransform.localPosition = new Vector3(128.5f, 117.2f, 0f);
        ThumbImage.enabled = false;

        if (GIFPrefabTmp != null) {
            Destroy(GIFPrefabTmp);
            GIFPrefabTmp = null;
        }

        ShareImage.gameObject.SetActive(false);
        // Calling a null delegate throws, so CancelShare_Delegate must be assigned before either
        // button can be pressed.
        CancelShare_Delegate();
    }

    public void OnCancelBtnClick() {    
        TechMgr.Datastore.GameDb.NumOfShareClose++;

        LeanTween.cancel(ThumbImage.gameObject);
        LeanTween.cancel(ShareBtnShadowImage.gameObject);
        ThumbImage.rectTransform.localPosition = new Vector3(128.5f, 117.2f, 0f);
        ThumbImage.enabled = false;

        if (GIFPrefabTmp != null) {
            Destroy(GIFPrefabTmp);
            GIFPrefabTmp = null;
        }

        ShareImage.gameObject.SetActive(false);
        CancelShare_Delegate();
    }

    public void ResetOnLeaveScene() {
        // Ends the endless PlayGIF loop; the button handlers do not stop it.
        StopAllCoroutines();

        LeanTween.cancel(ThumbImage.gameObject);
        LeanTween.cancel(ShareBtnShadowImage.gameObject);
        ThumbImage.rectTransform.localPosition = new Vector3(128.5f, 117.2f, 0f);
        ThumbImage.enabled = false;
       
        if (GIFPrefabTmp != null) {
            Destroy(GIFPrefabTmp);
            GIFPrefabTmp = null;
        }

        ShareImage.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }

    public void ResolutionAdjust() {
        // Sets the scale absolutely, so repeat calls do not compound; a UIScaleFactor of 0.75
        // gives a scale of 1.5.
        ShareImage.rectTransform.localScale = Vector3.one * 2f * Singleton<GameMgr>.Instance.UIScaleFactor;
    }
}
