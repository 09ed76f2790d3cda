/*
 * Counts station arrivals from the EnterStation event. While the player train is on autopilot, it
 * shows an interstitial ad once enough stations have passed, pausing the game and resuming it when
 * the ad closes.
 */
using UnityEngine;
using AMEvents;

public class AdsStation : MonoBehaviour
{    

    [Header("Сколько станций надо проехать чтобы вылетела реклама:")]
    public int NumberForAds;
    [Header("Сколько сейчас пройдено станций до включения:")]
    public int CountEnterStation;

    public GameObject EndChooseWindow;

    private void OnEnable()
    {
        EventAgregator.AddListener("EnterStation", IncrementNum);
    }

    private void OnDisable()
    {
        EventAgregator.RemoveListener("EnterStation", IncrementNum);
    }

    public void IncrementNum()
    {
        // Stations passed under manual control still count, so the first autopilot arrival after
        // the threshold can show the ad at once.
        CountEnterStation++;

        if (Train.player.controlManager.GetControlsType() == ControlManager.ControlsType.Autopilot)
        {
            TryShowAds();
            return;
        }
    }

    public void TryShowAds()
    {
        if (EndChooseWindow.activeSelf == false && CountEnterStation >= NumberForAds && Ad.Banner.IsAdDisabled() == false)
        {
            CountEnterStation = 0;
            NGameMenu.Instance.OnPauseButton_Click();
            EndGameNextButton.Instance.OnPause();
            // Subscribed before Show. ResumeAfterAds unsubscribes itself, so each ad resumes the
            // game once.
            Ad.Interstitial.Closed += ResumeAfterAds;
            Ad.Interstitial.Show();
            CDebug.Log("Показываем ФС рекламу");
        }
    }

    void ResumeAfterAds()
    {
        Ad.Interstitial.Closed -= ResumeAfterAds;
        NGameMenu.Instance.OnPlayBackButton_Click();
        EndGameNextButton.Instance.OnResume();
    }
}
