/*
 * Passenger-mode pop-ups driven by EventAgregator events. Entering a station shows its localized
 * name, and two more events open and close a train-exit warning. The listeners exist only while
 * the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class PassangerPopUp : MonoBehaviour
{
    public string[] NameStations;

    public string NameLine;

    public Text StationUI;

    public Text LineUI;

    public GameObject PopUpStation;

    public GameObject PopUpWarningTrain;

    void OnEnable()
    {
        EventAgregator.AddListener("PopUpEnterStation", SetCurrentStation);
        EventAgregator.AddListener("PopUpExitTrain", SetWarning);
        EventAgregator.AddListener("PopUpExitTrainClose", CloseWarning);
    }

    void Start()
    {
        // The line name is localized once, on Start.
        LineUI.text = "" + Localizator.GetString(NameLine);
    }


    void OnDisable()
    {
        EventAgregator.RemoveListener("PopUpEnterStation", SetCurrentStation);
        EventAgregator.RemoveListener("PopUpExitTrain", SetWarning);
        EventAgregator.RemoveListener("PopUpExitTrainClose", CloseWarning);
    }

    private void SetCurrentStation(object param)
    {

        // The event parameter must be an int index into NameStations; for example, 2 shows the
        // third name.
        var numStation = (int)param;
        StationUI.text = Localizator.GetString(NameStations[numStation]);
        PopUpStation.SetActive(true);
    }

    private void SetWarning()
    {
        PopUpWarningTrain.SetActive(true);
    }

    private void CloseWarning()
    {
        PopUpWarningTrain.SetActive(false);
    }
}
