/*
 * Cycles the graphics quality level and passenger density through their option lists, saving each
 * choice with PlayerPrefsHelper and showing its localized label. Start restores the saved indices,
 * with quality defaulting to 2 and density to PassengerDensity.Normal. The Next and Previous
 * handlers wrap around, play a tween and click, and report the new option to AnalyticsGame. Only
 * quality is applied here; density is just stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class Quality : MonoBehaviour
{
    public string[] qualityParameters;
    public string[] passangerParameters;
    public Text nowQualityText;
    public Text nowPassangerText;

    public UITweener QualityTwn;
    public UITweener PassangerTwn;
    private int nowQuality;
    private int nowPass;
    void Start()
    {
        nowQuality = PlayerPrefsHelper.GetInt("Quality", 2);
        // Each saved index must be valid for its parameter array, and the quality index must also
        // be valid for the project's quality levels.
        nowPass = PlayerPrefsHelper.GetInt("PassDensity", (int)PassengerDensity.Normal);
        SetQuality(nowQuality);
        SetPass(nowPass);
        nowQualityText.text = Localizator.Localize(qualityParameters[nowQuality]);
        nowPassangerText.text = Localizator.Localize(passangerParameters[nowPass]);
    }
    #region Quality
    public void NextQuality()
    {
        QualityTwn.ResetToBeginning();
        QualityTwn.PlayForward();
        SoundPlayer.Instance.PlayClick();
        // The index wraps: with three options, Next from 2 gives 0 and Previous from 0 gives 2.
        if (nowQuality < qualityParameters.Length - 1)
        {
            nowQuality++;
        }
        else
        {
            nowQuality = 0;
        }
        SetQuality(nowQuality);
        nowQualityText.text = Localizator.Localize(qualityParameters[nowQuality]);

        AnalyticsGame.SetQuality(qualityParameters[nowQuality]);
    }

    public void PreviosQuality()
    {
        QualityTwn.ResetToBeginning();
        QualityTwn.PlayForward();
        SoundPlayer.Instance.PlayClick();

        if (nowQuality > 0)
        {
            nowQuality--;
        }
        else
        {
            nowQuality = qualityParameters.Length - 1;
        }
        SetQuality(nowQuality);
        nowQualityText.text = Localizator.Localize(qualityParameters[nowQuality]);

        AnalyticsGame.SetQuality(qualityParameters[nowQuality]);
    }

    public void SetQuality(int value)
    {
        // The index into qualityParameters is passed as the Unity quality level, so the array
        // order must match the project's levels; true also applies the expensive changes.
        QualitySettings.SetQualityLevel(value, true);
        PlayerPrefsHelper.SetInt("Quality", value);
    }

    public void SedDefaultQuality()
    {
        // Sets level 0 and its label without changing nowQuality or the saved value.
        QualitySettings.SetQualityLevel(0, true);
        nowQualityText.text = Localizator.Localize(qualityParameters[0]);
    }

    #endregion
    #region Passanger
    public void NextPass()
    {
        PassangerTwn.ResetToBeginning();
        PassangerTwn.PlayForward();
        SoundPlayer.Instance.PlayClick();
        if (nowPass < passangerParameters.Length - 1)
        {
            nowPass++;
        }
        else
        {
            nowPass = 0;
        }
        SetPass(nowPass);
        nowPassangerText.text = Localizator.Localize(passangerParameters[nowPass]);

        AnalyticsGame.SetPassDensity(passangerParameters[nowPass]);
    }

    public void PreviousPass()
    {
        PassangerTwn.ResetToBeginning();
        PassangerTwn.PlayForward();
        SoundPlayer.Instance.PlayClick();

        if (nowPass > 0)
        {
            nowPass--;
        }
        else
        {
            nowPass = passangerParameters.Length - 1;
        }
        SetPass(nowPass);
        nowPassangerText.text = Localizator.Localize(passangerParameters[nowPass]);

        AnalyticsGame.SetPassDensity(passangerParameters[nowPass]);
    }

    public void SetPass(int value)
    {
        PlayerPrefsHelper.SetInt("PassDensity", value);
    }

    public void SetDefaultPass()
    {
        // Unlike SedDefaultQuality, this also updates nowPass and saves it.
        nowPass = 0;
        SetPass(nowPass);
        nowPassangerText.text = Localizator.Localize(passangerParameters[nowPass]);
    }
    #endregion
}
