/*
 * On enable, shows the case sprite for the currency chosen in DailyRoulette and copies the text
 * and color of DailyRoulette's ResultCard into Description.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RouletteFinal : MonoBehaviour
{
    public Image Case;
    public Sprite GoldCase;
    public Sprite SilverCase;
    public Text Description;

    void OnEnable()
    {
        if(DailyRoulette.Instance.TargetValute == "Gold")
        {
            Case.sprite = GoldCase;
        }
        else
        {
            Case.sprite = SilverCase;
        }

        Description.text = DailyRoulette.Instance.ResultCard.text;
        Description.color = DailyRoulette.Instance.ResultCard.color;
    }    
}
