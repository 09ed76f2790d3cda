using UnityEngine;

/// <summary>
/// Marks the route point where the timetable of a line ends (CheckpointManager).
/// </summary>
public class StopIntervalPoint : MonoBehaviour
{
}
