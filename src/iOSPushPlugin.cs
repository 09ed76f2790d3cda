/*
 * Unity component that holds inspector settings for test dates, notification texts, custom events
 * and a start interval, along with a list of log strings.
 */
using System.Collections.Generic;
using UnityEngine;

public class iOSPushPlugin : MonoBehaviour
{
    [Header("Settings")]
    public bool TestMode;
    public bool WriteLogs;
    public int TestYear;
    public int TestMonth;
    public int TestDay;
    public string[] Texts;                  //Notification texts

    [Header("Custom")]
    public CustomEvent[] Customs;
    /// <summary>
    /// Static, so every instance of the component shares this one flag.
    /// </summary>
    private static bool loaded = false;

    [Header("Periodicals")]
    public int StartDaysInterval = 1;
    public List<string> Logs = new List<string>(); //Log

    static string currentDate = "";
}
