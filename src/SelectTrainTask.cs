/*
 * Train mission that is checked once, when subscribed. It completes if the current prefab index
 * matches Koef and keeps no event listener.
 */
using UnityEngine;

public class SelectTrainTask : BaseTask {

    void Start()
    {
        if (!HasMission(id))
            return;
        Koef = GetMissionParams(id);
        StartLoc();
    }

    public override void SubscribeMission()
    {
        if (Done) return;
        base.SubscribeMission();
        CheckNumTrain();
    }

    void CheckNumTrain()
    {
        // currentPrefab is compared after adding one, so Koef 3 matches index 2.
        if (TrainSpawnManager.currentPrefab + 1 == Koef)
        {
            CDebug.Log("Задание выполнено.");
            Done = true;
            Stats.Gold += Gold;
            MissionsInteface.Instance.SetInformation(Description, Gold);
            SoundPlayer.Instance.Play("DailyMission", 1f);
            AnalyticsGame.TaskTrain();
        }
    }

    public override void ResetMission(int id)
    {
        base.ResetMission(id);
    }
}
