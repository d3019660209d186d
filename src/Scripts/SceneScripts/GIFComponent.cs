/*
 * Loops an Image through a sprite array at 0.1 s per frame. Init shows the first sprite and
 * applies the global UI scale, and then PlayGIF starts the loop.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GIFComponent : MonoBehaviour {
	public Image ShareImage;
	public Sprite[] GIFSpriteSequence;
	WaitForSeconds GIFFrameInterval = new WaitForSeconds(0.1f);
	// Use this for initialization
    public void Init() {
		ShareImage.sprite = GIFSpriteSequence [0];
		ShareImage.rectTransform.localScale = Vector3.one * Singleton<GameMgr>.Instance.UIScaleFactor;
	}
	
	public void PlayGIF() {
		StartCoroutine ("PlayGIFCoroutine");
	}

	public void StopGIF() {
		// Stopping by name only works because PlayGIF started the coroutine by the same string
		// name.
		StopCoroutine ("PlayGIFCoroutine");
	}

	IEnumerator PlayGIFCoroutine() {
		while (true) {
			for (int i = 0; i < GIFSpriteSequence.Length; i++) {
				ShareImage.sprite = GIFSpriteSequence [i];
				yield return GIFFrameInterval;
			}
		}
	}
}
