/*
 * Line mission that is checked once, when subscribed. It completes if the current spawner index
 * matches Koef and keeps no event listener.
 */
using UnityEngine;

public class SelectLineTask : BaseTask {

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
        CheckNumLine();
    }

    void CheckNumLine()
    {
        // currentSpawner is compared after adding one, so Koef 3 matches index 2.
        if (TrainSpawnManager.currentSpawner + 1 == Koef)
        {
            CDebug.Log("Задание выполнено.");
            Done = true;
            Stats.Gold += Gold;
            MissionsInteface.Instance.SetInformation(Description, Gold);
            SoundPlayer.Instance.Play("DailyMission", 1f);
            AnalyticsGame.TaskLine();
        }
    }

    public override void ResetMission(int id)

    {
        base.ResetMission(id);
    }
}
