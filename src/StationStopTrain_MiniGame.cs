using UnityEngine;

/// <summary>
/// The station stop of the player's train: stopPoint is the stop point of the station it is coming
/// into, and a good stop ends between GreenZone1 and GreenZone2 units before it.
/// </summary>
public class StationStopTrain_MiniGame : MonoBehaviour
{
    public static StationStopTrain_MiniGame Instance;

    [HideInInspector]
    public Transform stopPoint;
    public float GreenZone1 = 1f;
    public float GreenZone2 = 3f;

    void Awake()
    {
        Instance = this;
    }
}
