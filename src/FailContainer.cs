using UnityEngine;

/// <summary>
/// Counts the player's faults in this game: OverSpeed is the number of speeding tickets.
/// </summary>
public class FailContainer : MonoBehaviour
{
    public static FailContainer Instance;

    public int OverSpeed;

    void Awake()
    {
        Instance = this;
    }
}
