/*
 * Plays the menu music from the AudioSource on this object and keeps its mute and volume in step
 * with the user settings every frame.
 */
using UnityEngine;

public class MenuMusic : MonoBehaviour
{
    public static MenuMusic Instance;
    public bool depo;
    private AudioSource sources;

    void Awake()
    {
        Instance = this;
        sources = GetComponent<AudioSource>();
        // Both branches start playback and differ only in mute, so turning sound on later resumes
        // the playing track.
        if (UserSettings.SoundEnabled == true)
        {
            sources.mute = false;
            sources.volume = UserSettings.SoundVolume;
            sources.Play();
        }
        else
        {
            sources.mute = true;
            sources.volume = UserSettings.SoundVolume;
            sources.Play();
        }        
    }

    void Start ()
    {

    }

    void Update ()
    {
        if (depo == true)
        {
            // In the depot the music is 0.3 quieter; for example, a setting of 0.8 gives 0.5.
            sources.volume = UserSettings.SoundVolume - 0.3f;
        }
        else
            sources.volume = UserSettings.SoundVolume;

        if (UserSettings.SoundEnabled == true)
        {
            sources.mute = false;
        }
        else
            sources.mute = true;
    }
}
