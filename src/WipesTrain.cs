/*
 * Wiper animation that starts switched off. Only when the weather setting, read on each enable, is
 * 3 does it follow WeatherStatus events: a true parameter enables the animator and false disables
 * it.
 */
using UnityEngine;

public class WipesTrain : MonoBehaviour
{
    public Animator WipesAnimation;
    int currentWeather;

    void OnEnable()
    {
        WipesAnimation.StopPlayback();
        WipesAnimation.enabled = false;
        currentWeather = PlayerPrefsHelper.GetInt("CurrentWeather");

        if (currentWeather == 3)
        {
            EventAgregator.AddListener("WeatherStatus", SetWipes);

        }

    }

    void OnDisable()
    {
        if (currentWeather == 3)
        {
            EventAgregator.RemoveListener("WeatherStatus", SetWipes);
        }
    }

    private void SetWipes(object param)
    {
        WipesAnimation.enabled = (bool)param;
    }
}
