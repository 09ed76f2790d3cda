/*
 * On enable, draws a random multiplier of 1, 2 or 3, shows it as an x1, x2 or x3 label in its
 * color, and stores it in DailyRoulette.Instance.ResultKoef.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TargetKoef : MonoBehaviour
{
    public Text Description;
    public Color32 GreatKoef;
    public Color32 NormKoef;
    public Color32 BadKoef;
    public int koef;

    void OnEnable()
    {
        CalculatePercents();
    }

    private void CalculatePercents()
    {
        // The integer overload gives 0..99: 0–60 (61 values) give 1, 61–90 (30 values) give 2, and
        // 91–99 (9 values) give 3, since rnd never reaches 100.
        float rnd = UnityEngine.Random.Range(0,100);
        koef = 1;

        //Изначально 1
        if(rnd >= 0 && rnd <= 60)
        {
            koef = 1;
            Description.text = "x1";
            Description.color = BadKoef;
        }

        //2 - 30% 
        if (rnd > 60 && rnd <= 90)
        {
            koef = 2;
            Description.text = "x2";
            Description.color = NormKoef;
        }

        //3 - 10%
        if (rnd > 90 && rnd <= 100)
        {
            koef = 3;
            Description.text = "x3";
            Description.color = GreatKoef;
        }

        DailyRoulette.Instance.ResultKoef = koef;
    }
}
