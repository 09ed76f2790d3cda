using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu shop: opens the shop window, shows the player's gold and silver (counting up to new
/// values), credits the daily bonus and buys the paid train on show in the garage.
/// </summary>
public class ShopSubway : MonoBehaviour
{
    public static ShopSubway Instance;
    public GameObject ShopWindow;
    public GameObject RestoreButton;
    public Text GoldText;
    public Text SilverText;
    public float DurationCoins = 1f;

    /// <summary>
    /// InApp ID of the paid train on show, set by its inAppLocker.
    /// </summary>
    public string CurInAppTrainId;

    private int shownGold;
    private int shownSilver;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        ShowCoins(Stats.Gold, Stats.Silver);
    }

    void ShowCoins(int gold, int silver)
    {
        shownGold = gold;
        shownSilver = silver;
        GoldText.text = string.Empty + gold;
        SilverText.text = string.Empty + silver;
    }

    public void OpenShop()
    {
        ShopWindow.SetActive(true);
    }

    /// <summary>
    /// Counts the labels from the values shown to the saved ones over DurationCoins seconds.
    /// </summary>
    public void AnimationCoins()
    {
        StopCoroutine("LerpCoins");
        StartCoroutine("LerpCoins");
    }

    IEnumerator LerpCoins()
    {
        int fromGold = shownGold, fromSilver = shownSilver;
        float end = Time.unscaledTime + DurationCoins;
        while (Time.unscaledTime < end)
        {
            float t = 1f - (end - Time.unscaledTime) / DurationCoins;
            ShowCoins((int)Mathf.Lerp(fromGold, Stats.Gold, t), (int)Mathf.Lerp(fromSilver, Stats.Silver, t));
            yield return null;
        }
        ShowCoins(Stats.Gold, Stats.Silver);
    }

    /// <summary>
    /// The restore button is off while a purchase runs.
    /// </summary>
    public void CheckRestore(bool active)
    {
        RestoreButton.SetActive(active);
    }

    public void SetDailyBonus(int gold, int silver)
    {
        Stats.Gold += gold;
        Stats.Silver += silver;
        AnimationCoins();
    }

    /// <summary>
    /// Buy button of the garage. The train counts as bought only through the store's success
    /// callback; "UpdatePrices" then makes its locker show it as owned.
    /// </summary>
    public void BuyTrain()
    {
        if (PELLATORStoreManager.Instance != null && PELLATORStoreManager.Instance.inited)
        {
            CheckRestore(false);
            PELLATORStoreManager.Instance.BuyItem(PELLATORStoreManager.Instance.FindItemByID(CurInAppTrainId), SuccessBuyTrain, FailedBuyTrain);
        }
        else
        {
            HelperAlarm.Instance.CrossAlarm();
        }
    }

    void SuccessBuyTrain(PELLATORItemBase item)
    {
        SoundPlayer.Instance.Play("coins", 1f);
        EventAgregator.Invoke("UpdatePrices");
    }

    void FailedBuyTrain(PELLATORItemBase item)
    {
        AnalyticsGame.FailInAppBuy();
        CheckRestore(true);
    }
}
