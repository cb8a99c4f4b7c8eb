using UnityEngine;

/// <summary>
/// Each setter hands the key and value to a PlayfabStoredValue, which keeps the previous value
/// under "old_" plus the key and passes the new one to SaveParameter, which writes it to PlayerPrefs.
/// </summary>
public static class SavesManager {
    public enum ValueType
    {
        Int,
        Float,
        String
    }

    private static bool _changed;

    public static void SetInt(string key, int value)
    {
        new PlayfabStoredValue(key, ValueType.Int, GetInt(key)).Save(value, null);
    }
    public static void SetFloat(string key, float value)
    {
        new PlayfabStoredValue(key, ValueType.Float, PlayerPrefs.GetFloat(key, 0f)).Save(value, null);
    }
    public static void SetString(string key, string value)
    {
        new PlayfabStoredValue(key, ValueType.String, GetString(key, string.Empty)).Save(value, null);
    }

    public static int GetInt(string key, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static string GetString(string key, string defaultValue)
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    /// <summary>
    /// PlayerPrefs reads its file when first asked, so loading only starts a clean set of changes.
    /// </summary>
    public static void LoadAll()
    {
        _changed = false;
    }

    /// <summary>
    /// Writes the values so they survive a restart; without force it writes only when a value changed
    /// since the last save.
    /// </summary>
    public static void SaveAll(bool force = true)
    {
        if (!force && !_changed)
            return;

        PlayerPrefs.Save();
        _changed = false;
    }

    public static void SaveParameter(string key, object value)
    {
        if (value is int)
            PlayerPrefs.SetInt(key, (int)value);
        else if (value is float)
            PlayerPrefs.SetFloat(key, (float)value);
        else
            PlayerPrefs.SetString(key, value.ToString());
        _changed = true;
    }
}
