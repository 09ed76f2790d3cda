using System;
using System.Collections;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Repairs the train on show: the wear is taken off when the repair starts, and the train stays in
/// the depot until RepairMinutes have passed (the end time is saved under "RepairTrain_", where
/// Stats.RepairProccess reads it). The timer window counts the time left.
/// </summary>
public class RepairManager : MonoBehaviour
{
    public static RepairManager Instance;
    public string NameTrain;
    public int RepairMinutes = 30;
    public GameObject TimerWindow;
    public Text TimerText;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Repair button of the garage.
    /// </summary>
    public void StartRepair()
    {
        Stats.SetDamageTrain(NameTrain, -(int)Stats.GetDamageTrain(NameTrain));
        Stats.SetDamaged(NameTrain, false);
        PlayerPrefsHelper.SetString("RepairTrain_" + NameTrain, DateTime.UtcNow.AddMinutes(RepairMinutes).ToString("o", CultureInfo.InvariantCulture));
        EventAgregator.Invoke("UpdatePrices");
    }

    public void OpenTimer()
    {
        TimerWindow.SetActive(true);
        StopCoroutine("CountRepair");
        StartCoroutine("CountRepair");
    }

    /// <summary>
    /// Stops when the repair is over or another train is put on show; when the repair ends on the
    /// train still on show, "UpdatePrices" lets its locker show it ready.
    /// </summary>
    IEnumerator CountRepair()
    {
        string train = NameTrain;
        while (train == NameTrain && Stats.RepairProccess(train))
        {
            DateTime end = DateTime.Parse(PlayerPrefsHelper.GetString("RepairTrain_" + train, string.Empty), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            TimeSpan left = end - DateTime.UtcNow;
            TimerText.text = string.Format("{0:00}:{1:00}", (int)left.TotalMinutes, left.Seconds);
            yield return new WaitForSecondsRealtime(1f);
        }
        TimerWindow.SetActive(false);
        if (train == NameTrain)
        {
            EventAgregator.Invoke("UpdatePrices");
        }
    }
}
