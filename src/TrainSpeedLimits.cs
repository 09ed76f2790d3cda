/*
 * Keeps the speed limit for one train and, for the player, issues speeding tickets. Update takes
 * the limit from the current semaphore zone for the state of its next signal. The player train
 * updates it only while SemaphoreController's distance is between 10 and 25, or when lifting a
 * zero limit. CheckOverSpeed checks once a second, except on autopilot.
 */
using UnityEngine;
using System.Collections;

public class TrainSpeedLimits : MonoBehaviour
{
    MainTrain train;
    public bool isOverSpeed;
    public bool debug;
    public SemItem currZone;
	
	void Start ()
    {
        train = GetComponent<MainTrain>();
        if (train.isPlayer)
            StartCoroutine(CheckOverSpeed());
    }

    [SerializeField]
    private float currentSpeedLimit = 16;

    public float GetCurrentLimit()
    {
        return currentSpeedLimit;
    }

    public void SetNewLimit(float newLimit, float speedKoef)
    {
        // A 60 km/h zone with speedKoef 3.6 gives about 16.7.
        currentSpeedLimit = newLimit /speedKoef;
    }

    private void Update()
    {
        if (currZone != null)
        {
            if (currZone.nextNode != null)
            {
                if (train.isPlayer)
                {
                    // A zero limit is raised to the Orange-state limit only when this train is
                    // alone in the zone (a Count of at most 1).
                    if (currentSpeedLimit == 0 && currZone.trains.Count <= 1)
                    {
                        SetNewLimit(currZone.GetZoneLimit(SemItem.State.Orange), 3.6f);
                    }
                    if (SemaphoreController.Instance.curDist < 25 && SemaphoreController.Instance.curDist > 10)
                    {
                        SetNewLimit(currZone.GetZoneLimit(currZone.nextNode.stateSem), 3.6f);
                    }
                }
                else 
                {
                    SetNewLimit(currZone.GetZoneLimit(currZone.nextNode.stateSem), 3.6f);
                }
            }
        }
    }

    /// <summary>
    /// Moves the limit toward the target at 10 units per second, one step per frame, and ends
    /// exactly on it.
    /// </summary>
    IEnumerator ChangeLimit(float limit)
    {
        while (currentSpeedLimit != limit)
        {
            currentSpeedLimit = Mathf.MoveTowards(currentSpeedLimit, limit, Time.deltaTime * 10f);
            yield return null;
        }
    }

    /// <summary>
    /// Counts once a second. The first ticket comes after overSpeedFirstTimeDelay + 1 seconds of
    /// speeding, each further one after overSpeedDelay + 1 more, until the speed drops under the limit.
    /// </summary>
    IEnumerator CheckOverSpeed()
    {
        int time = 0;
        bool fistOverSpeed = true; 
        while (true){
            if (train.controlManager.GetControlsType() != ControlManager.ControlsType.Autopilot) {
                if (train.trainController.speed > currentSpeedLimit)
                {
                    isOverSpeed = true;
                    if (!fistOverSpeed)
                    {
                        if (time > TrainSpeedControlManager.Instance.overSpeedDelay)
                        {
                            TicketOverSpeed();
                            time = 0;

                        }
                        else {
                            time++;
                        }
                    }
                    else {
                        if (time > TrainSpeedControlManager.Instance.overSpeedFirstTimeDelay)
                        {
                            TicketOverSpeed();
                            time = 0;
                            fistOverSpeed = false;

                        }
                        else
                        {
                            time++;
                        }
                    }


                }
                else
                {
                    // Any second at or under the limit resets the count, so the next ticket again
                    // waits for the first-time delay.
                    time = 0;
                    fistOverSpeed = true;
                    isOverSpeed = false;
                }
            }
            
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Each ticket bumps the fail and ticket counters, alerts the UI and analytics, and shows
    /// warning 0 when a WarningWindow exists.
    /// </summary>
    private void TicketOverSpeed() {
        FailContainer.Instance.OverSpeed ++;
        GameController.Instance.tickets++;
        UITickets.Instance.AlarmTicket();
        AnalyticsGame.TicketSpeed();
        if (WarningWindow.Instance != null) {
            WarningWindow.Instance.SetWarning(0);
        }
    } 

}
