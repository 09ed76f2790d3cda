using UnityEngine;

/// <summary>
/// Lock of a menu train that is not sold in the store: it is owned once Stats has it bought or it
/// is made free (RewardSaleCostili does both after the reward videos); then its repair and wear
/// decide the garage buttons, as inAppLocker does for a paid train.
/// </summary>
public class TrainLocker : MonoBehaviour
{
    public string NameTrain;
    public bool FreeTrain;

    void OnEnable()
    {
        EventAgregator.AddListener("UpdatePrices", CheckTrain);
        // Requires a ColorParams component on the same object, as inAppLocker does.
        NameTrain = GetComponent<ColorParams>().NameTrain;
        if (TrainsManagerInterface.Instance != null && NameTrain != string.Empty)
        {
            CheckTrain();
        }
    }

    void OnDisable()
    {
        EventAgregator.RemoveListener("UpdatePrices", CheckTrain);
    }

    void CheckTrain()
    {
        if (TrainsManagerInterface.Instance == null || RepairManager.Instance == null)
            return;
        TrainsManagerInterface.Instance.NameTrain = NameTrain;
        RepairManager.Instance.NameTrain = NameTrain;

        if (!FreeTrain && !Stats.IsTrainBuyed(NameTrain))
        {
            TrainsManagerInterface.Instance.InAppTrainEvent(false, false, "0");
        }
        else if (Stats.RepairProccess(NameTrain))
        {
            TrainsManagerInterface.Instance.RepairTrainEvent(false, false, true);
            RepairManager.Instance.OpenTimer();
        }
        else if (Stats.GetDamageTrain(NameTrain) >= TrainsManagerInterface.Instance.MaxDamageTrain)
        {
            TrainsManagerInterface.Instance.RepairTrainEvent(true, false, false);
        }
        else if (Stats.GetDamageTrain(NameTrain) > 0)
        {
            TrainsManagerInterface.Instance.RepairTrainEvent(false, true, false);
        }
        else
        {
            TrainsManagerInterface.Instance.InAppTrainEvent(true, true, "0");
        }
    }
}
