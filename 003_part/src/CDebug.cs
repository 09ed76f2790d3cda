using UnityEngine;

/// <summary>
/// Debug log that can be switched off as a whole.
/// </summary>
public static class CDebug
{
    public static bool enabled = true;

    public static void Log(string message)
    {
        if (enabled)
            Debug.Log(message);
    }

    public static void LogError(string message)
    {
        if (enabled)
            Debug.LogError(message);
    }
}
