using UnityEngine;

/// <summary>
/// The route point where the zone of semItem begins for trains running in the direction forward.
/// A train passing it leaves its old zone and enters this one, taking its limit; the signals
/// around both zones then show red while their zone holds a train, orange while the zone ahead
/// does, and their own limit otherwise.
/// </summary>
public class SemaphorPoint : MonoBehaviour
{
    public bool forward;
    public SemItem semItem;

    public void Pass(MainTrain train)
    {
        if (forward != train.routeFollower.forward)
        {
            return;
        }

        LeaveZone(train);
        semItem.trains.Add(train);
        train.trainSpeedLimits.currZone = semItem;
        train.trainSpeedLimits.SetNewLimit(semItem.WarningSpeed, semItem.koefSpeed);
        ShowAspect(semItem);
        ShowAspect(semItem.previosNode);

        // The player's next signal is the one at the end of the new zone; it is switched on showing
        // its aspect.
        if (train.isPlayer && SemaphoreController.Instance && SemaphoreController.Instance.enabled)
        {
            SemaphoreController.Instance.CurrentLimit = semItem.WarningSpeed;
            SemaphoreController.Instance.curTarget = semItem.nextNode;
            SemaphoreController.Instance.index++;
            if (semItem.nextNode)
            {
                semItem.nextNode.gameObject.SetActive(true);
                ShowAspect(semItem.nextNode);
            }
        }
    }

    /// <summary>
    /// Takes the train out of its zone, also when it is put elsewhere on the line.
    /// </summary>
    public static void LeaveZone(MainTrain train)
    {
        SemItem left = train.trainSpeedLimits.currZone;
        if (left)
        {
            left.trains.Remove(train);
            train.trainSpeedLimits.currZone = null;
            ShowAspect(left);
            ShowAspect(left.previosNode);
        }
    }

    static void ShowAspect(SemItem sem)
    {
        if (!sem)
        {
            return;
        }
        if (sem.trains.Count > 0)
        {
            sem.SetRecommend(0);
        }
        else if (sem.nextNode && sem.nextNode.trains.Count > 0)
        {
            sem.SetRecommend(sem.GetZoneLimit(SemItem.State.Orange));
        }
        else
        {
            sem.SetRecommend(sem.WarningSpeed);
        }
    }
}
