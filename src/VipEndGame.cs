/*
 * Handles the VIP offer on the end-of-game screen. TryBuyVip asks the store to buy the "vip" item
 * if it is not owned yet. On success, the end screen is recalculated with the VIP bonus when the
 * end statistics are showing, and VipManager then refreshes the VIP objects.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class VipEndGame : MonoBehaviour
{
    public static VipEndGame Instance;
    public Text Mood;
    public Text Silver;
    public Text Tickets;

    public GameObject[] VipKoefs;

    void Awake()
    {
        Instance = this;
    }
    public void RecalculateNumbers()
    {
        // Tickets are cleared both in GameController and on the label.
        GameController.Instance.tickets = 0;
        Mood.GetComponent<UITweener>().PlayForward();
        Silver.GetComponent<UITweener>().PlayForward();
        Tickets.GetComponent<UITweener>().PlayForward();
        // Silver.text must parse as an integer. The bonus is 10% of it: for example, 255 shown
        // adds 25 to Stats.Silver and displays 280, because the int casts drop 25.5 and 280.5 to
        // whole numbers.
        float curSilver = Convert.ToInt32(Silver.text);
        float newSilver=((curSilver / 100) * 10);
        float mainSilver = curSilver + newSilver;
        Stats.Silver += (int)newSilver;
        //Добавляем настроение 40% пассажирам
        Stats.MainPassMood += 40;
        // Mood is capped at 100, so 75 + 40 = 115 shows as 100%.
        if(Stats.MainPassMood > 100)
        {
            Stats.MainPassMood = 100;
        }
        foreach(GameObject Item in VipKoefs)
        {
           Item.SetActive(true);
        }
        Mood.text = "" + (int)Stats.MainPassMood +"%";
        Silver.text = "" + (int)mainSilver;
        Tickets.text = "0";
    }

    public void TryBuyVip()
    {
        // Does nothing when there is no store or the item is already bought.
        if (PELLATORStoreManager.Instance != null)
            if (!PELLATORStoreManager.Instance.FindItemByID("vip").bought)
                PELLATORStoreManager.Instance.BuyItem(PELLATORStoreManager.Instance.FindItemByID("vip"), SuccessVip, FailedVip);
    }

    void SuccessVip(PELLATORItemBase item)
    {
        if (UICoinCounter.Instance.endStat)
        {
            RecalculateNumbers();
        }
        VipManager.Instance.VipStatus = true;
        VipManager.Instance.CheckStatus();
    }
    void FailedVip(PELLATORItemBase item)
    {
    }
}
