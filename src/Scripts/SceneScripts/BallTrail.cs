/*
 * Turns one UI trail Image on or off; the sprite sequence is stored here but not used by this
 * code.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallTrail : MonoBehaviour {
	public Image TrailImage;
	public Sprite[] SpriteSequence;
	public void TurnOnTrailImage() {
		TrailImage.enabled = true;
	}
	public void TurnOffTrailImage() {
		TrailImage.enabled = false;
	}
}
