using UnityEngine;

/// <summary>
/// The game's debug log.
/// </summary>
public static class CDebug
{
    public static void Log(string message)
    {
        Debug.Log(message);
    }

    public static void LogError(string message)
    {
        Debug.LogError(message);
    }
}
