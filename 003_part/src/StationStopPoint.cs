using UnityEngine;

/// <summary>
/// Marks the route point where a train stops at a station, which closes a timetable checkpoint.
/// </summary>
public class StationStopPoint : MonoBehaviour
{
}
