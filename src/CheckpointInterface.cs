/*
 * Shows the timed-schedule panel during a run: departure and arrival times, one row per checkpoint
 * with planned and actual times, a countdown timer, and the start and schedule windows. Other code
 * drives it only through the public static Action fields. This component joins them in OnEnable
 * and leaves them in OnDisable, and only when the intervals mode from Stats is on. Row handlers
 * address rows by index, so the row list must be rebuilt through CheckPointsHandler before any
 * station, zone or change event arrives. CurLauncher holds the manager whose StartSheludeTrain the
 * StartNewShelude button runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CheckpointInterface : MonoBehaviour
{
    public GameObject StartSheludeWindow;
    public GameObject SheludeWindow;
    public GameObject SheludeBtn;
    public GameObject PrefabIntervals;
    public GameObject DelaySheludeWindow;
    public Text TextTimer;
    public Text DelaySheludeTimer;
    public Text DepartureText;
    public Text ArrivalText;
    public Text ArrivalStation;
    public Transform PointSpawnIntervals;
    public Color32 GoodColor;
    public Color32 NotEnoughColor;
    public Color32 BadColor;
    public List<ItemInterfaceInterval> CheckPoints = new List<ItemInterfaceInterval>();
    /// <summary>
    /// Read once in OnEnable; OnDisable checks the same value, so only handlers that were actually
    /// added get removed.
    /// </summary>
    bool ActivateMode;

    /// <summary>
    /// Each static Action starts with an empty delegate, so raising one with no subscribers does
    /// nothing instead of throwing.
    /// </summary>
    public static Action<string> TimerHandler = delegate { };
    public static Action<string> DelayTimeHandler = delegate { };
    public static Action<string, int, int, bool> StationCheckPointHandler = delegate { };
    public static Action<string, int, int> ZoneCheckpointHandler = delegate { };
    public static Action<string> EndNameStationHandler = delegate { };
    public static Action<DateTime> DepartureHandler = delegate { };
    public static Action<DateTime> ArrivalHandler = delegate { };
    public static Action<List<CheckPoint>> CheckPointsHandler = delegate { };
    public static Action<List<CheckPoint>> ChangeSheludeHandler = delegate { };
    public static Action<bool> WindowStartSheludeHandler = delegate { };
    public static Action<bool> WindowSheludeHandler = delegate { };
    public static Action StartTimerShelude = delegate { };
    public static Action AnimateTimerHandler = delegate { };
    public static CheckpointManager CurLauncher = null;

    private void OnEnable()
    {
        ActivateMode = Stats.GetIntervals();
        // The schedule button is shown only when the mode is on; when it is off, no handler is
        // attached and the panel stays idle.
        SheludeBtn.SetActive(ActivateMode);
        if (ActivateMode)
        {
            TimerHandler += OnTimerHandler;
            DelayTimeHandler += OnDelayTimeHandler;
            StationCheckPointHandler += OnStationCheckPointHandler;
            ZoneCheckpointHandler += OnZoneCheckpointHandler;
            CheckPointsHandler += OnCheckPointsHandler;
            DepartureHandler += OnDepartureHandler;
            ArrivalHandler += OnArrivalHandler;
            EndNameStationHandler += OnEndStationNameHandler;
            WindowSheludeHandler += OnWindowSheludeHandler;
            WindowStartSheludeHandler += OnWindowStartSheludeHandler;
            AnimateTimerHandler += OnAnimateTimerHandler;
            ChangeSheludeHandler += OnChangeSheludeHandler;
        }
    }
    private void OnDisable()
    {
        // Static Actions outlive this component, so each subscription must be removed here or the
        // delegates keep calling into a disabled or destroyed object.
        if (ActivateMode)
        {
            TimerHandler -= OnTimerHandler;
            DelayTimeHandler -= OnDelayTimeHandler;
            StationCheckPointHandler -= OnStationCheckPointHandler;
            ZoneCheckpointHandler -= OnZoneCheckpointHandler;
            CheckPointsHandler -= OnCheckPointsHandler;
            DepartureHandler -= OnDepartureHandler;
            ArrivalHandler -= OnArrivalHandler;
            EndNameStationHandler -= OnEndStationNameHandler;
            WindowSheludeHandler -= OnWindowSheludeHandler;
            WindowStartSheludeHandler -= OnWindowStartSheludeHandler;
            AnimateTimerHandler -= OnAnimateTimerHandler;
            ChangeSheludeHandler -= OnChangeSheludeHandler;
        }
    }

    void OnTimerHandler(string inputText)
    {
        // The string is parsed only to pick the colour: a negative span such as "-00:00:12" turns
        // the text red, otherwise it is white.
        TimeSpan time = TimeSpan.Parse(inputText);
        if (time.TotalSeconds < 0)
        {
            TextTimer.color = Color.red;
        }
        else
        {
            TextTimer.color = Color.white;
        }
        TextTimer.text = inputText == null ? "" : inputText;
    }
    void OnDelayTimeHandler(string inputText)
    {
        DelaySheludeTimer.text = inputText;
    }
    /// <summary>
    /// curIndex must be a valid row index in CheckPoints; secondsRemain is the deviation passed to
    /// SetColorText, while a missed station stop always shows BadColor.
    /// </summary>
    void OnStationCheckPointHandler(string inputText, int curIndex, int secondsRemain, bool stationStayed)
    {
        CheckPoints[curIndex].ActualTimeStation.text = inputText;
        if (stationStayed)
        {
            SetColorText(secondsRemain, CheckPoints[curIndex].ActualTimeStation);
        }
        else
        {
            CheckPoints[curIndex].ActualTimeStation.color = BadColor;
        }
    }
    void OnZoneCheckpointHandler(string inputText, int curIndex, int secondsRemain)
    {
        CheckPoints[curIndex].ActualTimeZone.text = inputText;
        SetColorText(secondsRemain, CheckPoints[curIndex].ActualTimeZone);
    }
    /// <summary>
    /// Old rows are destroyed and the list cleared first, so the row at index i matches
    /// inputCheckPoints[i], which the index-based handlers rely on.
    /// </summary>
    void OnCheckPointsHandler(List<CheckPoint> inputCheckPoints)
    {
        foreach (var checkpoint in CheckPoints)
        { Destroy(checkpoint.gameObject); }
        CheckPoints.Clear();
        foreach (var checkpoint in inputCheckPoints)
        {
            ItemInterfaceInterval tempInterval = Instantiate(PrefabIntervals, PointSpawnIntervals).GetComponent<ItemInterfaceInterval>();
            CheckPoints.Add(tempInterval);
            tempInterval.NameZone.text = Localizator.GetString(checkpoint.Destination);
            // Two-digit fields give a fixed clock form, e.g. 9:05:03 shows as "09:05:03"; the date
            // part is dropped.
            tempInterval.GraphicTimeZone.text = checkpoint.TimeArrive.Hour.ToString("00") + ":" + checkpoint.TimeArrive.Minute.ToString("00") + ":" + checkpoint.TimeArrive.Second.ToString("00") ;
            // Stop length shown as a span, e.g. 90 seconds shows as "00:01:30".
            tempInterval.GraphicTimeStation.text = TimeSpan.FromSeconds(checkpoint.StationStopSeconds).ToString();
        }
    }
    void OnDepartureHandler(DateTime inputTime)
    {
        DepartureText.text = inputTime.Hour.ToString("00") + ":" + inputTime.Minute.ToString("00") + ":" + inputTime.Second.ToString("00");
    }
    void OnArrivalHandler(DateTime inputTime)
    {
        ArrivalText.text = inputTime.Hour.ToString("00") + ":" + inputTime.Minute.ToString("00") + ":" + inputTime.Second.ToString("00");
    }
    void OnEndStationNameHandler(string inputName)
    {
        ArrivalStation.text = Localizator.GetString(inputName);
    }

    /// <summary>
    /// Opening the start window pauses the game; closing it resumes play, raises StartTimerShelude,
    /// posts the timer notification and plays a sound, in that order.
    /// </summary>
    public void OnWindowStartSheludeHandler(bool activate)
    {
        if (activate)
        {
            StartSheludeWindow.SetActive(true);
            NGameMenu.Instance.OnPauseButton_Click();
        }
        else
        {
            StartSheludeWindow.SetActive(false);
            NGameMenu.Instance.OnPlayBackButton_Click();
            StartTimerShelude();
            NotificationManager.NotificationHandler("command_timer");
            SoundPlayer.Instance.Play("contract", 1f);
        }
    }
    /// <summary>
    /// Unlike the start window, closing this one only resumes play and starts nothing.
    /// </summary>
    public void OnWindowSheludeHandler(bool activate)
    {
        if (activate)
        {
            SheludeWindow.SetActive(true);
            NGameMenu.Instance.OnPauseButton_Click();
        }
        else
        {
            SheludeWindow.SetActive(false);
            NGameMenu.Instance.OnPlayBackButton_Click();
        }
    }
    /// <summary>
    /// The sign is dropped, so running early or late by the same amount gets the same colour. Up to
    /// 5 seconds gives GoodColor, over 5 gives NotEnoughColor and over 10 gives BadColor; e.g. -7
    /// becomes 7 and shows NotEnoughColor.
    /// </summary>
    void SetColorText(float inputSec, Text inputText)
    {
        Color32 textColor = inputText.color;
        inputSec = Mathf.Abs(inputSec);
        if (inputSec >= 0)
        {
            textColor = GoodColor;
        }
        if (inputSec > 5)
        {
            textColor = NotEnoughColor;
        }
        if (inputSec > 10)
        {
            textColor = BadColor;
        }
        inputText.color = textColor;
    }
    /// <summary>
    /// CurLauncher is set by CheckpointManager.SetCheckpointsTrain and is null until then.
    /// </summary>
    public void StartNewShelude()
    {
        CurLauncher.StartSheludeTrain();
    }
    void OnAnimateTimerHandler()
    {
        // Without a tweener the call does nothing; otherwise the tween restarts from its
        // beginning, so repeated calls replay it.
        if (TextTimer.GetComponent<UITweener>())
        {
            TextTimer.GetComponent<UITweener>().ResetToBeginning();
            TextTimer.GetComponent<UITweener>().PlayForward();
        }
    }
    /// <summary>
    /// Only the planned arrival times are rewritten and the rows stay in place; inputCheckPoints
    /// needs at least as many entries as there are rows.
    /// </summary>
    void OnChangeSheludeHandler(List<CheckPoint> inputCheckPoints)
    {
        for (int i = 0; i < CheckPoints.Count; i++)
        {
            CheckPoints[i].GraphicTimeZone.text = inputCheckPoints[i].TimeArrive.Hour.ToString("00") + ":" + inputCheckPoints[i].TimeArrive.Minute.ToString("00") + ":" + inputCheckPoints[i].TimeArrive.Second.ToString("00");
        }
    }
}
