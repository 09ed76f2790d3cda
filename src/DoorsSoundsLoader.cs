/*
 * When the scene starts, loads the door-open and door-close clips from Resources: the TatraT3
 * folder for that train, the Standart folder for any other train.
 */
using UnityEngine;

// Класс для присвоения нужных звуков
public class DoorsSoundsLoader : MonoBehaviour
{
    public AudioSource OpenDoors;
    public AudioSource CloseDoors;

    void Start()
    {
        SetFile();
    }

    /// <summary>
    /// Only assigns the clips; Resources.Load returns null for a path that does not exist, which
    /// leaves that source without a clip.
    /// </summary>
    void SetFile(){
        string findSofx = "";

        if (TrainSpawnManager.Instance.LoadTrainName == "TatraT3") { 
        findSofx = "Sounds/TrainSounds/Doors/TatraT3/doors_open";
        OpenDoors.clip = Resources.Load<AudioClip>(findSofx);

        findSofx = "Sounds/TrainSounds/Doors/TatraT3/doors_close";
        CloseDoors.clip = Resources.Load<AudioClip>(findSofx);
        }else
        {
        findSofx = "Sounds/TrainSounds/Doors/Standart/doors_open";
        OpenDoors.clip = Resources.Load<AudioClip>(findSofx);

        findSofx = "Sounds/TrainSounds/Doors/Standart/doors_close";
        CloseDoors.clip = Resources.Load<AudioClip>(findSofx);
    }
    }
}
