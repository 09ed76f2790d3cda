/*
 * A signal with three lamps. The lamp for stateSem blinks by toggling every timeB seconds while
 * the other two are off. SetRecommend maps a speed limit to a colour, and GetZoneLimit maps the
 * colour of the signal ahead to a limit for the zone behind it.
 */
using System.Collections.Generic;
using UnityEngine;

public class SemItem : MonoBehaviour
{
    [Header("Частота мигания светофора:")]
    public float timeB;
    public GameObject Green;
    public GameObject Orange;
    public GameObject Red;
    [Header("Состояние семафора:")]
    public State stateSem;
    [Header("Ограничение на участке после данного семафора(в КМ):")]
    public float WarningSpeed;
    [HideInInspector]
    public Transform Target;
    public float koefSpeed = 3.6f;
    [Header("Соседние семафоры (заполняет SemaphoreRoute):")]
    public SemItem nextNode;
    public SemItem previosNode;
    [Header("Точки маршрута в зоне после семафора:")]
    public List<itemRoute> pointsZone = new List<itemRoute>();
    /// <summary>
    /// Trains now in the zone after this signal.
    /// </summary>
    [HideInInspector]
    public List<Train> trains = new List<Train>();

    public enum State
    {
        Green,
        Orange,
        Red
    }

    private void OnEnable()
    {
        SetRecommend(WarningSpeed);
        Target = gameObject.transform;
        CancelInvoke("check");
        // SetRecommend has already restarted the blinking; this restarts it once more with the
        // same period.
        InvokeRepeating("check", 0f, timeB);
    }

    private void Restart()
    {
        CancelInvoke("check");
        InvokeRepeating("check", 0f, timeB);
    }

    private void OnDisable()
    {
        CancelInvoke("check");
    }

    private void check()
    {
        switch (stateSem)
        {
            case State.Green:
                Orange.SetActive(false);
                Red.SetActive(false);
                // The lamp toggles on each call, so one on-off cycle takes 2 × timeB.
                Green.SetActive(!Green.activeSelf);
                break;
            case State.Orange:
                Orange.SetActive(!Orange.activeSelf);
                Red.SetActive(false);
                Green.SetActive(false);
                break;
            case State.Red:
                Orange.SetActive(false);
                Red.SetActive(!Red.activeSelf);
                Green.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// The limit in km/h in the zone after this signal while the signal ahead shows state: the
    /// zone's WarningSpeed on green, at most 40 on orange and 0 on red.
    /// </summary>
    public float GetZoneLimit(State state)
    {
        switch (state)
        {
            case State.Green:
                return WarningSpeed;
            case State.Orange:
                // For example, WarningSpeed 60 on orange gives 40, and WarningSpeed 30 on orange
                // gives 30.
                return Mathf.Min(WarningSpeed, 40f);
            default:
                return 0f;
        }
    }

    public void SetRecommend(float LimitSpeed)
    {
        // Thresholds: up to 20 is red, above 20 up to 60 is orange, above 60 is green. For
        // example, 45 gives orange, 60 gives orange and 80 gives green. A limit of 0 or less is
        // red.
        if (LimitSpeed > 0f)
        {
            stateSem = State.Red;
            if (LimitSpeed > 20f)
                stateSem = State.Orange;
            if (LimitSpeed > 60f)
                stateSem = State.Green;
        }
        else
        {
            LimitSpeed = 0f;
            stateSem = State.Red;
        }
        // Restarting makes the new colour show at once instead of waiting out the old blink timer.
        Restart();
    }
}
