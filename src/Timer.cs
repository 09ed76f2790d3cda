using System;
using UnityEngine;

/// <summary>
/// Counts the time played in this scene; paused game time is not counted.
/// </summary>
public class Timer : MonoBehaviour
{
    public static Timer Instance;

    float startTime;

    void Awake()
    {
        Instance = this;
        startTime = Time.time;
    }

    /// <summary>The time played as hh:mm:ss.</summary>
    public string ResultTimeGame()
    {
        return TimeSpan.FromSeconds((int)(Time.time - startTime)).ToString(@"hh\:mm\:ss");
    }
}
