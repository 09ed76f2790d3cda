/*
 * Plays a looping train clip chosen by the spawned prefab index, with volume and pitch that rise
 * with speed over maxSpeed each frame. It is muted outside the Play menu state or when sound is
 * off.
 */
using UnityEngine;

public class TrainSound : MonoBehaviour
{
    private AudioSource source;
    private int soundTrain;
    public AudioClip[] clip = new AudioClip[4];

    void Start()
    {
        soundTrain = TrainSpawnManager.currentPrefab;
        source = gameObject.AddComponent<AudioSource>();
        // Indices 1 to 3 get their own clip; every other value uses clip[0].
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
                float koef = Train.player.trainController.speed / Train.player.trainController.maxSpeed;
                // Volume is 3 times the ratio times the setting; for example, a ratio of 0.2 at
                // volume 1 gives 0.6.
                source.volume = 3 * koef * UserSettings.SoundVolume;
                // Pitch is 1 plus 0.33 times the ratio, capped at 1.1, which is reached at a ratio
                // of about 0.303; a ratio of 0.2 gives 1.066.
                source.pitch = 1 + koef * 0.33f;
                if (source.pitch > 1.1f)
                    source.pitch = 1.1f;
                source.mute = false;
            }
        }
        else source.mute = true;
    }
    
}
