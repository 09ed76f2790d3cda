using System;
using UnityEngine;

/// <summary>
/// The current UTC time for the bonus timers, available only online. No time server is reachable
/// here, so while the device is connected the system clock stands for it.
/// </summary>
public class GetTime : MonoBehaviour
{
    /// <summary>
    /// default(DateTime) when offline.
    /// </summary>
    public DateTime GetUTCOnline()
    {
        if (!AMUtils.AMNetwork.IsConnected())
            return default(DateTime);
        // Whole seconds, so the value written with ToString reads back the same.
        DateTime now = DateTime.UtcNow;
        return new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, DateTimeKind.Utc);
    }
}
