/*
 * Fades an AudioSource on the same object out as the player's train speeds up, muting it outside
 * the Play menu state or when sound is off. An object without an AudioSource loses this component.
 */
using UnityEngine;

public class LoopSoundGame : MonoBehaviour
{
    public bool isEngineTrain;
    private AudioSource itemAudio;

    void Start()
    {
       
        if (GetComponent<AudioSource>())
        {
            itemAudio = GetComponent<AudioSource>();
        }
        else
        {
            // The component is destroyed at the end of the frame; disabled now, Update does not
            // run with itemAudio null.
            enabled = false;
            Destroy(this);
        }
    }
    
    void Update()
    {
        if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Play)
        {
            if (!UserSettings.SoundEnabled)
            {
                itemAudio.mute = true;
            }
            else
            {
                itemAudio.mute = false;
                // Volume is the setting times 1 minus 1.5 times the speed ratio. It is full at a
                // standstill, 0.4 of the setting at a ratio of 0.4, and zero at a ratio of 2/3.
                var koef = 1 - Train.player.trainController.speed / (Train.player.trainController.maxSpeed) * 1.5f;
                itemAudio.volume = koef * UserSettings.SoundVolume;
            }
        }
        else
        {
            itemAudio.mute = true;
        }
    }
}
