/*
 * Turns game-ending events into result screens for passenger mode. While enabled it listens for
 * five aggregator events. Each ending handler cancels any pending delayed EndGame, hides every
 * gameplay window and shows the loss window plus a panel for the cause. The rip flag lets only the
 * first loss take effect, so a train hit followed by a shock shows one screen. The timer event
 * schedules EndGame after TimeBeforeEndGame seconds and raises the warning overlay and Sirena.
 */
using UnityEngine;

public class ControllerPlayerPass : MonoBehaviour {

    public GameObject[] GamePlayWindows;
    public GameObject LooseWindow;
    public GameObject TrainKillWindow;
    public GameObject AmperageKillWindow;
    public GameObject AwayGameOver;
    public GameObject ExitStationWindow;

    public GameObject FadeWarning;

    public float TimeBeforeEndGame;
    public AudioSource Sirena;

    /// <summary>
    /// Set by the first loss handler. Later loss events then only cancel the pending EndGame.
    /// </summary>
    bool rip;

    private void OnEnable()
    {
        EventAgregator.AddListener("DeathTrainKill", DeathKillTrain);
        EventAgregator.AddListener("DeathAmperage", DeathAmperage);
        EventAgregator.AddListener("AwayGameOver",EndGame);
        EventAgregator.AddListener("PlayerExitStationGame", ExitGame);
        EventAgregator.AddListener("TimerDeath", StartTimerToDeath);
    }
    private void OnDisable()
    {
        EventAgregator.RemoveListener("DeathTrainKill", DeathKillTrain);
        EventAgregator.RemoveListener("DeathAmperage", DeathAmperage);
        EventAgregator.RemoveListener("AwayGameOver",EndGame);
        EventAgregator.RemoveListener("PlayerExitStationGame", ExitGame);
        EventAgregator.RemoveListener("TimerDeath", StartTimerToDeath);
    }
    public void StartCountEnd()
    {
        // Invoke and CancelInvoke find EndGame by its name string, so renaming the method breaks
        // all of them.
        Invoke("EndGame", TimeBeforeEndGame);
    }
    void EndGame()
    {
        CancelInvoke("EndGame");
        if (!rip)
        {
            foreach (GameObject item in GamePlayWindows)
            {
                item.SetActive(false);
            }
            LooseWindow.SetActive(true);
            AwayGameOver.SetActive(true);
            rip = true;
            AnalyticsGame.SessionPassangerLevelFail((int)Time.timeSinceLevelLoad, "TimeOnRails");
        }
    }

    /// <summary>
    /// Reaching the exit neither checks nor sets rip.
    /// </summary>
    void ExitGame()
    {
        CancelInvoke("EndGame");
        foreach (GameObject item in GamePlayWindows)
        {
            item.SetActive(false);
        }
        ExitStationWindow.SetActive(true);
    }
    void DeathKillTrain()
    {
        CancelInvoke("EndGame");
        if (!rip)
        {
            foreach (GameObject item in GamePlayWindows)
            {
                item.SetActive(false);
            }
            LooseWindow.SetActive(true);
            TrainKillWindow.SetActive(true);
            rip = true;
        }
    }
    void DeathAmperage()
    {
        CancelInvoke("EndGame");
        if (!rip)
        {
            foreach (GameObject item in GamePlayWindows)
            {
                item.SetActive(false);
            }
            LooseWindow.SetActive(true);
            AmperageKillWindow.SetActive(true);
            rip = true;
        }
    }

    void StartTimerToDeath()
    {
        Invoke("EndGame", TimeBeforeEndGame);
        FadeWarning.SetActive(true);
        Sirena.enabled = true;
        Sirena.Play();
    }
}
