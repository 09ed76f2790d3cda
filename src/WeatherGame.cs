/*
 * Sets the skybox from the saved weather value when the object wakes, and sets a _Koef float on
 * the location materials: 0.25 at night and 0.8 in rain, unchanged otherwise. Unknown weather
 * values fall back to the cloudy skybox. On disable, every location material gets _Koef 1.2 again,
 * whatever the weather was.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class WeatherGame : MonoBehaviour
{
    [Header ("SkyBox Params:")]
    public Material[] MaterialsLocation;
    private Material CurrentWeatherMat;
    private int CurrentWeather;

    /// <summary>
    /// Resources folder path that each skybox material name is appended to.
    /// </summary>
    string loadPath = "GamePrefabs/Weather/";

    /// <summary>
    /// Runs in Awake, so the skybox is set once for each object, not on every enable.
    /// </summary>
    private void Awake()
    {
        SetSkyWeather();
    }

    /// <summary>
    /// The materials are changed directly, so without this reset the night or rain value would stay
    /// on them.
    /// </summary>
    void OnDisable()
    {
        foreach (var item in MaterialsLocation)
        {
            item.SetFloat("_Koef",1.2f);
        }
    }

    void SetSkyWeather()
    {
        CurrentWeather = PlayerPrefsHelper.GetInt("CurrentWeather", 0);

        switch(CurrentWeather)
        {
            //Облачная
            case 0:
                CurrentWeatherMat = Resources.Load<Material>(loadPath + "Cloud");
                RenderSettings.skybox = CurrentWeatherMat;
                break;

            //Солнечная
            case 1:
                CurrentWeatherMat = Resources.Load<Material>(loadPath + "Day");
                RenderSettings.skybox = CurrentWeatherMat;
                break;

            //Ночная
            case 2:
                CurrentWeatherMat = Resources.Load<Material>(loadPath + "Night");
                RenderSettings.skybox = CurrentWeatherMat;

                foreach (var item in MaterialsLocation)
                {
                    item.SetFloat("_Koef",0.25f);
                }
                break;
            //Dождливая
            case 3:
                CurrentWeatherMat = Resources.Load<Material>(loadPath + "Rainy");
                RenderSettings.skybox = CurrentWeatherMat;
                foreach (var item in MaterialsLocation)
                {
                    item.SetFloat("_Koef", 0.8f);
                }
                break;

            default:
                CurrentWeatherMat = Resources.Load<Material>(loadPath + "Cloud");
                RenderSettings.skybox = CurrentWeatherMat;
                break;
        }
        
    }


}
