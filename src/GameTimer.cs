using System;
using UnityEngine;

/// <summary>
/// The game clock for schedules: it starts at the device's time when the scene starts and runs
/// with game time, so it stands still while the game is paused.
/// </summary>
public class GameTimer : MonoBehaviour
{
    public static GameTimer Instance;

    DateTime startDate;
    float startTime;

    public DateTime DateGame
    {
        get { return startDate.AddSeconds(Time.time - startTime); }
    }

    void Awake()
    {
        Instance = this;
        startDate = GetCurrentTimeGame();
        startTime = Time.time;
    }

    /// <summary>The clock's time when no game clock runs: the device's time.</summary>
    public static DateTime GetCurrentTimeGame()
    {
        return DateTime.Now;
    }
}
