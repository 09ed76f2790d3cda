using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the timetable of the player's train in interval mode. SetCheckpoints shows the plan and
/// opens the start window; once the timetable starts, a one-second timer shows the time left to the
/// departure and to the next arrival. Opening the doors at a station reports the actual arrival of
/// the current checkpoint, and closing them reports how long the train stood there, against the
/// planned stop of the next checkpoint. A station passed without a stop skips its checkpoint and
/// shows that stop as missed.
/// </summary>
public class CheckpointTrain : MonoBehaviour
{
    [HideInInspector]
    public DateTime DepartureTime;
    [HideInInspector]
    public DateTime ArrivalTime;
    [HideInInspector]
    public int DepartureDelay;

    List<CheckPoint> checkPoints = new List<CheckPoint>();
    int index;
    DateTime arrived;
    bool onWay;
    TrainState.State last;
    Train train;

    void Awake()
    {
        train = GetComponent<Train>();
        train.trainState.onStateChange += OnStateChange;
        CheckpointInterface.StartTimerShelude += StartTimer;
    }

    void OnDestroy()
    {
        train.trainState.onStateChange -= OnStateChange;
        CheckpointInterface.StartTimerShelude -= StartTimer;
    }

    /// <summary>
    /// allTimeSeconds is the whole run, which ArrivalTime already holds.
    /// </summary>
    public void SetCheckpoints(List<CheckPoint> checkPoints, int allTimeSeconds, int departureDelay)
    {
        StopAllCoroutines();
        this.checkPoints = checkPoints;
        index = 0;
        onWay = train.trainState.GetCurentState() == TrainState.State.inTunnel;
        CheckpointInterface.CheckPointsHandler(checkPoints);
        CheckpointInterface.DepartureHandler(DepartureTime);
        CheckpointInterface.ArrivalHandler(ArrivalTime);
        CheckpointInterface.EndNameStationHandler(checkPoints[checkPoints.Count - 1].Destination);
        CheckpointInterface.WindowStartSheludeHandler(true);
    }

    void StartTimer()
    {
        StopAllCoroutines();
        StartCoroutine(Timer());
    }

    IEnumerator Timer()
    {
        while (index < checkPoints.Count)
        {
            DateTime now = Now();
            if (now < DepartureTime)
            {
                CheckpointInterface.DelayTimeHandler(Format(DepartureTime - now));
            }
            CheckpointInterface.TimerHandler(Format(checkPoints[index].TimeArrive - now));
            yield return new WaitForSeconds(1);
        }
    }

    void OnStateChange(TrainState.State state)
    {
        TrainState.State before = last;
        last = state;
        if (index >= checkPoints.Count)
        {
            return;
        }
        // Doors opened before the train has left the start station are no arrival.
        if (state == TrainState.State.inTunnel)
        {
            if (before == TrainState.State.onStationEnter && onWay && ++index < checkPoints.Count)
            {
                CheckpointInterface.StationCheckPointHandler(Format(TimeSpan.Zero), index, 0, false);
            }
            onWay = true;
        }
        else if (state == TrainState.State.onStationStay && onWay)
        {
            onWay = false;
            arrived = Now();
            int late = (int)(arrived - checkPoints[index].TimeArrive).TotalSeconds;
            CheckpointInterface.ZoneCheckpointHandler(arrived.ToString("HH:mm:ss"), index, late);
            CheckpointInterface.AnimateTimerHandler();
            index++;
        }
        // The first checkpoint has no stop before it, so its departure is not reported.
        else if (state == TrainState.State.onStationExit && index > 0)
        {
            int stay = (int)(Now() - arrived).TotalSeconds;
            CheckpointInterface.StationCheckPointHandler(Format(TimeSpan.FromSeconds(stay)), index, stay - checkPoints[index].StationStopSeconds, true);
        }
    }

    static DateTime Now()
    {
        return GameTimer.Instance == null ? GameTimer.GetCurrentTimeGame() : GameTimer.Instance.DateGame;
    }

    /// <summary>
    /// Whole seconds as h:mm:ss, negative when the time is past: -5 seconds give -00:00:05.
    /// </summary>
    static string Format(TimeSpan time)
    {
        return TimeSpan.FromSeconds((int)time.TotalSeconds).ToString();
    }
}
