/*
 * Loops a clip whose volume and pitch rise with the player's speed over maxSpeed, muting it
 * outside the Play menu state or when sound is off.
 */
using UnityEngine;

public class MaxSpeedTrain : MonoBehaviour
{
    public AudioClip clip;
    private AudioSource source;

    void Start()
    {
        source = gameObject.AddComponent<AudioSource>();
        source.loop = true;
        source.clip = clip;
        source.Play();
    }

    void Update()
    {        
        if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Play)
        {
            if (!UserSettings.SoundEnabled)
            {
                source.mute = true;
            }
            else
            {
                source.mute = false;
                var koef = Train.player.trainController.speed / Train.player.trainController.maxSpeed;
                // At a ratio of 1 and volume 1, the volume is 1.5 and the pitch is 1.33; at a
                // ratio of 0.5 the pitch is 1.165.
                source.volume = 1.5f * koef * UserSettings.SoundVolume;                
                source.pitch = 1 + koef * 0.33f;
            }
        }
        else source.mute = true;
    }
}
