using UnityEngine;

/// <summary>
/// Plays the game's short sounds by name. Clips come from Resources/Sounds; the volume follows the
/// sound settings, and nothing plays while sound is off. One instance lives across scenes.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundPlayer : MonoBehaviour
{
    public static SoundPlayer Instance;

    public string clickClip = "click";
    AudioSource source;

    void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
        source = GetComponent<AudioSource>();
    }

    public void Play(string clipName, float volume = 1f)
    {
        if (!UserSettings.SoundEnabled)
            return;
        AudioClip clip = Resources.Load<AudioClip>("Sounds/" + clipName);
        if (clip != null)
        {
            source.volume = UserSettings.SoundVolume;
            source.PlayOneShot(clip, volume);
        }
    }

    public void PlayClick()
    {
        Play(clickClip);
    }
}
