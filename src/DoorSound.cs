/*
 * Plays the door-open or door-close clip on this object's AudioSource, which is looked up on
 * enable. Each call replaces the clip, and nothing plays while sound is off or the source is
 * missing.
 */
using UnityEngine;

public class DoorSound : MonoBehaviour
{
    AudioSource Item;
    public AudioClip OpenDoors;
    public AudioClip CloseDoors;
    void OnEnable()
    {
        Item = GetComponent<AudioSource>();
    }
    public void OpenSound()
    {
        // Звук Открытия Двери
        if (Item && UserSettings.SoundEnabled)
        {
            Item.clip = OpenDoors;
            Item.Play();

        }
    }
    public void CloseSound()
    {
        // Звук Закрытия Двери
        if (Item && UserSettings.SoundEnabled)
        {
            Item.clip = CloseDoors;
            Item.Play();

        }
    }


}
