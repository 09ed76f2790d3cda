using UnityEngine;

/// <summary>
/// The lamps of a train model, kept on their own object so a display model can switch them off.
/// </summary>
public class TrainLights : MonoBehaviour
{
}
