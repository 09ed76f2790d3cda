using UnityEngine;

/// <summary>
/// A door of a car; the car lists its doors on each side (Train.leftDoors, rightDoors).
/// </summary>
public class Doors : MonoBehaviour
{
}
