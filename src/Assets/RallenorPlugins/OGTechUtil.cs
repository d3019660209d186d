using System;
using System.Collections.Generic;
using System.Globalization;

public static class OGTechUtil
{
    /// <summary>
    /// "1,2,3" -> { 1, 2, 3 } (entries trimmed, empty ones skipped).
    /// </summary>
    public static int[] ConvertStringtoIntArray(string str)
    {
        List<int> result = new List<int>();

        if (string.IsNullOrEmpty(str))
        {
            return result.ToArray();
        }

        foreach (string entry in str.Split(','))
        {
            string trimmed = entry.Trim();
            if (trimmed.Length == 0)
            {
                continue;
            }

            result.Add(int.Parse(trimmed, CultureInfo.InvariantCulture));
        }

        return result.ToArray();
    }
}
