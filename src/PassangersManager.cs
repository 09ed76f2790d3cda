/*
 * Global passenger service: builds passengers from randomly chosen prefabs, destroys them on
 * return, and supplies the density, boarding and exit chances that other code reads. Density comes
 * from the saved "PassDensity" setting scaled by platform percentages. "TrainGoDepo" forces every
 * rider out by raising the exit chance to 100. The panic sound's volume follows the user's sound
 * setting.
 */
using System.Collections.Generic;
using UnityEngine;

public class PassangersManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last instance to wake wins.
    /// </summary>
    public static PassangersManager Instance;

    public PassangerController[] passangerPrefabs;
    /// <summary>
    /// low, mid and high are percentages of maxPasssangersCount, smaller on Android.
    /// </summary>
    public int low
    {
        get
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                return 15;
            }
            return 25;
        }
    }
    public int mid
    {
        get
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                return 25;
            }
            return 40;
        }
    }
    public int high
    {
        get
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                return 30;
            }
            return 65;
        }
    }

    [Range(0, 100)]
    [SerializeField] private int spawnChance = 75; //Шанс появления пассажира на станции

    [Range(0, 100)]
    [SerializeField] private int goingTrainChance = 75; //Шанс посадки пассажира на станции в поезд

    [Range(0, 100)]
    [SerializeField] private int exitTrainChance = 75; //Шанс высадки пассажира из поезда на станции

    [SerializeField] private float maxPasssangersCount = 50; //Коэффициет максимального количества пассажиров

    private float localVolume = 3;
    public AudioSource panikaSound;

    public List<PassangerController> passangerPull = new List<PassangerController>();

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Example: SoundVolume 0.2 times localVolume 3 gives 0.6.
        panikaSound.volume = UserSettings.SoundVolume * localVolume;
    }

    void OnEnable()
    {
        EventAgregator.AddListener("TrainGoDepo", ExitTrainChanceAll);
        // Removed again in OnDisable so a disabled manager holds no subscriptions.
        UserSettings.SoundVolumeChanged += ChangeVolume;
    }

    void OnDisable()
    {
        EventAgregator.RemoveListener("TrainGoDepo", ExitTrainChanceAll);
        UserSettings.SoundVolumeChanged -= ChangeVolume;
    }

    void ExitTrainChanceAll()
    {
        // Stays at 100 for this instance; nothing here resets it.
        exitTrainChance = 100;
    }

    void SpawnPassanger()
    {
        // The int Range excludes its upper bound, so every index is valid; an empty prefab array
        // throws.
        var newPassanger = Instantiate(passangerPrefabs[UnityEngine.Random.Range(0, passangerPrefabs.Length)]);
        newPassanger.gameObject.SetActive(false);
        passangerPull.Add(newPassanger);
    }

    public PassangerController GetNewPassanger()
    {
        return Instantiate(passangerPrefabs[UnityEngine.Random.Range(0, passangerPrefabs.Length)]);
    }

    public PassangerController GetNewPassanger(Vector3 position, Quaternion rotation)
    {
        return Instantiate(passangerPrefabs[UnityEngine.Random.Range(0, passangerPrefabs.Length)], position, rotation);
    }

    public void ReturnPassanger(PassangerController passanger)
    {
        // Passengers are destroyed, not put back in passangerPull.
        Destroy(passanger.gameObject);
    }

    public int GetPassangerDencity()
    {
        // Float Range truncated to int. Example: PC High gives 32, spawnChance 75 gives Range(24,
        // 32), so roughly 24 to 31.
        return (int)UnityEngine.Random.Range(MaxPasssangersCount() * (spawnChance / 100f), MaxPasssangersCount());
    }
    public int GetGoingTrainChance()
    {
        return goingTrainChance;
    }
    public int GetExitTrainChance()
    {
        return exitTrainChance;
    }

    int MaxPasssangersCount()
    {
        // Any stored value not matching a case falls back to mid.
        switch (PlayerPrefsHelper.GetInt("PassDensity",0))
        {
            case (int)PassengerDensity.Low:
                // Division runs in float first: Android Low gives 50 / 100 * 15 = 7.5, truncated
                // to 7.
                return (int)(maxPasssangersCount / 100 * low);
            case (int)PassengerDensity.Normal:
                return (int)(maxPasssangersCount / 100 * mid);
            case (int)PassengerDensity.High:
                return (int)(maxPasssangersCount / 100 * high);
            default:
                return (int)(maxPasssangersCount / 100 * mid);
        }
    }


    void ChangeVolume()
    {
        panikaSound.volume = UserSettings.SoundVolume * localVolume;
    }
}
