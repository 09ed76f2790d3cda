/*
 * Runs a two-stage cut scene step when the event idEvent arrives. Events fire DelayStart seconds
 * after it, and AfterEvents fire DurationCut seconds after that.
 */
using UnityEngine;
using UnityEngine.Events;

public class ItemCutScene : MonoBehaviour {
    public float DelayStart;
    public float DurationCut;

    public UnityEvent Events;
    public UnityEvent AfterEvents;

    public bool ActivationEvent;
    public string idEvent;

    private void OnEnable()
    {
        EventAgregator.AddListener(idEvent, Action);
    }

    private void OnDisable()
    {
        EventAgregator.RemoveListener(idEvent, Action);
    }

    public void Action()
    {
        // Invoke finds methods by name, so renaming Event or End breaks the chain.
        Invoke("Event", DelayStart);
    }

    public void Event()
    {
        Events.Invoke();
        Invoke("End", DurationCut);
    }
    public void End()
    {
        AfterEvents.Invoke();
    }
}
