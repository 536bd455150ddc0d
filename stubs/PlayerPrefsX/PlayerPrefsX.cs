// Stands in for the PlayerPrefsX helper: int arrays kept in PlayerPrefs as comma separated strings.
using System;
using System.Globalization;
using UnityEngine;

public static class PlayerPrefsX
{
    public static void SetIntArray(string key, int[] intArray)
    {
        PlayerPrefs.SetString(key, string.Join(",", Array.ConvertAll(intArray, value => value.ToString(CultureInfo.InvariantCulture))));
    }

    public static int[] GetIntArray(string key)
    {
        string saved = PlayerPrefs.GetString(key);
        if (string.IsNullOrEmpty(saved))
            return new int[0];
        return Array.ConvertAll(saved.Split(','), part => int.Parse(part, CultureInfo.InvariantCulture));
    }
}
