/*
 * Builds a timed schedule for a train spawner's route in the editor and hands it to the player's
 * train at run time. The context-menu command walks the spawner's first route and splits it at
 * stop points into CheckPoint zones. Each zone's distance and average semaphore warning speed give
 * a driving time, and per-zone extra seconds, station stop seconds and station names are then
 * added. At run time SetCheckpointsTrain registers the manager with CheckpointInterface.
 * StartSheludeTrain turns the totals into departure, arrival and per-checkpoint clock times from
 * the game clock, then passes them to the train's CheckpointTrain component.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CheckpointManager : MonoBehaviour
{
    [Header("Спаунер по которому расчитывается расписание:")]
    public TrainSpawner SpawnerTrain;
    [Header("Итоговое время смены:")]
    public string FinalShelude = "Не расчитано";
    [Header("Общее время работы на данном участке:")]
    public int AllTimeSeconds;
    [Header("Расстояние участка в Uni-метрах:")]
    public float AllDistance;
    [Header("Интервалы остановок на станциях (сек):")]
    public List<int> StationsStopTime = new List<int>();
    [Header("Дополнительные секунды если возникла погрешность на чекпоинте:")]
    public List<int> AdditionalTime = new List<int>();
    [Header("Чекпоинты. Создаются и определяются автоматически.")]
    public List<CheckPoint> CheckPoints = new List<CheckPoint>();
    [Header("Через сколько времени разрешено отправление:")]
    public int DepartureDelay = 10;
    [Header("Направление движения маршрута:")]
    public bool ForwardDirection = false;
    CheckPoint tempCheckpoint = new CheckPoint();
    /// <summary>
    /// Zone accumulators hold the summed warning speed, the summed distance and the semaphore count
    /// since the last checkpoint; they are cleared each time a checkpoint is closed.
    /// </summary>
    float averageSpeedZone = 0;
    float distanceZone = 0;
    int numSemaphorsZone = 0;
    DateTime departureTime;
    DateTime arrivalTime;
    public List<string> allNamesStations = new List<string>();
    public bool sheludeOnStartGame;

    /// <summary>
    /// Run from the component's context menu; the results are serialized fields, so it must be
    /// rerun whenever the route, stop times or direction change.
    /// </summary>
    [ContextMenu("Рассчитать расписание для данного спаунера")]
    public void CreateCheckpointsOnEditor()
    {
        ResetData();
        if (SpawnerTrain == null) { Debug.LogError("Не занесен Spawner!"); return; }
        // The last point has no segment after it; CheckRouteItem measures only up to it.
        for (int i = 0; i < SpawnerTrain.firstRoute.points.Count; i++)
        {
            if (SpawnerTrain.firstRoute.points[i].gameObject.GetComponent<itemStation>())
            {
                StationEnter enter = SpawnerTrain.firstRoute.points[i].gameObject.GetComponent<itemStation>().se;
                // Only station entries whose enter flag equals ForwardDirection supply names, so
                // the direction decides which side's stations are listed.
                if (enter.enter == ForwardDirection)
                {
                    allNamesStations.Add(enter.station.NameStation);
                }
            }
            // A StopIntervalPoint closes the last zone and ends the scan, a StationStopPoint
            // closes a zone and the scan continues, and any other point only feeds the current
            // zone.
            if (SpawnerTrain.firstRoute.points[i].gameObject.GetComponent<StopIntervalPoint>())
            {
                CheckRouteItem(i, true);
                break;
            }
            else if (SpawnerTrain.firstRoute.points[i].gameObject.GetComponent<StationStopPoint>())
            {
                CheckRouteItem(i, true);
            }
            else
            {
                CheckRouteItem(i, false);
            }
        }   
        CalculateAllTime();
        SetNamesStations();
    }
    /// <summary>
    /// Name i goes to checkpoint i, so the route must yield at least as many matching station
    /// entries as there are checkpoints.
    /// </summary>
    void SetNamesStations()
    {
        if (allNamesStations.Count < 1)
        {
            Debug.LogError("Названия станций не получены. Проверь Direction.");
            return;
        }
            
        for (int i = 0; i < CheckPoints.Count; i++)
        {
            CheckPoints[i].Destination = allNamesStations[i];
        }
    }
    void CheckRouteItem(int i, bool setCheckpoint)
    {
        if (setCheckpoint == false)
        {
            if (SpawnerTrain.firstRoute.points[i].GetComponent<SemaphorPoint>())
            {
                // Only semaphores contribute speed; plain points add distance alone.
                averageSpeedZone += SpawnerTrain.firstRoute.points[i].GetComponent<SemaphorPoint>().semItem.WarningSpeed;
                numSemaphorsZone += 1;
            }
        }
        else
        {
            SetCheckpointOnEditor();
        }
        // The segment to the next point counts toward the zone it starts in; after a stop point
        // that is the following zone.
        if (i + 1 < SpawnerTrain.firstRoute.points.Count)
            distanceZone += Vector3.Distance(SpawnerTrain.firstRoute.points[i].transform.position, SpawnerTrain.firstRoute.points[i + 1].transform.position);
    }
    void CalculateAllTime()
    {
        // AdditionalTime and StationsStopTime are read by checkpoint index, so each needs at least
        // one entry per checkpoint. The += additions start from the fresh checkpoints that
        // ResetData left.
        for (int i = 0; i < CheckPoints.Count; i++)
        {
            CheckPoints[i].TimeRemain += AdditionalTime[i];
            AllTimeSeconds += CheckPoints[i].TimeRemain;
            CheckPoints[i].StationStopSeconds += StationsStopTime[i];
            AllTimeSeconds += CheckPoints[i].StationStopSeconds;
            AllDistance += CheckPoints[i].Distance;
        }
        FinalShelude = (TimeSpan.FromSeconds(AllTimeSeconds)).ToString();
    }
    /// <summary>
    /// With no semaphores in the zone the speed falls back to 80, which the setter then converts.
    /// </summary>
    void SetCheckpointOnEditor()
    {
        tempCheckpoint = new CheckPoint();
        if (numSemaphorsZone != 0)
        {
            tempCheckpoint.AverageSpeed = averageSpeedZone / numSemaphorsZone;
        }
        else
        {
            tempCheckpoint.AverageSpeed = 80;
        }
        tempCheckpoint.Distance = distanceZone;
        // Seconds are truncated; e.g. 500 units at 80 (stored as about 22.2) gives 22.5, kept as
        // 22.
        tempCheckpoint.TimeRemain = (int)(tempCheckpoint.Distance / tempCheckpoint.AverageSpeed);
        CheckPoints.Add(tempCheckpoint);
        averageSpeedZone = 0;
        distanceZone = 0;
        numSemaphorsZone = 0;
    }
    public void CheckTime()
    {
        // Splits the total, e.g. 3725 seconds gives 1 hour, 2 minutes and 5 seconds.
        int hours = AllTimeSeconds / 3600;
        int minutes = (AllTimeSeconds % 3600) / 60;
        int seconds = AllTimeSeconds - (hours * 3600) - (minutes * 60);
        // Falls back to GameTimer.GetCurrentTimeGame when no GameTimer instance exists.
        if (GameTimer.Instance == null)
        {
            departureTime = GameTimer.GetCurrentTimeGame();
        }
        else
        {
            departureTime = GameTimer.Instance.DateGame;
        }
        arrivalTime = departureTime;
        // Departure is the current time plus DepartureDelay; arrival is departure plus the whole
        // schedule.
        departureTime = departureTime.AddSeconds(DepartureDelay);
        arrivalTime = departureTime;
        arrivalTime = arrivalTime.AddHours(hours);
        arrivalTime = arrivalTime.AddMinutes(minutes);
        arrivalTime = arrivalTime.AddSeconds(seconds);
        FinalShelude = hours.ToString("00") + ":" + minutes.ToString("00") + ":" + seconds.ToString("00");
        DateTime cTime = new DateTime();
        cTime = departureTime;
        for (int i = 0; i < CheckPoints.Count; i++)
        {
            // The first checkpoint has no stop before it, and each later one waits out its own
            // stop first. With 60 s driving and 30 s stop per zone, the times are departure +60,
            // +150 and +240.
            if (i > 0)
            {
                cTime = cTime.AddSeconds(CheckPoints[i].StationStopSeconds);
            }
            cTime = cTime.AddSeconds(CheckPoints[i].TimeRemain);
            CheckPoints[i].TimeArrive = cTime;
        }
    }
    void ResetData()
    {
        CheckPoints.Clear();
        allNamesStations.Clear();
        AllTimeSeconds = 0;
        AllDistance = 0;
        averageSpeedZone = 0;
        distanceZone = 0;
        numSemaphorsZone = 0;
    }
    public void SetCheckpointsTrain()
    {
        if (Stats.GetIntervals())
        { 
            // The start-of-game schedule runs only once, because the flag is cleared before
            // starting.
            if (sheludeOnStartGame)
            {
                sheludeOnStartGame = false;
                StartSheludeTrain();
            }
            // Registered even when no schedule starts, so the interface's StartNewShelude can
            // launch it later.
            CheckpointInterface.CurLauncher = this;
        }
    }
    public void StartSheludeTrain() 
    {
        // CheckTime runs first, so the times copied below and the TimeArrive values come from the
        // current game clock.
        CheckTime();
        // Components are added only when missing, so a restart reuses the existing ones.
        if (Train.player.gameObject.GetComponent<CheckpointTrain>() == null)
        {
            Train.player.gameObject.AddComponent<CheckpointTrain>();
        }
        if (Train.player.gameObject.GetComponent<TrainSheludeChanger>() == null)
        {
            Train.player.gameObject.AddComponent<TrainSheludeChanger>();
        }
        CheckpointTrain cpTrain = Train.player.gameObject.GetComponent<CheckpointTrain>();
        cpTrain.DepartureTime = departureTime;
        cpTrain.ArrivalTime = arrivalTime;
        cpTrain.DepartureDelay = DepartureDelay;
        cpTrain.SetCheckpoints(CheckPoints, AllTimeSeconds, DepartureDelay);
    }
}
[Serializable]
public class CheckPoint
{
    public float Distance;
    public int TimeRemain;
    /// <summary>
    /// The setter takes km/h and stores m/s by dividing by 3.6, while the getter returns m/s, so
    /// writing back a value that was read divides it again.
    /// </summary>
    public float AverageSpeed
    {
        get
        {
            return averageSpeed;
        }
        set
        {
            averageSpeed = value / 3.6f;
        }
    }
    float averageSpeed;
    public int StationStopSeconds;
    public string Destination;
    public DateTime TimeArrive;
}
