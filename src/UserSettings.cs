/*
 * Reads and writes four saved settings through PlayerPrefsHelper under fixed keys, falling back to
 * on and 1 when nothing is saved. The switches are read as ints, nonzero meaning on, and written
 * with SetBool. Only SetSoundVolume raises SoundVolumeChanged, so music and switch changes notify
 * no listener.
 */
using System;

/// <summary>
/// Sound and music switches and volumes, saved between runs. Both are on at full volume until the
/// player changes them.
/// </summary>
public static class UserSettings
{
    /// <summary>
    /// Starts with an empty handler, so SetSoundVolume can raise it with no subscribers and no null
    /// check.
    /// </summary>
    public static event Action SoundVolumeChanged = delegate { };

    public static bool SoundEnabled
    {
        get { return PlayerPrefsHelper.GetInt("SoundEnabled", 1) != 0; }
    }

    public static bool MusicEnabled
    {
        get { return PlayerPrefsHelper.GetInt("MusicEnabled", 1) != 0; }
    }

    public static float SoundVolume
    {
        get { return PlayerPrefsHelper.GetFloat("SoundVolume", 1f); }
    }

    public static float MusicVolume
    {
        get { return PlayerPrefsHelper.GetFloat("MusicVolume", 1f); }
    }

    public static void SetSoundEnabled(bool value)
    {
        PlayerPrefsHelper.SetBool("SoundEnabled", value);
    }

    public static void SetMusicEnabled(bool value)
    {
        PlayerPrefsHelper.SetBool("MusicEnabled", value);
    }

    public static void SetSoundVolume(float value)
    {
        PlayerPrefsHelper.SetFloat("SoundVolume", value);
        SoundVolumeChanged();
    }

    public static void SetMusicVolume(float value)
    {
        PlayerPrefsHelper.SetFloat("MusicVolume", value);
    }
}
