/*
 * Counts trips for a daily mission: once GameMissions subscribes it, each "MoreTrips" event adds
 * one to TripCount, and reaching Koef pays Gold, marks it Done and drops the listener.
 */
using UnityEngine;

public class MoreTripsTask : BaseTask {

    /// <summary>
    /// Not persisted, so trip progress starts again each time this object starts.
    /// </summary>
    public int TripCount;
    void Start()
    {
        if (!HasMission(id))
            return;
        Koef = GetMissionParams(id);
        StartLoc();
    }

    public override void SubscribeMission()
    {
        // A finished mission is not subscribed again, so its gold is not paid twice.
        if (Done) return;
        base.SubscribeMission();
        EventAgregator.AddListener("MoreTrips", CheckTrip);
    }

    void CheckTrip()
    {
        TripCount++;
        // Example: Koef 3 completes on the third "MoreTrips" event.
        if (TripCount >= Koef)
        {
            CDebug.Log("Задание выполнено.");
            Done = true;
            Stats.Gold += Gold;
            MissionsInteface.Instance.SetInformation(Description, Gold);
            EventAgregator.RemoveListener("MoreTrips", CheckTrip);
            SoundPlayer.Instance.Play("DailyMission", 1f);
            AnalyticsGame.TaskTrip();
        }
    }

    public override void DisubscribeMission()
    {
        // Removes the listener whether or not this mission was drawn.
        EventAgregator.RemoveListener("MoreTrips", CheckTrip);
    }

    public override void ResetMission(int id)
    {
        base.ResetMission(id);

    }
}
