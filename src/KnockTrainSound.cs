/*
 * Plays a looping wheel-knock clip chosen by the spawned train prefab, with volume and pitch that
 * follow speed over maxSpeed each frame. It is muted outside the Play menu state and when sound is
 * off.
 */
using UnityEngine;

public class KnockTrainSound : MonoBehaviour
{
    private AudioSource source;
    private int soundTrain;
    public AudioClip[] clip = new AudioClip[4]; 

    void Start()
    {
        soundTrain = TrainSpawnManager.currentPrefab;
        source = gameObject.AddComponent<AudioSource>();
        // Indices 1 to 3 get their own clip; every other value, including 0, 4, 5 and anything out
        // of range, uses clip[0].
        switch (soundTrain)
        {
            case 0: source.clip = clip[0]; break;
            case 1: source.clip = clip[1]; break;
            case 2: source.clip = clip[2]; break;
            case 3: source.clip = clip[3]; break;
            case 4: source.clip = clip[0]; break;
            case 5: source.clip = clip[0]; break;
            default: source.clip = clip[0]; break;
        }        
        source.playOnAwake = false;
        source.loop = true;
        source.volume = UserSettings.SoundVolume;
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
                // Volume grows with the speed ratio and is held between 0.35 × the setting and 0.85
                // while moving. Example: ratio 0.5 at volume 1 gives 0.7.
                float koef = Train.player.trainController.speed / Train.player.trainController.maxSpeed;
                source.volume = 1.4f * koef * UserSettings.SoundVolume;
                if (source.volume > 0.85f)
                    source.volume = 0.85f;
                // The 0.35 floor applies only above speed 1, so at a standstill the volume can
                // drop to 0.
                if (source.volume < 0.35 * UserSettings.SoundVolume && Train.player.trainController.speed > 1)
                        source.volume = 0.35f * UserSettings.SoundVolume;

                // Pitch is 1 plus 0.7 times the ratio, capped at 1.6, which is reached at a ratio
                // of about 0.857. For example, a ratio of 0.5 gives 1.35.
                source.pitch = 1 + koef * 0.7f;
                if (source.pitch > 1.6f)
                    source.pitch = 1.6f;
                source.mute = false;
            }
        }
        else source.mute = true;
    }
}
