/*
 * Plays a short touch effect. A mask and a colored cover each grow from 0 to 100 units square,
 * with the cover starting slightly later, then both are hidden and shrunk back to zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class TouchTableNotification : MonoBehaviour
{
    public RectTransform MaskTrans;
    public RectTransform ClickImage;
    public RectTransform GreenCoverImage;

    /// <summary>
    /// Deactivates the mask and zeroes both sizes so the next effect starts from nothing.
    /// </summary>
    public void Reset()
    {
        MaskTrans.gameObject.SetActive(false);
        MaskTrans.sizeDelta = new Vector2(0, 0);
        GreenCoverImage.sizeDelta = new Vector2(0, 0);
    }

    IEnumerator touchTableNotificationEffect()
    {
        LeanTween.value(MaskTrans.gameObject, (float obj) => { MaskTrans.sizeDelta = new Vector2(obj, obj); }, 0, 100, 0.3f).setEase(LeanTweenType.easeOutSine);
        yield return new WaitForSeconds(0.1f);
        LeanTween.value(GreenCoverImage.gameObject, (float obj) => { GreenCoverImage.sizeDelta = new Vector2(obj, obj); }, 0, 100, 0.3f).setEase(LeanTweenType.easeOutSine);
        // The cover tween starts 0.1s in and lasts 0.3s, so it ends at 0.4s, the moment this wait
        // finishes and Reset runs.
        yield return new WaitForSeconds(0.3f);
        Reset();
    }

    public void TextFunction()
    {
        PlayAnim();
    }

    public void SetMaskColor(Color color)
    {
        // Only the cover's tint changes; the mask keeps its own color.
        GreenCoverImage.GetComponent<Image>().color = color;
    }
}
