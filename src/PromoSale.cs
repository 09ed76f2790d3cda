/*
 * On enable, decides whether to open the sale window for the IdInApp item. Nothing shows if the
 * store is absent or the item is bought, or if every train is bought and this is not a train
 * promo. Three flags pick the mode, checked in order: first time, every other launch, or always.
 * On success it plays coins, closes the window and grants experience to non-train promos. On
 * failure it logs analytics, re-runs restore and shows an interstitial.
 */
using UnityEngine;

public class PromoSale : MonoBehaviour
{

    public string IdInApp;
    public bool showInFirstTime;
    public bool showOneTimeLaunch;
    public bool showAllWays;
    public GameObject WindowSale;

    public AllPackItem AllPacks;

    public bool isTrainPromo;

    void OnEnable()
    {
        if ((PELLATORStoreManager.Instance != null) && (!PELLATORStoreManager.Instance.FindItemByID(IdInApp).bought))
        {
            if ((!AllPacks.EachTrainBuyed || (isTrainPromo)))
            {
                if (showInFirstTime)
                {
                    // PromoFirst counts the enables of first-time promos. The window opens only
                    // when the key was never saved, and later enables just add to the count.
                    if (!PlayerPrefsHelper.HasKey("PromoFirst"))
                    {
                        WindowSale.SetActive(true);
                        int i = PlayerPrefsHelper.GetInt("PromoFirst", 0);
                        i++;
                        PlayerPrefsHelper.SetInt("PromoFirst", i);
                    }
                    else
                    {
                        int i = PlayerPrefsHelper.GetInt("PromoFirst", 0);
                        i++;
                        PlayerPrefsHelper.SetInt("PromoFirst", i);
                    }
                }
                else
                {
                    // Needs a PromoFirst count above 1. After that, Promo2 toggles on each enable:
                    // at 0 the window shows and 1 is stored, at 1 the value goes back to 0.
                    if (showOneTimeLaunch && PlayerPrefsHelper.GetInt("PromoFirst", 0) > 1)
                    {
                        if (PlayerPrefsHelper.GetInt("Promo2", 0) == 0)
                        {
                            PlayerPrefsHelper.SetInt("Promo2", 1);
                            WindowSale.SetActive(true);
                        }
                        else
                        {
                            PlayerPrefsHelper.SetInt("Promo2", 0);
                        }
                    }
                    else
                    {
                        if (showAllWays)
                        {
                            WindowSale.SetActive(true);
                        }
                    }
                }
            }
        }
    }

    public void TryBuy()
    {
       if (PELLATORStoreManager.Instance.inited)
       {
          ShopSubway.Instance.CheckRestore(false);
          PELLATORStoreManager.Instance.BuyItem(PELLATORStoreManager.Instance.FindItemByID(IdInApp), SuccessBuy, FailedBuy);
       }
       else
       {
           HelperAlarm.Instance.CrossAlarm();
       }
    }

    public void SuccessBuy(PELLATORItemBase item)
    {
        SoundPlayer.Instance.Play("coins", 1);
        WindowSale.SetActive(false);
        if (!isTrainPromo)
        {
            UtilSkill.Instance.SetNewExp(5, true);
        }
    }

    public void FailedBuy(PELLATORItemBase item)
    {
        Debug.Log("Отказ транзакции или откат пользователя в окне");
        AnalyticsGame.FailInAppBuy();
        ShopSubway.Instance.CheckRestore(true);
        ShowAd();
    }

    public void ShowAd()
    {
        AMEvents.Ad.Interstitial.Show();
    }
}
