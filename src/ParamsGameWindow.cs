/*
 * Settings window for traffic type, the time-interval toggle and passenger density, plus two pages
 * switched by OpenSingle and OpenPass (SwipeModes calls these too). OnEnable loads all three
 * values from Stats and PlayerPrefs into texts and tweens. The Change methods step a value
 * cyclically, save it, and refresh the display. TypesTraffic and PassDensityKeys hold localization
 * keys, indexed by the stored value.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ParamsGameWindow : MonoBehaviour
{
    public List<string> TypesSpawnPass = new List<string>();
    public List<string> TypesTraffic = new List<string>();
    public List<string> PassDensityKeys = new List<string>();
    public bool SingleMode = true;

    /// <summary>
    /// LoadTraffic writes only entries 0 and 1, while ChangeTraffic writes every entry.
    /// </summary>
    public Text[] TrafficStatus;
    public GameObject WarningContent;
    public GameObject InfoTraffic;
    public Text SpawnSystemPass;
    public GameObject WarningSpawnSys;
    public UITweener[] TimeIntervals;
    public GameObject InfoIntervals;
    public Text[] PassStatus;
    public TweenTransform PageSelector;
    public TweenAlphaCanvas[] pages;

    void OnEnable()
    {
        LoadTraffic();
        LoadIntervals();
        LoadPass();
    }

    public void ChangeTraffic(bool Next)
    {
        // Restarts the tween on each label that has one, as visual feedback before the text
        // changes.
        foreach (Text t in TrafficStatus)
        {
            if (t.GetComponent<UITweener>())
            {
                t.GetComponent<UITweener>().ResetToBeginning();
                t.GetComponent<UITweener>().PlayForward();
            }
        }

        int Stat = Stats.GetTraffic();
        // The value cycles over TypesTraffic.Count. With 4 types, "next" from 3 gives 0 and
        // "previous" from 0 gives 3.
        if(Next)
        {
            Stat++;
            if (Stat > TypesTraffic.Count - 1)
                Stat = 0;
        }else
        {
            Stat--;
            if (Stat < 0)
                Stat = TypesTraffic.Count - 1;
        }

        Stats.SetTraffic(Stat);
        foreach (Text t in TrafficStatus)
            t.text = Localizator.GetString(TypesTraffic[Stat]);


        // Any value other than 0 shows the warning and hides InfoTraffic. Value 0 hides the
        // warning but leaves InfoTraffic as it was.
        if (Stat > 0)
        {
            WarningContent.SetActive(true);
            InfoTraffic.SetActive(false);
        }
        else
        {
            WarningContent.SetActive(false);
        }
    }

    public void ChangeIntervals()
    {
        // Flips the stored flag and plays the tweens toward the new state. The flag is written
        // inside the loop, so with an empty TimeIntervals it stays unchanged.
        if (!Stats.GetIntervals())
        {
            foreach (UITweener ut in TimeIntervals)
            {
                ut.PlayForward();
                Stats.SetInterfals(true);
            }
        }
        else
        {
            foreach (UITweener ut in TimeIntervals)
            {
                ut.PlayReverse();
                Stats.SetInterfals(false);
            }
        }
    }

    public void ChangePass(bool Next)
    {
        foreach (Text t in PassStatus)
        {
            if (t.GetComponent<UITweener>())
            {
                t.GetComponent<UITweener>().ResetToBeginning();
                t.GetComponent<UITweener>().PlayForward();
            }
        }

        // Defaults to Normal when no value is stored. Cycling uses PassDensityKeys.Count, while
        // the display below uses the enum cases.
        int Pass = PlayerPrefsHelper.GetInt("PassDensity", (int)PassengerDensity.Normal);
        if (Next)
        {
            Pass++;
            if (Pass > PassDensityKeys.Count - 1)
                Pass = 0;
        }
        else
        {
            Pass--;
            if (Pass < 0)
                Pass = PassDensityKeys.Count - 1;
        }

        PlayerPrefsHelper.SetInt("PassDensity", Pass);
        // Low shows key 0, Normal key 1 and High key 2. Any other value falls back to key 0.
        switch (Pass)
        {
            case (int)PassengerDensity.Low:
                PassStatus[0].text = Localizator.GetString(PassDensityKeys[0]);
                PassStatus[1].text = Localizator.GetString(PassDensityKeys[0]);
                break;
            case (int)PassengerDensity.Normal:
                PassStatus[0].text = Localizator.GetString(PassDensityKeys[1]);
                PassStatus[1].text = Localizator.GetString(PassDensityKeys[1]);
                break;
            case (int)PassengerDensity.High:
                PassStatus[0].text = Localizator.GetString(PassDensityKeys[2]);
                PassStatus[1].text = Localizator.GetString(PassDensityKeys[2]);
                break;
            default:
                PassStatus[0].text = Localizator.GetString(PassDensityKeys[0]);
                PassStatus[1].text = Localizator.GetString(PassDensityKeys[0]);
                break;
        }
    }

    void LoadIntervals()
    {
        // Applies the stored state without changing it, unlike ChangeIntervals.
        if (!Stats.GetIntervals())
        {
            foreach (UITweener ut in TimeIntervals)
            {
                ut.PlayReverse();
            }
        }
        else
        {
            foreach (UITweener ut in TimeIntervals)
            {
                ut.PlayForward();
            }
        }
    }

    void LoadTraffic()
    {
        // RU, EU, US and ASIA map to keys 0 to 3. Any other stored value shows key 0.
        switch (Stats.GetTraffic())
        {
            case (int) Traffic.RU:
                TrafficStatus[0].text = string.Empty + Localizator.GetString(TypesTraffic[0]);
                TrafficStatus[1].text = string.Empty + Localizator.GetString(TypesTraffic[0]);
                break;
            case (int)Traffic.EU:
                TrafficStatus[0].text = string.Empty + Localizator.GetString(TypesTraffic[1]);
                TrafficStatus[1].text = string.Empty + Localizator.GetString(TypesTraffic[1]);
                break;
            case (int)Traffic.US:
                TrafficStatus[0].text = string.Empty + Localizator.GetString(TypesTraffic[2]);
                TrafficStatus[1].text = string.Empty + Localizator.GetString(TypesTraffic[2]);
                break;
            case (int)Traffic.ASIA:
                TrafficStatus[0].text = string.Empty + Localizator.GetString(TypesTraffic[3]);
                TrafficStatus[1].text = string.Empty + Localizator.GetString(TypesTraffic[3]);
                break;
            default:
                TrafficStatus[0].text = string.Empty + Localizator.GetString(TypesTraffic[0]);
                TrafficStatus[1].text = string.Empty + Localizator.GetString(TypesTraffic[0]);
                break;
        }
    }

    void LoadPass()
    {
        switch (PlayerPrefsHelper.GetInt("PassDensity", (int)PassengerDensity.Normal))
        {
            case (int)PassengerDensity.Low:
                PassStatus[0].text = Localizator.GetString(PassDensityKeys[0]);
                PassStatus[1].text = Localizator.GetString(PassDensityKeys[0]);
                break;
            case (int)PassengerDensity.Normal:
                PassStatus[0].text = Localizator.GetString(PassDensityKeys[1]);
                PassStatus[1].text = Localizator.GetString(PassDensityKeys[1]);
                break;
            case (int)PassengerDensity.High:
                PassStatus[0].text = Localizator.GetString(PassDensityKeys[2]);
                PassStatus[1].text = Localizator.GetString(PassDensityKeys[2]);
                break;
            default:
                PassStatus[0].text = Localizator.GetString(PassDensityKeys[0]);
                PassStatus[1].text = Localizator.GetString(PassDensityKeys[0]);
                break;
        }
    }

    public void OpenSingle()
    {
        // OpenSingle and OpenPass play the page selector and both page fades in opposite
        // directions, so one page fades in as the other fades out.
        PageSelector.PlayReverse();
        pages[0].PlayReverse();
        pages[1].PlayForward();
    }

    public void OpenPass()
    {
        PageSelector.PlayForward();
        pages[1].PlayReverse();
        pages[0].PlayForward();
    }

}
