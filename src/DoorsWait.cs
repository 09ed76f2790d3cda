using UnityEngine;

/// <summary>
/// Hurries the player at stations: standing at a station with open doors for longer than
/// tooSlowTime seconds earns a ticket, and the count starts again. Reaching the depot stops the
/// check for the rest of the run.
/// </summary>
public class DoorsWait : MonoBehaviour
{
    public static DoorsWait Instance;

    public float tooSlowTime = 60f;

    float waited;
    bool checkTooSlow = true;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        if (checkTooSlow && Train.player && Train.player.currentStation && Train.player.doorsController.isOpenDoors())
        {
            waited += Time.deltaTime;
            if (waited > tooSlowTime)
            {
                waited = 0;
                GameController.Instance.tickets++;
                UITickets.Instance.AlarmTicket();
            }
        }
        else
        {
            waited = 0;
        }
    }

    public void StopCheckTooSlow()
    {
        checkTooSlow = false;
    }
}
