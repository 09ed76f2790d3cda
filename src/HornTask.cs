/*
 * Horn mission that counts each "Horn" event and saves the count under "HornsMission", so progress
 * survives restarts. Reaching Koef marks the mission done, pays Gold, shows the reward window and
 * removes the listener.
 */
using UnityEngine;

public class HornTask : BaseTask {

    public int NumHorns = 5;

    void Start()
    {
        if (!HasMission(id))
            return;
        Koef = GetMissionParams(id);
        StartLoc();
        // This line is only reached for an assigned mission, and otherwise NumHorns keeps its
        // field value.
        NumHorns = PlayerPrefsHelper.GetInt("HornsMission", 0);
    }

    public override void SubscribeMission()
    {
        if (Done) return;
        base.SubscribeMission();
        EventAgregator.AddListener("Horn", CheckHorn);
    }

    void CheckHorn()
    {
        NumHorns++;
        PlayerPrefsHelper.SetInt("HornsMission", NumHorns);
        // With Koef 5, the fifth horn completes the mission, and the Done check keeps a repeated
        // event from paying twice.
        if (NumHorns >= Koef && !Done)
        {
            NumHorns = 0;
            Done = true;
            Stats.Gold += Gold;
            MissionsInteface.Instance.SetInformation(Description, Gold);
            EventAgregator.RemoveListener("Horn", CheckHorn);
            SoundPlayer.Instance.Play("DailyMission", 1f);
            CDebug.Log("Задание выполнено.");
            AnalyticsGame.TaskHorn();
        }
    }

    public override void DisubscribeMission()
    {
        EventAgregator.RemoveListener("Horn", CheckHorn);
    }

    public override void ResetMission(int id) {
        base.ResetMission(id);
        PlayerPrefs.DeleteKey("HornsMission");
    }
}
