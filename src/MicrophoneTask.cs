/*
 * Uses the same counter pattern as the horn mission, driven by the "MicMission" event, and saves
 * its count under the key of the same name. At Koef voices it completes, pays Gold and shows the
 * reward window.
 */
using UnityEngine;

public class MicrophoneTask : BaseTask {

    public int NumVoices;

    void Start()
    {
        if (!HasMission(id))
            return;
        Koef = GetMissionParams(id);
        StartLoc();
        NumVoices = PlayerPrefsHelper.GetInt("MicMission", 0);
    }

    public override void SubscribeMission()
    {
        if (Done) return;
        base.SubscribeMission();
        EventAgregator.AddListener("MicMission", CheckMic);
      
    }

    void CheckMic()
    {
        NumVoices++;
        PlayerPrefsHelper.SetInt("MicMission", NumVoices);
        if (NumVoices >= Koef && !Done)
        {
            // The count is zeroed only in memory, so the saved key keeps the last count until
            // ResetMission deletes it.
            NumVoices = 0;
            Done = true;
            Stats.Gold += Gold;
            MissionsInteface.Instance.SetInformation(Description, Gold);
            EventAgregator.RemoveListener("MicMission", CheckMic);
            SoundPlayer.Instance.Play("DailyMission", 1f);
            CDebug.Log("Задание выполнено.");
            AnalyticsGame.TaskSayStation();
        }
    }

    public override void DisubscribeMission()
    {
        EventAgregator.RemoveListener("MicMission", CheckMic);
    }

    public override void ResetMission(int id)
    {
        base.ResetMission(id);
        PlayerPrefs.DeleteKey("MicMission");
    }
}
