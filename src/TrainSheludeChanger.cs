using UnityEngine;

/// <summary>
/// Marks the player's train as running a timetable; CheckpointManager adds it with CheckpointTrain.
/// </summary>
public class TrainSheludeChanger : MonoBehaviour
{
}
