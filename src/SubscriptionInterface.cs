/*
 * Shows subscription status and runs the subscription purchase. While enabled, CheckSubs polls the
 * store once a second for the week, month and year items and switches the windows, duration label
 * and expiry date. A purchase is a chain: TryBuySub attaches handlers and restores purchases, and
 * a successful restore refreshes the store. CheckAllSubscriptions then buys the chosen item unless
 * some subscription is already bought. Success disables banner ads and saves the purchase time,
 * which SubscrtipionRefresh later reads.
 */
using UnityEngine;
using UnityEngine.UI;
using PELLATOR.Store;
using System;

public class SubscriptionInterface : MonoBehaviour
{
    public GameObject BoughtWindow;
    public GameObject NoBoughtWindow;

    public Text ExpirationDate;
    public Text RemainSubs;

    public GameObject DebugSubs;
    public Text DescriptionTest;

    /// <summary>
    /// Localization keys for the week, month and year labels, picked by SetDuration from the
    /// subscription length.
    /// </summary>
    string[] remainSub = new string[] { "OneWeekSubs", "OneMonthSubs", "OneYearSubs" };
    string[] idSubs = new string[] { "subsWeek", "subsMonth", "subsYear" };

    /// <summary>
    /// These start as empty delegates so handlers can be added and removed freely and the store
    /// always receives a non-null callback.
    /// </summary>
    Action SuccessRefresh = () => { };
    Action FailedRefresh = () => { };

    string currentIdSubscription;

    void OnEnable()
    {
        InvokeRepeating("CheckSubs", 0f, 1f);

        FailedRefresh += HelperAlarm.Instance.CrossAlarm;
    }

    void OnDisable()
    {
        CancelInvoke("CheckSubs");

        SuccessRefresh -= CheckAllSubscriptions;

        FailedRefresh -= HelperAlarm.Instance.CrossAlarm;

        PELLATORStoreManager.onRestorePurchases -= OnRestorePurchases;
    }

    void CheckSubs()
    {
        bool boughtAny = false;
        foreach (string id in idSubs)
        {
            if (PELLATORStoreManager.Instance)
            {
                if (PELLATORStoreManager.Instance.FindItemByID(id).bought)
                {
                    boughtAny = true;

                    PELLATORItemSubscription subscriptionItem = PELLATORStoreManager.Instance[id] as PELLATORItemSubscription;

                    // If several items are bought, the last one in idSubs order sets the labels.
                    SetDuration(subscriptionItem.SubscriptionDuration.DurationAsTimeSpan.TotalDays);

                    ExpirationDate.text = subscriptionItem.EndDateInLocalTime.Value.ToString("dd - MM - yyyy");
                }
            }
        }

        BoughtWindow.SetActive(boughtAny);
        NoBoughtWindow.SetActive(!boughtAny);

        if (boughtAny)
        {
            // The reset control appears only in the editor or in builds whose build_type is not
            // "release".
            DebugSubs.SetActive(Application.isEditor || AMConfigsParser.AMBuildParamsInside.build_type != "release");
            DescriptionTest.text = "Reset Subscription";

            Debug.Log("SUBS ACTIVE");
        }
        else
        {
            DebugSubs.SetActive(false);
        }
    }

    /// <summary>
    /// Later checks override earlier ones: 7 days gives the week label, 30 the month and 365 the
    /// year. Zero or less leaves the text unchanged.
    /// </summary>
    void SetDuration(double Days)
    {
        if (Days > 0)
        {
            RemainSubs.text = Localizator.GetString(remainSub[0]);
        }

        if (Days > 28)
        {
            RemainSubs.text = Localizator.GetString(remainSub[1]);
        }

        if (Days > 360)
        {
            RemainSubs.text = Localizator.GetString(remainSub[2]);
        }
    }

    /// <summary>
    /// The handlers are attached here and detached in CheckAllSubscriptions and OnDisable.
    /// </summary>
    public void TryBuySub(string inputId)
    {
        SuccessRefresh += CheckAllSubscriptions;

        PELLATORStoreManager.onRestorePurchases += OnRestorePurchases;

        currentIdSubscription = inputId;

        PELLATORStoreManager.Instance.Restore();
    }

    /// <summary>
    /// value is the restore result. On false the chain stops and no purchase is attempted.
    /// </summary>
    void OnRestorePurchases(bool value)
    {
        Debug.Log("Рестор произошел");

        if (value)
        {
            PELLATORStoreManager.Instance.Refresh(SuccessRefresh, FailedRefresh);
        }
    }

    /// <summary>
    /// Detaches itself first so a later refresh does not start another purchase. Any bought
    /// subscription ends the chain without buying.
    /// </summary>
    void CheckAllSubscriptions()
    {
        SuccessRefresh -= CheckAllSubscriptions;

        FailedRefresh -= HelperAlarm.Instance.CrossAlarm;

        foreach (PELLATORItemSubscription subscriptionItem in PELLATORStoreManager.Instance.subscriptions)
        {
            if (subscriptionItem.bought)
            {
                Debug.Log("Already BUY");

                return;
            }
        }

        PELLATORStoreManager.Instance.BuyItem(PELLATORStoreManager.Instance.FindItemByID(currentIdSubscription), Success);

        Debug.Log("BUY SUB");
    }

    void Success(PELLATORItemBase item)
    {
        AMEvents.Ad.Banner.DisableAd();

        DateTime NowDate = new DateTime();

        NowDate = Now();

        PlayerPrefsHelper.SetString("subsBuyedDate", NowDate.ToString());
    }

    /// <summary>
    /// Debug reset: deletes the stored PlayerPrefs key of the last bought subscription found, or
    /// logs an error when none is bought.
    /// </summary>
    public void TestSub()
    {
        string boughtSubsId = null;
        foreach (PELLATORItemSubscription sub in PELLATORStoreManager.Instance.subscriptions)
        {
            if (sub.bought)
            {
                boughtSubsId = sub.id;
            }
        }

        if (boughtSubsId != null)
        {
            PlayerPrefs.DeleteKey("InApp.Subscription." + boughtSubsId);
        }
        else
        {
            Debug.LogError("Ни одна из подписок не была куплена.");
        }
    }

    /// <summary>
    /// Current local time cut to whole seconds.
    /// </summary>
    DateTime Now()
    {
        return new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, (DateTime.Now.Hour), DateTime.Now.Minute, DateTime.Now.Second);
    }
}
