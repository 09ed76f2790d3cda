/*
 * Collects the choices made before a level starts. A line item passes in the station list, train
 * and scene. The player cycles the departure station, which is saved to the SpawnStationPass pref.
 * The player then pays or picks a character mode, which plays the pre-game animation, and
 * StartGame loads the loading scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PreGameWindow : MonoBehaviour
{
    /// <summary>
    /// Set in OnEnable and cleared in OnDestroy. While the window is only disabled it stays set, so
    /// callers such as itemSimpleLine just check it for null.
    /// </summary>
    public static PreGameWindow Instance;

    public GameObject PreGameAnimation;

    public Text CurrentStationDeparture;

    private int departureIndex;

    private List<string> StationsPassangerMode = new List<string>();

    void OnEnable()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    public void StartPreGameAnimation()
    {
        PreGameAnimation.SetActive(true);
    }

    public void StartGame()
    {
        CustomLevelLoader.LoadLevel("loadingAsset");

        // An interval ad is attempted only when banners are not disabled and an IntervalAds
        // instance exists.
        if (!AMEvents.Ad.Banner.IsAdDisabled() && IntervalAds.Instance)
        {
            IntervalAds.Instance.TryShowAds();
        }
    }

    public void SetGamePlaySettings(List<string> inputStations, string selectedTrain, string selectedLevel)
    {
        Stats.LevelAsset = selectedLevel;

        Stats.SetGameTrain(selectedTrain);

        StationsPassangerMode = inputStations;

        // Needs at least one station: an empty list throws here. The selection is reset to the
        // first station, both in memory and in the pref.
        CurrentStationDeparture.text = Localizator.GetString(StationsPassangerMode[0]) ?? "";

        PlayerPrefsHelper.SetInt("SpawnStationPass", 0);

        departureIndex = 0;
    }

    /// <summary>
    /// Steps the index with wrap-around. With 3 stations, next from index 2 gives 0 and previous
    /// from 0 gives 2. The new index is then saved to SpawnStationPass.
    /// </summary>
    public void SelectStationPassenger(bool next)
    {
        if (next)
        {
            if (departureIndex < StationsPassangerMode.Count - 1)
            {
                departureIndex++;
            }
            else
            {
                departureIndex = 0;
            }

            CurrentStationDeparture.text = Localizator.GetString(StationsPassangerMode[departureIndex]) ?? "";
        }
        else
        {
            if (departureIndex > 0)
            {
                departureIndex--;
            }
            else
            {
                departureIndex = StationsPassangerMode.Count - 1;
            }

            CurrentStationDeparture.text = Localizator.GetString(StationsPassangerMode[departureIndex]) ?? "";
        }

        PlayerPrefsHelper.SetInt("SpawnStationPass", departureIndex);
    }

    /// <summary>
    /// Costs 50 gold, sets CharacterMode to 1 and plays the animation. With less than 50 gold
    /// nothing changes; TryPaySilver does the same with silver.
    /// </summary>
    public void TryPayGold()
    {
        if (Stats.Gold >= 50)
        {
            Stats.Gold -= 50;

            Stats.CharacterMode = 1;

            StartPreGameAnimation();
        }
    }

    public void TryPaySilver()
    {
        if (Stats.Silver >= 50)
        {
            Stats.Silver -= 50;

            Stats.CharacterMode = 1;

            StartPreGameAnimation();
        }
    }

    public void SetCharacterMode(int mode)
    {
        Stats.CharacterMode = mode;
    }
}
