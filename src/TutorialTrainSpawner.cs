/*
 * Registers as the spawn singleton, forces train prefab 0 and reports that choice to analytics.
 */
using UnityEngine;

public class TutorialTrainSpawner : TrainSpawnManager {

    void Awake()
    {
        TrainSpawnManager.Instance = this;
        Debug.Log("LoadTrain=" + Stats.GetGameTrain());
        currentPrefab = 0;
        AnalyticsGame.SelectTrain(currentPrefab);
    }

}
