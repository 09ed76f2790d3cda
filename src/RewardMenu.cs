/*
 * Handles a timed bonus in two roles chosen by shopReward. The shop instance only loads the saved
 * access flag. The main-screen instance loads the flag once and counts down to the next allowed
 * bonus using online UTC time. Every second it also picks which buttons to show from the network
 * state, rewarded-video readiness and AccessBonus. ConfirmRoulette starts a new wait and saves the
 * time it began.
 */
using AMUtils;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RewardMenu : MonoBehaviour
{
    [Header("Время в минутах - сколько мы должны ждать до следующего розыгрыша:")]
    public int TimeWaitMin;
    [Header("Кнопки на мэйнскрине:")]
    public GameObject OnlineButtons;
    public GameObject NoInetButton;
    public GameObject StartBonusBtn;
    public GameObject TimerBtn;
    public Text TimerText;
    [Header("Модуль откуда скачиваем дату OnLine:")]
    public GetTime gt;

    /// <summary>
    /// PlayerPrefs key that holds the online time of the last confirmed bonus, stored as a DateTime
    /// string.
    /// </summary>
    private const string LASTPRIZEGAME = "LASTPRIZEGAME";
    public bool AccessBonus;
    public bool test;
    public bool shopReward;

    private DateTime RealDateTime;
    /// <summary>
    /// The shop instance reads access on each enable. If the key was never saved, access is
    /// granted. The main-screen instance starts its timer and polling again on each enable.
    /// </summary>
    private void OnEnable()
    {
        if(shopReward)
        {
            if (PlayerPrefsHelper.HasKey("BonusAccess"))
            {
                if (PlayerPrefsHelper.GetBool("BonusAccess"))
                {
                    AccessBonus = true;
                }
                else
                {
                    AccessBonus = false;
                }
            }
            else
            {
                AccessBonus = true;
            }
        }
        else
        {
            // The countdown restarts on each enable while access is off; if the wait has already
            // passed, it grants access on its first pass.
            if (!AccessBonus)
                StartCoroutine(RemaningTimeBtn(TimerText));
            // The first check runs at once and then every second; OnDisable cancels it, so the
            // buttons change only while this instance is enabled.
            InvokeRepeating("CheckStatus", 0.0f, 1.0f);
        }
    }

    private void OnDisable()
    {
        CancelInvoke("CheckStatus");
    }

    /// <summary>
    /// The main-screen instance reads access once; while enabled it polls the button state every
    /// second.
    /// </summary>
    void Awake()
    {
        if(!shopReward)
        {
            if (PlayerPrefsHelper.HasKey("BonusAccess"))
            {
                if (PlayerPrefsHelper.GetBool("BonusAccess"))
                {
                    AccessBonus = true;
                }
                else
                {
                    AccessBonus = false;
                }
            }
            else
            {
                AccessBonus = true;
            }
        }

    }


    /// <summary>
    /// Leaves only the no-internet button visible.
    /// </summary>
    private void NoInet()
    {
        OnlineButtons.SetActive(false);
        NoInetButton.SetActive(true);
        StartBonusBtn.SetActive(false);
        TimerBtn.SetActive(false);
    }

    private void CheckStatus()
    {

        // The online buttons need both a network connection and a ready rewarded video; if either
        // is missing, NoInet runs.
        if (AMUtils.AMNetwork.IsConnected())
        {
            if (AMEvents.Ad.RewardedVideo.IsReady())
            {
                OnlineButtons.SetActive(true);
                NoInetButton.SetActive(false);
                // AccessBonus shows exactly one of the start button and the timer button.
                StartBonusBtn.SetActive(AccessBonus);
                TimerBtn.SetActive(!AccessBonus);
            }
            else
            {
                NoInet();
            }
        }
        else
        {
            NoInet();
        }

    }

    /// <summary>
    /// Asks gt afresh on every call; the code treats a default DateTime as meaning that no online
    /// time is available.
    /// </summary>
    private DateTime Now()
    {
        return gt.GetUTCOnline();
    }

    private IEnumerator RemaningTimeBtn(Text text)
    {
        // With no online time or no saved start time, the coroutine ends at once and the timer
        // text is left unchanged.
        if (Now() != default(DateTime) && PlayerPrefsHelper.HasKey(LASTPRIZEGAME))
        {
            while (true)
            {
                DateTime lastGameTime = Convert.ToDateTime(PlayerPrefsHelper.GetString(LASTPRIZEGAME, string.Empty));
                TimeSpan waitTime = new TimeSpan(0, TimeWaitMin, 0);
                // remaining = wait − (now − last); for example, with TimeWaitMin 30, last 12:00:00
                // and now 12:10:15, remaining is 19:45, shown as "19 : 45". Only the minutes and
                // seconds parts are displayed.
                TimeSpan remainingTime = waitTime.Subtract(Now().Subtract(lastGameTime));
                text.text = string.Empty + remainingTime.Minutes.ToString("00") + " : " + remainingTime.Seconds.ToString("00");

                // Once the wait has passed, access is granted only in memory. The saved
                // BonusAccess stays false, so after a reload Awake reads false and this loop
                // grants access again on its first pass.
                if (remainingTime.TotalSeconds < 0)
                {
                    StopCoroutine(RemaningTimeBtn(TimerText));
                    AccessBonus = true;
                    break;
                }

                // A realtime wait keeps the countdown running while Time.timeScale is 0.
                yield return new WaitForSecondsRealtime(1f);
            }
        }
    }

    public void ConfirmRoulette()
    {
        // Does nothing when online time is unavailable, so a new wait always has a server time to
        // count from.
        if (Now() != default(DateTime))
        {
            // Written with DateTime.ToString and read back with Convert.ToDateTime, both of which
            // use the current culture.
            PlayerPrefsHelper.SetString(LASTPRIZEGAME, Now().ToString());
            PlayerPrefsHelper.SetBool("BonusAccess", false);
            AccessBonus = false;
            StartCoroutine(RemaningTimeBtn(TimerText));
        }
    }
}
