/*
 * Handles the train's entry into the depot. When the travel direction matches forward, Activate
 * sets the onDepoEnter state and waits for "TrainStoped", which then shows the depot exit button
 * and hides the handle. A "Crash" event undoes the wait and hides the exit button, and disabling
 * drops both listeners.
 */
using UnityEngine;

public class ItemDepo : MonoBehaviour
{
    public bool forward;

    void OnEnable()
    {
        EventAgregator.AddListener ("Crash", Deactivate);
    }
    void OnDisable()
    {
        EventAgregator.RemoveListener ("Crash", Deactivate);
        EventAgregator.RemoveListener ("TrainStoped", CheckStopTrain);
    }

    public void Activate()
    {
        if (GameController.Instance.forwardDirection == forward){
            EventAgregator.AddListener("TrainStoped", CheckStopTrain);
            DoorsWait.Instance.StopCheckTooSlow();
            Train.player.trainState.SetState(TrainState.State.onDepoEnter);
        }
    }

    public void Deactivate(object speed = null)
    {
        StopAllCoroutines();
        UICoinCounter.Instance.DeactivateExitButtonInDepo();
        EventAgregator.RemoveListener("TrainStoped", CheckStopTrain);
    }

    void CheckStopTrain()
    {
        UICoinCounter.Instance.ActivateExitButtonInDepo();
        GameController.Instance.Handle.SetActive(false);
    }
}
