/*
 * Tracks riders in one train car. On "CloseDoors" it waits one second, then box-scans the car's
 * trigger volume and moves every passenger found there from its station into the train's list,
 * parents it to the car, disables it and raises "PassangersScan". While the engine speed is zero,
 * trigger enter and exit keep the global in-train count, the mood and the UI counter in step. The
 * counted list pairs each decrement on exit with an earlier increment on entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class PassangerInsideScan : MonoBehaviour
{
    /// <summary>
    /// Found in Awake on this object or a parent; ScanInvoke reads it and fails if none exists.
    /// </summary>
    private Train train;
    private List<PassangerController> counted = new List<PassangerController>();

    private void OnEnable()
    {
        // Listeners are added in OnEnable and removed in OnDisable, so a disabled car ignores door
        // events.
        EventAgregator.AddListener("CloseDoors", ScanForItems);
        EventAgregator.AddListener("OpenDoors", ChengePassangersCount);
    }

    private void OnDisable()
    {
        EventAgregator.RemoveListener("CloseDoors", ScanForItems);
        EventAgregator.RemoveListener("OpenDoors", ChengePassangersCount);
    }

    void Awake()
    {
        train = GetComponentInParent<Train>();
    }

    void ChengePassangersCount()
    {
    }

    void ScanForItems()
    {
        // Invoke takes the method by name, so renaming ScanInvoke breaks the scan without a
        // compile error.
        Invoke("ScanInvoke", 1);
    }
    private void ScanInvoke()
    {
        // Cleared first so the list holds only what this scan finds.
        train.passangersInTrain.Clear();

        BoxCollider col = GetComponent<BoxCollider>();
        Vector3 boxPosition = col.transform.TransformPoint(col.center);
        // Example: size (2,2,10) with lossyScale (1,1,2) gives half extents (1,1,10).
        Vector3 halfExtents = Vector3.Scale(col.size, col.transform.lossyScale) * 0.5f;

        ExtDebug.DrawBox(boxPosition, halfExtents, col.transform.rotation, Color.white); //Функция для отладки  (Включается в перспективе только в режиме игры)
        // Centre and half extents follow the car's rotation and scale, so the box matches the
        // trigger.
        Collider[] coliders = Physics.OverlapBox(boxPosition, halfExtents, col.transform.rotation);

        foreach (var item in coliders)
        {
            // Hits on a passenger's child colliders resolve to its controller.
            PassangerController passanger = item.GetComponentInParent<PassangerController>();
            if (passanger)
            {
                passanger.state = PassangerController.PState.inside;
                passanger.station.passangers.Remove(passanger);
                // Parenting the hit object to the car makes it move with the train.
                item.transform.SetParent(transform);
                train.passangersInTrain.Add(passanger);
                passanger.Disable();
            }
        }
        // Raised after the list is rebuilt, so listeners see the final set.
        EventAgregator.Invoke("PassangersScan");
    }

    private void OnTriggerExit(Collider col)
    {
        PassangerController passanger = col.GetComponentInParent<PassangerController>();
        // Counts only while the train stands still, so riders carried through a moving car do not
        // change the count, and only riders counted on entry, once each.
        if (passanger && TrainEngine.Instance.speed == 0 && counted.Remove(passanger))
        {
            GameController.Instance.passangersInTrain--;

            // The count lives on GameController, so mood turns off only when it reaches zero.
            if (MoodManager.Instance != null && GameController.Instance.passangersInTrain == 0)
            {
                MoodManager.Instance.SetMood(false);
            }
            UIPassangersCount.Instance.SignalPassengers();
        }
    }

    private void OnTriggerEnter(Collider col)
    {
        PassangerController passanger = col.GetComponentInParent<PassangerController>();
        // Only goSit riders count, and the state becomes inside below, so the same rider entering
        // again is not counted twice.
        if (passanger != null && TrainEngine.Instance.speed == 0 && passanger.state == PassangerController.PState.goSit)
        {
            // Checked before the increment: going from 0 to 1 turns the mood on.
            if (GameController.Instance.passangersInTrain == 0 && MoodManager.Instance != null)
            {
                MoodManager.Instance.SetMood(true);
                CDebug.Log("Start Mood");
            }
            // Transferred only grows, while the in-train count drops again on exit.
            GameController.Instance.passangersTransfered++;
            GameController.Instance.passangersInTrain++;
            counted.Add(passanger);
            UIPassangersCount.Instance.SignalPassengers();

            EventAgregator.Invoke("PassengerTick");

            passanger.state = PassangerController.PState.inside;
        }
    }
}
