/*
 * Raises the aggregator event named in nameEventSender each time this object is enabled.
 */
using UnityEngine;
public class EventSenderEnable : MonoBehaviour
{
    [Header("ID события которое мы будем посылать при активации обьекта:")]
    public string nameEventSender;
    void OnEnable()
    {
        EventAgregator.Invoke(nameEventSender);
    }

    void OnDisable()
    {
    }
}
