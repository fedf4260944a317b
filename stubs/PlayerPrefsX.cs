// Stand-in for the PlayerPrefsX helper script (outside code): stores a float array in
// PlayerPrefs as one comma-separated string.
using System.Globalization;
using UnityEngine;

public static class PlayerPrefsX
{
    public static bool SetFloatArray(string key, float[] floatArray)
    {
        string[] parts = new string[floatArray.Length];
        for (int i = 0; i < floatArray.Length; i++)
            parts[i] = floatArray[i].ToString(CultureInfo.InvariantCulture);
        PlayerPrefs.SetString(key, string.Join(",", parts));
        return true;
    }
}
