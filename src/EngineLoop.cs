/*
 * Plays the loaded train's engine loop and, each frame, lowers its volume as the player's train
 * speeds up. It stays muted outside play or while sound is disabled.
 */
using UnityEngine;

public class EngineLoop : MonoBehaviour
{
    AudioSource source;
    /// <summary>
    /// Uses the existing AudioSource or adds one, then loads the clip and starts it.
    /// </summary>
    void Start()
    {
        if (GetComponent<AudioSource>())
        {
            source = GetComponent<AudioSource>();
        }
        else
        {
            gameObject.AddComponent<AudioSource>();
            source = GetComponent<AudioSource>();
        }
        SetFile();
    }

    void SetFile()
    {
        string findSofx = "";
        if (TrainSpawnManager.Instance.LoadTrainName == "TatraT3") { 
            findSofx = "Sounds/TrainSounds/TatraT3/Engine/EngineLoop";
            source.clip = Resources.Load<AudioClip>(findSofx);
        }
        else
        {
        findSofx = "Sounds/TrainSounds/StandartLoops/Engine/EngineLoop";
        source.clip = Resources.Load<AudioClip>(findSofx);
    }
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
                // Volume falls linearly with the speed ratio and reaches zero at two thirds of
                // maxSpeed. For example, at half speed 1 - 0.5 * 1.5 = 0.25; above two thirds the
                // value drops below zero.
                float volume = 1 - Train.player.trainController.speed / Train.player.trainController.maxSpeed * 1.5f;
                source.volume = volume * UserSettings.SoundVolume * 0.9f;
            }
        }
        else
        {
            source.mute = true;
        }
    }
}
