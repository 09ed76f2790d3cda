/*
 * Plays a timed sequence of scene events when a configurable event arrives, but only while a
 * second configurable status event last reported true.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class FireCrashCut : MonoBehaviour {

    [Header("На какой ивент срабатывает этот скрипт:")]
    public string idEventSubscribe;
    [Header("Какой ивент маршрута делает unlock/lock:")]
    public string idStatus;
    [Header("Какой ивент вызвать после данного:")]
    public string idEventAfterCut;

    public UnityEvent EventCrash;
    public UnityEvent EventsAfter;
    public UnityEvent Event2;
    public UnityEvent Event3;

    [Header("Время каждой сцены:")]
    public float[] TimeCut = new float[3];

    public bool active;

    private void OnEnable()
    {
        EventAgregator.AddListener(idEventSubscribe, TryStartCut);        
        EventAgregator.AddListener(idStatus, ChangeStatus);
    }

    private void OnDisable()
    {
        EventAgregator.RemoveListener(idEventSubscribe, TryStartCut);
        EventAgregator.RemoveListener(idStatus, ChangeStatus);
    }

    public void TryStartCut()
    {        
        if(active == true)
        {
            EventCrash.Invoke();

            // Each delay counts from this call, not from the previous step. TimeCut {1, 3, 5}
            // fires Event2 at 1 s, Event3 at 3 s and EventsAfter at 5 s. TimeCut needs at least
            // three entries.
            Invoke("Event2On", TimeCut[0]);
            Invoke("Event3On", TimeCut[1]);
            Invoke("EventAfter", TimeCut[2]);
        }
    }

    public void ChangeStatus(System.Object param)
    {
        // The status payload must be a boxed bool, or the cast throws.
        active = (bool)param;
    }

    public void EventAfter()
    {
        EventsAfter.Invoke();
    }

    public void Event2On()
    {
        Event2.Invoke();
    }

    public void Event3On()
    {
        Event3.Invoke();
    }

}
