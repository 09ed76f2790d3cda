/*
 * Activate either spawns passengers at the station, only when the entrance's direction matches the
 * train's travel direction, or runs the station's own function.
 */
using UnityEngine;

public class itemStation : MonoBehaviour
{
    public StationEnter se;
    public bool spawnPassangers;

    public void Activate()
    {
        if (spawnPassangers)
        {
            SpawnPassangers();
        }
        else
        {
            se.StationFunction();
        }
    }

    void SpawnPassangers()
    {
        if (se.enter == GameController.Instance.forwardDirection)
        {
            se.station.SpawnPassangers(); 
        }
    }
}
