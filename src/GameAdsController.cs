/*
 * Shows a timed offer to remove ads. While enabled it listens for the event named in
 * nameEventCheck. If the store exists and the noads item is not bought, it opens WindowAds with a
 * countdown. A purchase result, success or failure, closes the window, and otherwise the countdown
 * closes it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using System.Collections.Generic;
using UnityEngine.UI;
public class GameAdsController : MonoBehaviour
{
    public GameObject WindowAds;
    public float SecondsTimer;
    public Text Timer;

    [Header("ID ивента на которое мы будем активировать окно:")]
    public string nameEventCheck;

    void OnEnable()
    {
        EventAgregator.AddListener(nameEventCheck, CheckAdsStatus);
    }

    void OnDisable()
    {
        EventAgregator.RemoveListener(nameEventCheck, CheckAdsStatus);
    }

    public void CheckAdsStatus()
    {
        if ((PELLATORStoreManager.Instance != null) && (!PELLATORStoreManager.Instance.FindItemByID("noads").bought))
        {
            OpenWindowAds();
        }
    }

    public void OpenWindowAds()
    {
        // The cast truncates, so a SecondsTimer of 5.9 shows as 5.
        Timer.text = string.Empty + (int)SecondsTimer;
        WindowAds.SetActive(true);
        // A window that is already counting starts its countdown again.
        StopCoroutine("TimerAds");
        StartCoroutine("TimerAds");
    }

    public void TryBuyAds()
    {
        if (PELLATORStoreManager.Instance != null)
        {
            PELLATORStoreManager.Instance.BuyItem(PELLATORStoreManager.Instance.FindItemByID("noads"), SuccessBuy, FailedBuy);
        }
    }

    void SuccessBuy(PELLATORItemBase item)
    {
        WindowAds.SetActive(false);
    }
    void FailedBuy(PELLATORItemBase item)
    {
        WindowAds.SetActive(false);
    }

    IEnumerator TimerAds()
    {
        // Counts in unscaled seconds, so it runs even at timeScale 0. With SecondsTimer 5 the
        // label reads 4, 3, 2, 1 a second apart, and the window closes a second after 1, about
        // five seconds in all.
        float resTime = SecondsTimer;
        yield return new WaitForSecondsRealtime(1);
        while (resTime > 1f)
        {
            resTime--;
            Timer.text = string.Empty + (int)resTime;
            yield return new WaitForSecondsRealtime(1);
        }
        WindowAds.SetActive(false);
    }
}
