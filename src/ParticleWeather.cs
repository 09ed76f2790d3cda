/*
 * Adds rain particles when the saved weather value is 3. The prefab is loaded, spawned hidden
 * under PointSpawnParticle, and then shown or hidden by "WeatherStatus" events. Other weather
 * values spawn nothing and subscribe to nothing. The weather is read again on every enable, and
 * the same flag decides both subscribing and unsubscribing.
 */
using UnityEngine;

public class ParticleWeather : MonoBehaviour
{
    public Transform PointSpawnParticle;
    private int CurrentWeather;
    private GameObject particleWeather;
    private bool WeatherWithParticles;

	void OnEnable()
    {
        LoadWeather();

		if(WeatherWithParticles)
		{
			EventAgregator.AddListener("WeatherStatus", StatusParticles);
		}
    }

    void OnDisable()
    {
		if (WeatherWithParticles)
		{
			EventAgregator.RemoveListener("WeatherStatus", StatusParticles);
		}
    }

	void StatusParticles(object param)
	{
		bool status = (bool)param;

		// Skips the call when no particle object exists or when it has been destroyed.
		if(particleWeather)
		{
			particleWeather.SetActive(status);
		}
	}

    void LoadWeather()
    {
        CurrentWeather = PlayerPrefsHelper.GetInt("CurrentWeather", 0);

        switch (CurrentWeather)
        {
            case 0:
                break;

            case 1:
                break;

            case 2:
                break;

            case 3:
                // Instantiated once under the spawn point and hidden until a "WeatherStatus" true
                // arrives.
                GameObject PrefabLoad = Resources.Load<GameObject>("GamePrefabs/Weather/RainParticle");
                if (!particleWeather)
                    particleWeather = Instantiate(PrefabLoad, PointSpawnParticle);
				particleWeather.transform.SetParent (PointSpawnParticle);
				particleWeather.SetActive(false);
                WeatherWithParticles = true;
                break;

            default:
                break;
        }

    }


}
