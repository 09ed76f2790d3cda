using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Trigger along a station's platform that keeps the train cars standing in it.
/// </summary>
public class TrainScanCollider : MonoBehaviour
{
    List<Train> trains = new List<Train>();

    void OnTriggerEnter(Collider col)
    {
        Train train = col.GetComponentInParent<Train>();
        if (train && !trains.Contains(train))
        {
            trains.Add(train);
        }
    }

    void OnTriggerExit(Collider col)
    {
        trains.Remove(col.GetComponentInParent<Train>());
    }

    /// <summary>
    /// The cars now in the trigger, as a copy that stays the same while the caller works on it.
    /// </summary>
    public IEnumerable<Train> ScanTrain()
    {
        return trains.ToArray();
    }
}
