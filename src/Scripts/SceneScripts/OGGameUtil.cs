/*
 * Turns a hex string into a Color by dividing each byte pair by 255; alpha is 1 unless eight or
 * more characters are given. Example: "FF8000" gives (1, 0.502, 0, 1).
 */
using System.Globalization;
using UnityEngine;

public static class OGGameUtil {
	// "RRGGBB" or "RRGGBBAA" -> Color
	public static Color HexToColor(string hex) {
		float r = byte.Parse (hex.Substring (0, 2), NumberStyles.HexNumber) / 255f;
		float g = byte.Parse (hex.Substring (2, 2), NumberStyles.HexNumber) / 255f;
		float b = byte.Parse (hex.Substring (4, 2), NumberStyles.HexNumber) / 255f;
		float a = hex.Length >= 8 ? byte.Parse (hex.Substring (6, 2), NumberStyles.HexNumber) / 255f : 1f;
		return new Color (r, g, b, a);
	}
}
