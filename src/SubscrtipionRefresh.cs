/*
 * Re-checks the subscription with the store once enough time has passed. On enable it reads
 * subsBuyedDate and asks the store to refresh when that date is more than DaysCheckRefund days
 * away in either direction. The success handler is attached only when a subscription is active,
 * and it saves the current time as the new date.
 */
using System;
using UnityEngine;

public class SubscrtipionRefresh : MonoBehaviour
{
    public int DaysCheckRefund = 10;

    DateTime LoadedDate;
    DateTime DateNow;

    double datediff;

    Action RefreshSuccessHandler = () => { };

    void OnEnable()
    {
        if (WithSubscription.CheckSubscriptions())
        {
            RefreshSuccessHandler += OnSuccessRefresh;
        }

        CheckRefresh();
    }

    void OnDisable()
    {
        if (WithSubscription.CheckSubscriptions())
        {
            RefreshSuccessHandler -= OnSuccessRefresh;
        }
    }

    void CheckRefresh()
    {
        DateNow = System.DateTime.Now;

        if (PlayerPrefsHelper.HasKey("subsBuyedDate"))
        {
            LoadedDate = System.DateTime.Parse(PlayerPrefsHelper.GetString("subsBuyedDate", ""));

            datediff = Now().Subtract(System.DateTime.Parse(PlayerPrefsHelper.GetString("subsBuyedDate", ""))).TotalDays;

            // With 10, a date 11 days in the past or 11 days ahead starts a refresh, while 9 days
            // does not.
            if (datediff > DaysCheckRefund || datediff < -DaysCheckRefund)
            {
                PELLATOR.Store.PELLATORStoreManager.Instance.Refresh(RefreshSuccessHandler, () => { });
            }

            Debug.Log("DIFF = " + datediff);

        }
        else
        {
            Debug.Log("Пока не покупали ни одну подписку");
        }
    }

    void OnSuccessRefresh()
    {
        PlayerPrefsHelper.SetString("subsBuyedDate", Now().ToString());
    }

    DateTime Now()
    {
        return new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, (DateTime.Now.Hour), DateTime.Now.Minute, DateTime.Now.Second);
    }
}
