/*
 * Passes each call straight to Unity's PlayerPrefs, so all values share one saved store and its
 * keys; the bool methods read and write that store's ints.
 */
using UnityEngine;

/// <summary>
/// PlayerPrefs with bool values added; a bool is kept as an int, 1 for true.
/// </summary>
public static class PlayerPrefsHelper
{
    /// <summary>
    /// Without a default, a missing key reads as 0, as PlayerPrefs gives it.
    /// </summary>
    public static int GetInt(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    public static int GetInt(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static float GetFloat(string key, float defaultValue)
    {
        return PlayerPrefs.GetFloat(key, defaultValue);
    }

    public static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }

    public static string GetString(string key, string defaultValue)
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static bool GetBool(string key)
    {
        // Any nonzero int reads as true and a missing key as false, so an int saved under the same
        // key by SetInt also reads here.
        return PlayerPrefs.GetInt(key, 0) != 0;
    }

    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public static void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }
}
