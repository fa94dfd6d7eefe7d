// Stand-in for PlayerPrefsX (array helpers over PlayerPrefs): an int array is kept as a
// comma-joined string under the same key, so PlayerPrefs.HasKey(key) sees it.
using System;
using System.Globalization;
using UnityEngine;

public static class PlayerPrefsX
{
    public static void SetIntArray(string key, int[] intArray)
    {
        string[] parts = Array.ConvertAll(intArray ?? new int[0], i => i.ToString(CultureInfo.InvariantCulture));
        PlayerPrefs.SetString(key, string.Join(",", parts));
    }

    /// <summary>The array saved under key; empty when there is none.</summary>
    public static int[] GetIntArray(string key)
    {
        string s = PlayerPrefs.GetString(key);
        if (string.IsNullOrEmpty(s)) return new int[0];
        return Array.ConvertAll(s.Split(','), p => int.Parse(p, CultureInfo.InvariantCulture));
    }
}
