using UnityEngine;

/// <summary>
/// Removes itself when there is no AudioSource, and otherwise follows the volume setting every
/// frame.
/// </summary>
public class StationAmbience : MonoBehaviour
{
    private AudioSource item;

    void OnEnable()
    {
        if (GetComponent<AudioSource>())
        {
            item = GetComponent<AudioSource>();
        }
        else
        {
            Destroy(this);
            return;
        }
        item.volume = UserSettings.SoundVolume;
    }

    void Update()
    {        
        item.volume = UserSettings.SoundVolume;
    }
}
