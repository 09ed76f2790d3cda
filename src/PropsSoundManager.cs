/*
 * Scene-wide single audio player reached through Instance. Awake uses the assigned source, or else
 * one on this object, or else adds one. PlaySound plays the new clip once.
 */
using UnityEngine;

public class PropsSoundManager : MonoBehaviour
{

    public AudioSource SoundItem;

    public static PropsSoundManager Instance; 

    void Awake()
    {

        Instance = this;


        if (SoundItem == null)
        {
            if (gameObject.GetComponent<AudioSource>())
            {
                SoundItem = gameObject.GetComponent<AudioSource>();
            }
            else
            {
                SoundItem = gameObject.AddComponent<AudioSource>();
            }
        }

    }

    public void PlaySound(AudioClip Clip, float pitch, float volume)
    {
        // Interrupts whatever clip is playing.
        SoundItem.Stop();

        SoundItem.loop = false;
        SoundItem.pitch = pitch;
        SoundItem.volume = volume;
        SoundItem.clip = Clip;

        SoundItem.Play();
    }


}
