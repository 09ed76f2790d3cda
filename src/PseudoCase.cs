/*
 * On enable, shows a random gold or silver reward text in the matching color; nothing is stored.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PseudoCase : MonoBehaviour
{
    public Text Reward;
    public Color32 GoldColor;
    public Color32 SilverColor;

    void OnEnable()
    {
        // The integer overload returns 0..99, so the values 51..99 (49 of 100) give gold.
        float rnd = UnityEngine.Random.Range(0,100);

        if(rnd > 50)
        {
            SetValue("Gold");
        }
        else
        {
            SetValue("Silver");
        }
        
    }

    private void SetValue(string valute)
    {
        // rnd is 1 or 2 and rnd1 is 0..7. Gold shows 10 or 20. Silver joins the digits, for
        // example 1 and 3 give "130", so silver covers 100–170 or 200–270 in steps of ten.
        int rnd = UnityEngine.Random.Range(1, 3);
        int rnd1 = UnityEngine.Random.Range(0, 8);

        if (valute == "Gold")
        {
            Reward.text = rnd + "0";
            Reward.text = Reward.text + " " + Localizator.GetString("golx");
            Reward.color = GoldColor;
        }
        if(valute == "Silver")
        {
            Reward.text = rnd.ToString() + "" + rnd1.ToString() + "0";
            Reward.text = Reward.text + " " + Localizator.GetString("silxw");
            Reward.color = SilverColor;
        }
    }
}
