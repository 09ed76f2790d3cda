/*
 * Mission that completes on a "MoreTrips" event when GameController's tickets count is zero. It
 * then pays Gold, shows the reward window and removes its listener.
 */
using UnityEngine;

public class NoneTicketsTask : BaseTask {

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
        EventAgregator.AddListener("MoreTrips", CheckTickets);
    }

    void CheckTickets()
    {
        // The check runs on each event, so completion needs tickets to be exactly zero at the
        // moment a trip event fires.
        if (GameController.Instance.tickets == 0)
        {
            CDebug.Log("Задание выполнено.");
            Done = true;
            Stats.Gold += Gold;
            MissionsInteface.Instance.SetInformation(Description, Gold);
            EventAgregator.RemoveListener("MoreTrips", CheckTickets);
            SoundPlayer.Instance.Play("DailyMission", 1f);
            AnalyticsGame.TaskNoTicket();
        }
    }

    public override void DisubscribeMission()
    {
        EventAgregator.RemoveListener("MoreTrips", CheckTickets);
    }

    public override void ResetMission(int id)
    {
        base.ResetMission(id);

    }
}
