/*
 * Passenger mission in which each "PassengerTick" event raises a count saved under "PassMission".
 * Reaching PassForWin pays Gold, shows the reward window and removes the listener. Start copies
 * the goal from Koef into PassForWin and the "KoefPass" key, and the copy is made again three
 * seconds later.
 */
using UnityEngine;

public class PassangersTask : BaseTask {

    [Header("Текущий счет:")]
    public int PassangerCount;
    [Header("Условие для прохождения миссии:")]
    public int PassForWin;

    void Start()
    {
        if (HasMission(id))
        {
            Koef = GetMissionParams(id);
            PlayerPrefsHelper.SetInt("KoefPass", GetMissionParams(id));
            PassForWin = PlayerPrefsHelper.GetInt("KoefPass",0);
            StartLoc();
            PassangerCount = PlayerPrefsHelper.GetInt("PassMission", 0);
        }
        
        // This is scheduled even without an assigned mission, so a Koef set after Start still
        // reaches PassForWin when it fires.
        Invoke("KoefActive", 3);
    }

    void KoefActive() {
        PlayerPrefsHelper.SetInt("KoefPass", Koef);
        PassForWin = Koef;
    }

    public override void SubscribeMission()
    {
        if (Done) return;
        base.SubscribeMission();
        EventAgregator.AddListener("PassengerTick", CheckTrip);
    }

    void CheckTrip()
    {
        PassangerCount++;
        Debug.Log(PassangerCount);
        PlayerPrefsHelper.SetInt("PassMission", PassangerCount);
        // With PassForWin 10, the 10th tick completes.
        if (PassangerCount >= PassForWin)
        {
            CDebug.Log("Задание выполнено.");
            Done = true;
            Stats.Gold += Gold;
            MissionsInteface.Instance.SetInformation(Description, Gold);
            EventAgregator.RemoveListener("PassengerTick", CheckTrip);
            SoundPlayer.Instance.Play("DailyMission", 1f);
            AnalyticsGame.TaskPassengersDone();
        }
    }

    public override void ResetMission(int id) {
        base.ResetMission(id);
        PlayerPrefs.DeleteKey("PassMission");
    }

    /// <summary>
    /// Removing the listener here means a disabled object no longer counts ticks.
    /// </summary>
    void OnDisable() {
        EventAgregator.RemoveListener("PassengerTick", CheckTrip);
    }
}
