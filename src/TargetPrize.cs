/*
 * On enable, picks gold or silver at random and draws an amount for that currency from a banded
 * table. It shows the amount with the matching color and case sprite, and writes the currency and
 * amount to DailyRoulette. The other currency's result is set to zero, and 0.2 s later Set writes
 * both results to DailyRoulette again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TargetPrize : MonoBehaviour
{
    public Text Description;
    public Image OpenCase;
    public Sprite GoldCase;
    public Sprite SilverCase;
    public Color32 Gold;
    public Color32 Silver;
    public int ResultGold;
    public int ResultSilver;

    void OnEnable()
    {
        // 0..99: the values 71–99 (29 of 100) choose gold, and 0–70 choose silver.
        int rnd = UnityEngine.Random.Range(0,100);
       
        if(rnd > 70)
        {
            DailyRoulette.Instance.TargetValute = "Gold";
            CalculatePercentsGold();
            Description.color = Gold;
            OpenCase.sprite = GoldCase;
        }
        else
        {
            DailyRoulette.Instance.TargetValute = "Silver";
            CalculatePercentsSilver();
            Description.color = Silver;
            OpenCase.sprite = SilverCase;
        }

        // Set copies both fields, so DailyRoulette ends up with the drawn amount for one currency
        // and zero for the other.
        Invoke("Set",0.2f);
        
    }

    private void Set()
    {
        DailyRoulette.Instance.ResultSilver = ResultSilver;
        DailyRoulette.Instance.ResultGold = ResultGold;
    }

    public void CalculatePercentsGold()
    {
        // rnd is 0..99, so it falls in exactly one band: 0–5 (6 of 100) gives 20, 6–15 (10) gives
        // 18, 16–30 (15) gives 15, 31–60 (30) gives 5, 61–82 (22) gives 8, and 83–99 (17) gives 4.
        float rnd = UnityEngine.Random.Range(0,100);
        ResultSilver = 0;

        //Задаем проценты
        if(rnd >= 0 && rnd <= 5)
        {
            ResultGold = 20;
            Description.text = 20 + " " + Localizator.GetString("golx");
        }

        if(rnd > 5 && rnd <= 15)
        {
            ResultGold = 18;
            Description.text = 18 + " " + Localizator.GetString("golx");
        }

        if(rnd > 15 && rnd <= 30)
        {
            ResultGold = 15;
            Description.text = 15 + " " + Localizator.GetString("golx");
        }

        if (rnd > 30 && rnd <= 60)
        {
            ResultGold = 5;
            Description.text = 5 + " " + Localizator.GetString("golx");
        }

        if (rnd > 60 && rnd <= 82)
        {
            ResultGold = 8;
            Description.text = 8 + " " + Localizator.GetString("golx");
        }

        if (rnd > 82 && rnd <= 100)
        {
            ResultGold = 4;
            Description.text = 4 + " " + Localizator.GetString("golx");
        }

        DailyRoulette.Instance.ResultGold = ResultGold;
    }

    public void CalculatePercentsSilver()
    {
        // Uses the same bands as gold: 0–5 gives 250, 6–15 gives 100, 16–30 gives 80, 31–60 gives
        // 120, 61–82 gives 60, and 83–99 gives 50.
        float rnd = UnityEngine.Random.Range(0,100);
        ResultGold = 0;

        //Задаем проценты
        if (rnd >= 0 && rnd <= 5)
        {
            ResultSilver = 250;
            Description.text = 250 + " " + Localizator.GetString("silxw");
        }

        if (rnd > 5 && rnd <= 15)
        {
            ResultSilver = 100;
            Description.text = 100 + " " + Localizator.GetString("silxw");
        }

        if (rnd > 15 && rnd <= 30)
        {
            ResultSilver = 80;
            Description.text = 80 + " " + Localizator.GetString("silxw");
        }

        if (rnd > 30 && rnd <= 60)
        {
            ResultSilver = 120;
            Description.text = 120 + " " + Localizator.GetString("silxw");
        }

        if (rnd > 60 && rnd <= 82)
        {
            ResultSilver = 60;
            Description.text = 60 + " " + Localizator.GetString("silxw");
        }

        if (rnd > 82 && rnd <= 100)
        {
            ResultSilver = 50;
            Description.text = 50 + " " + Localizator.GetString("silxw");
        }

        DailyRoulette.Instance.ResultSilver = ResultSilver;
    }
}
