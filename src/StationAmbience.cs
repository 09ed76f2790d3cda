/*
 * Keeps the AudioSource on this object at the sound volume setting every frame. An object without
 * an AudioSource removes this component when it is enabled.
 */
using UnityEngine;

public class StationAmbience : MonoBehaviour
{
    private AudioSource source;

    void OnEnable()
    {
        if (GetComponent<AudioSource>())
        {
            source = GetComponent<AudioSource>();
        }
        else
        {
            Destroy(this);
            return;
        }
        source.volume = UserSettings.SoundVolume;
    }

    void Update()
    {        
        source.volume = UserSettings.SoundVolume;
    }
}
