using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The end of a route: the window with the trip's results (silver earned, tickets, passengers'
/// mood) where the player chooses to keep working or to go to the depot, and the exit button at
/// the depot. Opening the window pays the silver for the passengers carried since the last payout.
/// </summary>
public class UICoinCounter : MonoBehaviour
{
    public static UICoinCounter Instance;

    [Header("Окно итогов и выбора: продолжить работу или в депо:")]
    public GameObject ChooseWindow;
    [Header("Кнопка выхода в депо:")]
    public GameObject ExitButtonInDepo;
    public Text Silver;
    public Text Tickets;
    public Text Mood;
    [Header("Серебро за каждого перевезённого пассажира:")]
    public int SilverPerPassanger = 1;

    int paidPassangers;

    /// <summary>True while the trip's results are showing.</summary>
    public bool endStat { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    public void SelectEndGame(bool open)
    {
        if (!open)
        {
            CloseChoose();
            return;
        }
        int earned = (GameController.Instance.passangersTransfered - paidPassangers) * SilverPerPassanger;
        paidPassangers = GameController.Instance.passangersTransfered;
        Stats.Silver += earned;
        // VipEndGame reads Silver back as a plain integer.
        Silver.text = earned.ToString();
        Tickets.text = GameController.Instance.tickets.ToString();
        Mood.text = (int)Stats.MainPassMood + "%";
        ChooseWindow.SetActive(true);
        endStat = true;
        EndGameNextButton.Instance.OnPause();
    }

    public void CloseChoose()
    {
        ChooseWindow.SetActive(false);
        endStat = false;
    }

    /// <summary>
    /// A new trip starts: its tickets are counted from zero. Stats keep the ones already given.
    /// </summary>
    public void ContinueWork()
    {
        GameController.Instance.tickets = 0;
    }

    public void ActivateExitButtonInDepo()
    {
        ExitButtonInDepo.SetActive(true);
    }

    public void DeactivateExitButtonInDepo()
    {
        ExitButtonInDepo.SetActive(false);
    }
}
