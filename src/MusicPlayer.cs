using UnityEngine;

/// <summary>
/// Background music: one looping source that lives across scenes, following the music settings.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class MusicPlayer : MonoBehaviour
{
    public static MusicPlayer Instance;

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
        source.loop = true;
        Update();
    }

    void Update()
    {
        source.volume = UserSettings.MusicEnabled ? UserSettings.MusicVolume : 0f;
    }
}
