using UnityEngine;

/// <summary>
/// Each setter writes to PlayerPrefs first, then passes the same key and value to SaveParametr.
/// </summary>
public static class PlayfabSaves {
    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        SaveParametr(key, value);
    }
    public static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
        SaveParametr(key, value);
    }
    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        SaveParametr(key, value);
    }

    private static void SaveParametr(string key, object value)
    {
    }
}
