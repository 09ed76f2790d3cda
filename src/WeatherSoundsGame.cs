using UnityEngine;

/// <summary>
/// Plays inside and outside weather ambience for the stored weather and mutes whichever side the
/// camera is not on.
/// </summary>
public class WeatherSoundsGame : MonoBehaviour
{
    [Header("Объект активирует погоду по маршруту:")]
    public GameObject GameAudioObject;

    [Header("Звуки погоды вне кабины:")]
    public AudioSource OutAudio;
    [Header("Звуки погоды внутри поезда")]
    public AudioSource InAudio;
    [Header("Объект активирует звуки погоды в зависимости от паузы и настроек звука:")]
    public GameObject MainObjectSet;
    [Header("Надо ли активировать звуки погоды при старте - наземное депо или нет")]
    public bool GroundDepo;

    // Текущая погода
    int CurrentWeather;

    // Включения звука *когда меняем карту
    void OnEnable()
    {
        // Character mode 1 destroys this object, so no listeners are added there.
        if (Stats.CharacterMode != 1)
        {
            EventAgregator.AddListener("SpecialMusicStatus", StatusChange);

            EventAgregator.AddListener("WeatherStatus", WeatherStatus);
            EventAgregator.AddListener("CamInside", WeatherInside);
            // Загружаем текущую погоду
            CurrentWeather = PlayerPrefsHelper.GetInt("CurrentWeather", 0);
            LoadAudioWeather();
            // Передаем, что погода будет проигрываться на наземном депо
            WeatherStatus(GroundDepo);
            // Делаем так чтобы звуки внутри поезда
            WeatherInside(true);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
    void Start()
    {
        // Запускаем начальные настройки
        StartSound();
    }
    //Отключение если хотим выключить звук
    void OnDisable()
    {
        // Matches OnEnable: listeners exist only outside mode 1.
        if (Stats.CharacterMode != 1)
        {
            EventAgregator.RemoveListener("SpecialMusicStatus", StatusChange);
            EventAgregator.RemoveListener("WeatherStatus", WeatherStatus);
            EventAgregator.RemoveListener("CamInside", WeatherInside);
        }
    }
    // Смена статуса погоды на основе паузы и настроек звука
    void StatusChange(object param)
    {
        // Если есть котнроллер меню и включен звук и не стоит на паузе
        if (NGameMenu.Instance != null && NGameMenu.Instance.State == NGameMenu.NGameMenuState.Play && UserSettings.SoundEnabled)
        {
            MainObjectSet.SetActive(true);
        }
        else
        {
            MainObjectSet.SetActive(false);
        }


    }
    // Включить погоду
    void StartSound()
    {
        // Если звук включен, то включить все объекты, а после включить AudioSource
        MainObjectSet.SetActive(UserSettings.SoundEnabled);
        if (UserSettings.SoundEnabled)
        {
            // Toggling enabled resets each source before Play so the freshly assigned clips start
            // from the beginning.
            InAudio.enabled = false;
            InAudio.enabled = true;

            OutAudio.enabled = false;
            OutAudio.enabled = true;
            Debug.Log("Говно");
            OutAudio.Play();

            InAudio.Play();


        }
    }
    // Применение звуков
    void WeatherInside(object enable)
    {
        // The event parameter must be a bool, or the cast throws.
        bool inside = (bool)enable;
        // Если в кабине, то выключить звуки погоды снаружи
        if (inside)
        {
            InAudio.mute = false;
            OutAudio.mute = true;
        }
        // Если находимся снаружи, то выключить звуки внутри
        else
        {
            InAudio.mute = true;
            OutAudio.mute = false;
        }
    }

    // Если на наземном депо, то выключить объект
    void WeatherStatus(object enable)
    {
        // The event parameter must be a bool.
        GameAudioObject.SetActive((bool)enable);

    }
    // Присвоить погодные звуки
    void LoadAudioWeather()
    {
        // Values 0, 1 and any unknown value all use the day clips. 2 selects night and 3 selects
        // rain.
        switch (CurrentWeather)
        {
            case 0:
                InAudio.clip = Resources.Load<AudioClip>("Sounds/LocationSounds/Ambience/day_inside");
                OutAudio.clip = Resources.Load<AudioClip>("Sounds/LocationSounds/Ambience/day_outside");

                break;
            case 1:
                InAudio.clip = Resources.Load<AudioClip>("Sounds/LocationSounds/Ambience/day_inside");
                OutAudio.clip = Resources.Load<AudioClip>("Sounds/LocationSounds/Ambience/day_outside");

                break;
            case 2:
                InAudio.clip = Resources.Load<AudioClip>("Sounds/LocationSounds/Ambience/night_inside");
                OutAudio.clip = Resources.Load<AudioClip>("Sounds/LocationSounds/Ambience/night_outside");

                break;
            case 3:
                InAudio.clip = Resources.Load<AudioClip>("Sounds/LocationSounds/Ambience/rain_inside");
                OutAudio.clip = Resources.Load<AudioClip>("Sounds/LocationSounds/Ambience/rain_outside");
                break;
            default:

                InAudio.clip = Resources.Load<AudioClip>("Sounds/LocationSounds/Ambience/day_inside");
                OutAudio.clip = Resources.Load<AudioClip>("Sounds/LocationSounds/Ambience/day_outside");
                break;
        }

    }
}
