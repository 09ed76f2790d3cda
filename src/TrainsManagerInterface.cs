using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The garage buttons of the train on show: play, buy with its store price, locked, or repair.
/// The train's locker (inAppLocker or TrainLocker) sets NameTrain and reports its state here.
/// </summary>
public class TrainsManagerInterface : MonoBehaviour
{
    public static TrainsManagerInterface Instance;
    public string NameTrain;
    [Header("Износ (км/ч), с которого поезд нельзя брать в рейс до ремонта:")]
    public float MaxDamageTrain = 60f;

    public GameObject PlayButton;
    public GameObject BuyButton;
    public Text PriceText;
    public GameObject LockedObject;
    public GameObject RepairButton;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// bought: the train can be played. Otherwise available: the store can sell it at price;
    /// not available: it is shown locked.
    /// </summary>
    public void InAppTrainEvent(bool bought, bool available, string price)
    {
        PlayButton.SetActive(bought);
        BuyButton.SetActive(!bought && available);
        PriceText.text = price;
        LockedObject.SetActive(!bought && !available);
        RepairButton.SetActive(false);
    }

    /// <summary>
    /// broken: only repair is offered. worn: play and repair. repairing: neither, RepairManager
    /// shows the time left.
    /// </summary>
    public void RepairTrainEvent(bool broken, bool worn, bool repairing)
    {
        PlayButton.SetActive(worn);
        BuyButton.SetActive(false);
        LockedObject.SetActive(false);
        RepairButton.SetActive(broken || worn);
    }
}
