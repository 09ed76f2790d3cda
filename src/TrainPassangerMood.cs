using UnityEngine;

/// <summary>
/// Marks the object of a train that carries its passengers' mood; the train keeps it as mood.
/// </summary>
public class TrainPassangerMood : MonoBehaviour
{
}
