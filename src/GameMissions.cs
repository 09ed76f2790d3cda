using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Daily missions. On the first start of a day every task is reset and NumMissions of them are
/// drawn with their numbers; the menu lists the drawn ones (TaskScrollSpawner), and during a trip
/// they listen for their events between ActivateMissions and DiactivateMissions.
/// </summary>
public class GameMissions : MonoBehaviour
{
    private const string MISSIONSDAY = "MissionsDay";

    public static GameMissions Instance;
    [Header("Все задания (по умолчанию - дочерние):")]
    public List<BaseTask> Tasks = new List<BaseTask>();
    public int NumMissions = 3;

    void Awake()
    {
        Instance = this;
        if (Tasks.Count == 0)
        {
            Tasks.AddRange(GetComponentsInChildren<BaseTask>(true));
        }
    }

    /// <summary>
    /// Runs after every task's Awake, so a reset task gets its untranslated description back.
    /// </summary>
    void Start()
    {
        string today = DateTime.Now.ToString("yyyy-MM-dd");
        if (PlayerPrefsHelper.GetString(MISSIONSDAY, string.Empty) != today)
        {
            DrawMissions();
            PlayerPrefsHelper.SetString(MISSIONSDAY, today);
        }

        int index = 0;
        foreach (BaseTask task in Tasks)
        {
            if (!task.HasMission(task.id))
                continue;
            task.Koef = task.GetMissionParams(task.id);
            task.StartLoc();
            if (TaskScrollSpawner.Instance != null)
            {
                TaskScrollSpawner.Instance.SpawnItem(task, index);
            }
            index++;
        }
    }

    void DrawMissions()
    {
        List<BaseTask> free = new List<BaseTask>();
        foreach (BaseTask task in Tasks)
        {
            task.ResetMission(task.id);
            free.Add(task);
        }
        for (int i = 0; i < NumMissions && free.Count > 0; i++)
        {
            BaseTask task = free[UnityEngine.Random.Range(0, free.Count)];
            free.Remove(task);
            task.SetMission(task.id);
            task.SetMissionParams();
        }
    }

    public void ActivateMissions()
    {
        foreach (BaseTask task in Tasks)
        {
            if (task.HasMission(task.id))
            {
                task.SubscribeMission();
            }
        }
    }

    /// <summary>
    /// The tasks' listeners are static: a scene left without DiactivateMissions must not keep them.
    /// </summary>
    void OnDestroy()
    {
        DiactivateMissions();
    }

    public void DiactivateMissions()
    {
        foreach (BaseTask task in Tasks)
        {
            task.DisubscribeMission();
        }
    }
}
