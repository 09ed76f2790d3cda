using UnityEngine;

/// <summary>
/// Background music: one looping source that lives across scenes, at the music volume.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class MusicPlayer : MonoBehaviour
{
    public static MusicPlayer Instance;

    void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
        AudioSource source = GetComponent<AudioSource>();
        source.loop = true;
        source.volume = UserSettings.MusicEnabled ? UserSettings.MusicVolume : 0f;
    }
}
