using UnityEngine;

/// <summary>
/// Buys the game's own in-app items that have no shop tile, such as removing the ads.
/// </summary>
public class InAppSubway : MonoBehaviour
{
    public static InAppSubway Instance;
    public string IdNoAds = "noads";

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The ads go off only in the store's success callback.
    /// </summary>
    public void BuyNoADS()
    {
        if (PELLATORStoreManager.Instance != null && PELLATORStoreManager.Instance.inited)
        {
            PELLATORStoreManager.Instance.BuyItem(PELLATORStoreManager.Instance.FindItemByID(IdNoAds), SuccessBuy, FailedBuy);
        }
        else if (HelperAlarm.Instance)
        {
            HelperAlarm.Instance.CrossAlarm();
        }
    }

    void SuccessBuy(PELLATORItemBase item)
    {
        AMEvents.Ad.Banner.DisableAd();
    }

    void FailedBuy(PELLATORItemBase item)
    {
        AnalyticsGame.FailInAppBuy();
    }
}
