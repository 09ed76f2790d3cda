/*
 * Displays the weather choice saved in PlayerPrefsHelper under "CurrentWeather". GetWeather reads
 * the saved index, draws it through SetData and sets whether ComingSoon or SelectBtn is shown.
 * SetWeather steps the saved index in a cycle and then redraws. CloseWindow runs on OnDisable: it
 * resets a saved index above 3 to 0 and hides the window. Awake draws the saved state once.
 */
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Погода
/// </summary>
public class WeatherMenu : MonoBehaviour
{
    [Header("Исходники:")]
    public Sprite[] WeatherIcn;
    /// <summary>
    /// Localization keys, resolved through Localizator.GetString when shown.
    /// </summary>
    public string[] WeatherTextKey;
    public string[] WeatherTempreture;
    public string[] TimeWeatherVariants;
    [Header("Интерфейс:")]
    public Image[] IcnWeather;
    public Text[] TextWeather;
    public Text TimeWeather;
    public Text Tempreture;
    public GameObject ComingSoon;
    public GameObject SelectBtn;
    public GameObject WindowWeather;
    /// <summary>
    /// Set by GetWeather; stays 6 for out-of-range saved values even though entry 0 is drawn.
    /// </summary>
    int curIndex = 0;

    public void GetWeather()
    {
        switch (PlayerPrefsHelper.GetInt("CurrentWeather", 0))
        {
            case 0:
                SetData(0);
                curIndex = 0;
                ComingSoon.SetActive(false);
                SelectBtn.SetActive(true);
                break;
            case 1:
                SetData(1);
                curIndex = 1;
                ComingSoon.SetActive(false);
                SelectBtn.SetActive(true);
                break;
            case 2:
                SetData(2);
                curIndex = 2;
                ComingSoon.SetActive(false);
                SelectBtn.SetActive(true);
                break;
            case 3:
                SetData(3);
                curIndex = 3;
                ComingSoon.SetActive(false);
                SelectBtn.SetActive(true);
                break;
            // Entries 4 and 5 show ComingSoon in place of the select button.
            case 4:
                SetData(4);
                curIndex = 4;
                ComingSoon.SetActive(true);
                SelectBtn.SetActive(false);
                break;
            case 5:
                SetData(5);
                curIndex = 5;
                ComingSoon.SetActive(true);
                SelectBtn.SetActive(false);
                break;
            // Any saved value outside 0–5 draws entry 0 but leaves the saved value unchanged.
            default:
                SetData(0);
                curIndex = 6;
                ComingSoon.SetActive(false);
                SelectBtn.SetActive(true);
                break;
        }
    }

    public void SetWeather(bool next)
    {
        var weatherId = PlayerPrefsHelper.GetInt("CurrentWeather", 0);
        if (next)
        {
            // The cycle covers 0–4 only; for example, next from 4 gives 0 and back from 0 gives 4.
            // A saved 5 goes to 0 on next and to 4 on back.
            if (weatherId < 4)
            {
                weatherId++;
            }
            else
            {
                weatherId = 0;
            }
        }
        else
        {
            if (weatherId > 0)
            {
                weatherId--;
            }
            else
            {
                weatherId = 4;
            }
        }
        PlayerPrefsHelper.SetInt("CurrentWeather", weatherId);
        GetWeather();
    }

    void Awake()
    {
        GetWeather();
    }

    void OnEnable()
    {

    }

    void OnDisable()
    {
        CloseWindow();
    }

    /// <summary>
    /// The index must be valid in all four source arrays.
    /// </summary>
    void SetData(int index)
    {
        foreach (Image img in IcnWeather)
        {
            img.sprite = WeatherIcn[index];
        }
        foreach (Text txt in TextWeather)
        {
            txt.text = Localizator.GetString(WeatherTextKey[index]);
        }
        Tempreture.text = WeatherTempreture[index];
        TimeWeather.text = TimeWeatherVariants[index];
    }

    public void CloseWindow()
    {
        // For example, a saved 4 becomes 0, is redrawn, and the window is hidden; values 0–3 leave
        // the window as it is.
        if (PlayerPrefsHelper.GetInt("CurrentWeather", 0) > 3)
        {
            PlayerPrefsHelper.SetInt("CurrentWeather", 0);
            GetWeather();
            WindowWeather.SetActive(false);
        }
    }
}
