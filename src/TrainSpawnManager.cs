using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Puts the chosen train on the line when the game scene starts: the prefab named as the train
/// saved in the menu, at the spawner of the chosen line. The player's lead car and its cars become
/// GameController's trains. Instance is the scene's manager.
/// </summary>
public class TrainSpawnManager : MonoBehaviour
{
    public static TrainSpawnManager Instance;
    public static int currentPrefab;
    public static int currentSpawner;

    /// <summary>
    /// The name of the train in play, under which its wear is saved.
    /// </summary>
    public static string NameTrain
    {
        get { return Instance.LoadTrainName; }
    }

    [Header("Префабы поездов (корень с головным вагоном и вагонами), по имени поезда:")]
    public GameObject[] trainPrefabs;
    [Header("Спаунеры линий:")]
    public TrainSpawner[] spawners;
    [Header("Спаунер поездки в депо:")]
    public TrainSpawner toDepoSpawner;

    bool spawned;

    public string LoadTrainName
    {
        get { return trainPrefabs[currentPrefab].name; }
    }

    void Awake()
    {
        Instance = this;
        // A saved name that no prefab has keeps the index chosen before.
        string gameTrain = Stats.GetGameTrain();
        for (int i = 0; i < trainPrefabs.Length; i++)
        {
            if (trainPrefabs[i].name == gameTrain)
            {
                currentPrefab = i;
            }
        }
        AnalyticsGame.SelectTrain(currentPrefab);
    }

    /// <summary>
    /// Spawns after Awake, so a subclass's Awake can choose the prefab, and before any Start, so
    /// the player's train is there for the scene's scripts. A spawner of -1 or out of range is the
    /// first one.
    /// </summary>
    void OnEnable()
    {
        if (spawned)
        {
            return;
        }
        spawned = true;
        TrainSpawner spawner = currentSpawner >= 0 && currentSpawner < spawners.Length ? spawners[currentSpawner] : spawners[0];
        spawner.SpawnTrain(trainPrefabs[currentPrefab]);
    }

    void Start()
    {
        List<Train> trains = new List<Train>();
        trains.Add(Train.player);
        trains.AddRange(Train.player.mainTrain.vagons);
        GameController.Instance.trains = trains.ToArray();
    }
}
