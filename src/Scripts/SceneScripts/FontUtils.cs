/*
 * Asks Unity to render a fixed set of ASCII letters, digits and symbols into the font texture at
 * the set size and style, one per frame, from a coroutine that PreCache starts.
 */
using UnityEngine;

using System.Collections;

public class FontUtils : MonoBehaviour
{
	public CacheFont FontTmp;
	
	[System.Serializable]
	public class CacheFont
	{
		public Font theFont;
		public int size;
		public FontStyle style;
	}

	static readonly string kPrecacheFontGlyphsString = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789!@#$%^&*()-_+=~`[]{}|\\:;\"'<>,.?/ ";



	public void PreCache()
	{
		CacheFont cFont = FontTmp;
		StartCoroutine(PrecacheFontGlyphs(cFont.theFont, cFont.size, cFont.style, kPrecacheFontGlyphsString));
	}


	IEnumerator PrecacheFontGlyphs(Font theFont, int fontSize, FontStyle style, string glyphs)
	{
		for(int i=0; i < glyphs.Length; ++i)
		{
			theFont.RequestCharactersInTexture(glyphs[i].ToString(), fontSize ,style);
			// Requesting one character per frame spreads the rasterising cost over many frames.
			yield return null;
		}
	}
}
