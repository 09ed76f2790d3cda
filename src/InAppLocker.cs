/*
 * Decides what the train menu offers for a purchasable train each time it is shown and on every
 * "UpdatePrices" event. CheckTrain publishes NameTrain to TrainsManagerInterface and
 * RepairManager. It then tells the interface whether the train is bought, for sale at the store
 * price, or unavailable. Owned and free trains go on to a repair and damage check that picks the
 * RepairTrainEvent or InAppTrainEvent flags, and EventMusic trains also switch special music on
 * and off.
 */
using UnityEngine;
using UnityEngine.UI;
public class inAppLocker : MonoBehaviour
{
    public string idInApp;
    public string NameTrain;
    public bool EventMusic = false;
    public bool isFree = false;

    void OnEnable()
    {
        EventAgregator.AddListener("UpdatePrices", CheckTrain);
        // NameTrain is overwritten from the ColorParams on the same object, so that component must
        // exist.
        NameTrain = GetComponent<ColorParams>().NameTrain;

        if (ShopSubway.Instance != null)
        {
            ShopSubway.Instance.CurInAppTrainId = idInApp;
        }
        
        if (TrainsManagerInterface.Instance != null && NameTrain!=string.Empty)
        {
            CheckTrain();
        }
    }

    void OnDisable()
    {
        EventAgregator.RemoveListener("UpdatePrices", CheckTrain);
        if (EventMusic)
            EventAgregator.Invoke("SpecialMusicOff");
    }
    void CheckTrain()
    {
        if (TrainsManagerInterface.Instance != null && RepairManager.Instance != null)
        {
            TrainsManagerInterface.Instance.NameTrain = NameTrain;
            RepairManager.Instance.NameTrain = NameTrain;

            if (!isFree)
            {
                if (PELLATORStoreManager.Instance != null)
                {
                    if (PELLATORStoreManager.Instance.inited && AMUtils.AMNetwork.IsConnected())
                    {
                        // Owning either this item or "AllTrainsPack" unlocks the train.
                        if (PELLATORStoreManager.Instance.FindItemByID(idInApp).bought || PELLATORStoreManager.Instance.FindItemByID("AllTrainsPack").bought)
                        {
                            CheckAllParams();
                        }
                        else
                        {
                            TrainsManagerInterface.Instance.InAppTrainEvent(false, true, PELLATORStoreManager.Instance.FindItemByID(idInApp).price);
                        }
                    }
                    else
                    {
                        // Before the store is inited, or while offline, the store is not queried
                        // and "0" is passed as the price.
                        TrainsManagerInterface.Instance.InAppTrainEvent(false, false, "0");
                    }
                }
                else
                {
                    TrainsManagerInterface.Instance.InAppTrainEvent(false, false, "0");
                }
            }
            else
            {
                CheckAllParams();
                EventAgregator.Invoke("InappBuyReward", idInApp);
            }
            if (EventMusic)
                EventAgregator.Invoke("SpecialMusicOn");
        }
    }
    public void CheckAllParams()
    {
        if (!Stats.RepairProccess(this.NameTrain))
        {
            CheckDamageTrain();
        }
        else
        {
            TrainsManagerInterface.Instance.RepairTrainEvent(false, false, true);
            RepairManager.Instance.OpenTimer();
        }
    }

    void CheckDamageTrain()
    {
        // Example: with MaxDamageTrain 10, damage of 10 or more gives (true, false, false) and
        // damage 4 gives (false, true, false). Damage of 0 or less skips repair and reports (true,
        // true, "0").
        if (Stats.GetDamageTrain(this.NameTrain) > 0)
        {
            if (Stats.GetDamageTrain(this.NameTrain) >= TrainsManagerInterface.Instance.MaxDamageTrain)
            {
                TrainsManagerInterface.Instance.RepairTrainEvent(true, false, false);
            }
            else
            {
                TrainsManagerInterface.Instance.RepairTrainEvent(false, true, false);
            }
        }
        else
        {
            TrainsManagerInterface.Instance.InAppTrainEvent(true, true, "0");
        }
    }

}
