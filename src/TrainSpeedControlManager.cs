using UnityEngine;

/// <summary>
/// Speed control of the player's train: the recommended speed (the speed limit, and near a
/// station's stop point no more than the train can still stop from there), the over-speed ticket
/// delays that TrainSpeedLimits uses, and the ticket for leaving a station without opening the doors.
/// </summary>
public class TrainSpeedControlManager : MonoBehaviour
{
    public static TrainSpeedControlManager Instance;

    [Header("Секунд превышения до первого штрафа:")]
    public float overSpeedFirstTimeDelay = 3;
    [Header("Секунд превышения между штрафами:")]
    public float overSpeedDelay = 5;

    /// <summary>
    /// Set while the player's train is in a station where it has not opened its doors yet.
    /// </summary>
    [HideInInspector]
    public bool ticketForOut;

    bool recomendation;
    Vector3 stopPosition;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        EventAgregator.AddListener("OpenDoors", DoorsOpened);
    }

    void OnDisable()
    {
        EventAgregator.RemoveListener("OpenDoors", DoorsOpened);
    }

    /// <summary>
    /// In m/s. Near a stop point it is the speed whose stopping way, estimated as in the autopilot
    /// (1.98 * speed - 0.4), is the distance left: 19.4 units give 10.
    /// </summary>
    public float speedRecomendation
    {
        get
        {
            float limit = Train.player.trainSpeedLimits.GetCurrentLimit();
            if (!recomendation)
            {
                return limit;
            }
            float distance = Vector3.Distance(Train.player.transform.position, stopPosition);
            return Mathf.Min(limit, (distance + 0.4f) / 1.98f);
        }
    }

    public bool isOverSpeeding
    {
        get { return Train.player.trainController.speed > speedRecomendation; }
    }

    public void StartRecomendation(Vector3 stopPosition)
    {
        this.stopPosition = stopPosition;
        recomendation = true;
    }

    public void StopRecomendation()
    {
        recomendation = false;
    }

    public void TicketForOutStation()
    {
        if (ticketForOut)
        {
            GameController.Instance.tickets++;
            UITickets.Instance.AlarmTicket();
        }
    }

    void DoorsOpened()
    {
        ticketForOut = false;
    }
}
