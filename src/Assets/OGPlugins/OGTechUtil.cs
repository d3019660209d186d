/*
 * Splits on commas and parses each entry with the invariant culture; an empty string or an empty
 * entry makes int.Parse throw.
 */
using System;
using System.Globalization;

public static class OGTechUtil
{
    // "1,2,3" -> { 1, 2, 3 }
    public static int[] ConvertStringtoIntArray(string str)
    {
        return Array.ConvertAll(str.Split(','), entry => int.Parse(entry, CultureInfo.InvariantCulture));
    }
}
