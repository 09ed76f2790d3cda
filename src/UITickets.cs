using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The trip's ticket (fine) count; a new ticket updates it, sounds the alarm and flashes it.
/// </summary>
public class UITickets : MonoBehaviour
{
    public static UITickets Instance;

    public Text Count;

    void Awake()
    {
        Instance = this;
    }

    public void AlarmTicket()
    {
        Count.text = GameController.Instance.tickets.ToString();
        SoundPlayer.Instance.Play("ticket_negative");
        UITweener tween = Count.GetComponent<UITweener>();
        if (tween)
        {
            tween.ResetToBeginning();
            tween.PlayForward();
        }
    }
}
