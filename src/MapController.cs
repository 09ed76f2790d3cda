/*
 * Drives the line-selection map screen. NumLine is the shared state: NextMap, PrevMap and
 * ManualSelect change it and call SelectLine, which wraps it into range, highlights that line's
 * point, pans the map and fills the info panel. It then shows the lock or access state from
 * Stats.Level against each line's TargetLevel. Line index 4 ("game4") also needs a purchase,
 * stored as a PlayerPrefs flag and bought with gold or silver. The class also keeps the passenger
 * departure station, charges tokens for passenger runs, and has StartGame store the train and
 * scene name before loading "loadingAsset".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using AMEvents;

public class MapController : MonoBehaviour
{
    /// <summary>
    /// Assigned in OnEnable, so it points at the most recently enabled instance.
    /// </summary>
    public static MapController Instance;
    public TweenScale MapContainerTween;
    public float MaxScale;
    public float MinScale;
    /// <summary>
    /// Zoom step that Scale adds or subtracts per call.
    /// </summary>
    public float Koef;
    /// <summary>
    /// Blocks a new zoom while one is running. Scale sets it to true, and Stop is the only method
    /// here that clears it.
    /// </summary>
    public bool Working;
    public GameObject AccessButton;
    public GameObject LockContent;
    public Text LineName;
    public Text StationNum;
    public Text PassangersTraffic;
    public Text LenghtLine;
    public Image[] PhotosLine;
    public Text LockText;
    public GameObject[] LinesUI;
    [Header("Лист классов информаций о линиях:")]
    public LineInfoMenu[] LinesInfo;
    /// <summary>
    /// Index used together across LinesInfo, LinesUI, TweenLinePoint and LinesTween, so those
    /// arrays must line up entry by entry.
    /// </summary>
    public int NumLine;
    public GameObject VipObject;
    public GameObject[] ActiveLines;
    public GameObject[] NonActiveLines;
    public TweenScale[] TweenLinePoint;
    public TweenTransform TweenMap;
    public Transform[] LinesTween;
    public GameObject PreGameAnimation;
    public GameObject InfoLineObject;
    public GameObject ComingSoon;
    public GameObject BuyRoutePanel;
    public GameObject AccessContainer;
    /// <summary>
    /// Built as "game" plus the line index. StartGame copies it into Stats.LevelAsset.
    /// </summary>
    public string nameScene;
    /// <summary>
    /// Lets the first SelectLine call (from OnEnable) skip the pan animation. Every later call pans
    /// the map.
    /// </summary>
    private bool selectedOnce;

    public int PriceMapSilver;
    public int PriceMapGold;
    public int PriceSilverToken;
    public int PriceGoldToken;
    public Transform fromPoint;
    public Text CurrentStationDeparture;
    public LineInfoMenu CurrentLine;
    /// <summary>
    /// Index into CurrentLine.NameStations. It is persisted as "SpawnStationPass" each time it
    /// changes.
    /// </summary>
    private int CurStationPassenger;
    public GameObject SilverPayPassanger;
    public GameObject GoldPayPassanger;

    void OnEnable()
    {
        Instance = this;
        // Reapplies the stored NumLine each time the screen is shown, and sets Instance first so
        // other code can reach this controller.
        SelectLine(NumLine);
        CheckLevel();
    }

    // Use this for initialization
    void Start()
    {
        nameScene = "game" + NumLine;
    }

    public void NextMap()
    {
        NumLine++;
        SelectLine(NumLine);
    }

    public void PrevMap()
    {
        NumLine--;
        SelectLine(NumLine);
    }

    void SelectLine(int inputNum)
    {
        // Only a single step out of range wraps. With 6 lines, 6 becomes 0 and -1 becomes 5, but
        // ManualSelect(9) also lands on 0 rather than 3.
        if (inputNum >= LinesInfo.Length)
        {
            inputNum = 0;
        }
        if (inputNum < 0)
        {
            inputNum = LinesInfo.Length - 1;
        }
        NumLine = inputNum;

        // Reverses every point highlight, then restarts only the selected one, so exactly one
        // point ends up highlighted.
        foreach (TweenScale t in TweenLinePoint)
        {
            t.PlayReverse();
        }
        TweenLinePoint[inputNum].ResetToBeginning();
        TweenLinePoint[inputNum].PlayForward();

        if (selectedOnce)
        {
            ChangeTransform();
        }
        else
        {
            selectedOnce = true;
        }


        nameScene = "game" + inputNum;
        // A line is open once Stats.Level reaches its TargetLevel. The lock text shows TargetLevel
        // + 1, so a TargetLevel of 4 displays 5.
        if (Stats.Level >= LinesInfo[inputNum].TargetLevel)
        {
            AccessButton.SetActive(true);
            LockContent.SetActive(false);
        }
        else
        {
            LockText.text = string.Empty + string.Format(Localizator.GetString("block"), LinesInfo[inputNum].TargetLevel + 1);
            AccessButton.SetActive(false);
            LockContent.SetActive(true);
        }

        // LinesUI must have at least as many entries as LinesInfo, or indexing by NumLine fails
        // for the last lines.
        foreach (GameObject g in LinesUI)
        {
            g.SetActive(false);
        }
        LinesUI[NumLine].SetActive(true);
        LoadInfo();
        // CheckLevel resets AccessContainer to shown and BuyRoutePanel to hidden. The paid-map
        // check must therefore run after it, or the buy panel would be hidden again.
        CheckLevel();

        if (nameScene == "game4")
        {
            if (Stats.Level >= LinesInfo[4].TargetLevel)
            {
                CheckPaidMap();
            }
        }
    }

    public void LoadInfo()
    {
        LineName.text = Localizator.GetString(LinesInfo[NumLine].NameLineKey);
        StationNum.text = string.Empty + LinesInfo[NumLine].NumStations + " " +Localizator.GetString("ss_stations");
        PassangersTraffic.text = string.Empty + LinesInfo[NumLine].PassangersTraffic + " " + Localizator.GetString("ss_pass");
        LenghtLine.text = string.Empty + LinesInfo[NumLine].LenghtLine + " km";
        // Every LinesInfo entry needs at least two PhotosStation sprites.
        PhotosLine[0].sprite = LinesInfo[NumLine].PhotosStation[0];
        PhotosLine[1].sprite = LinesInfo[NumLine].PhotosStation[1];

        // Lines with index 5 and above show the "coming soon" panel instead of the info block.
        if (NumLine > 4)
        {
            ComingSoon.SetActive(true);
            InfoLineObject.SetActive(false);
        }
        else
        {
            ComingSoon.SetActive(false);
            InfoLineObject.SetActive(true);
        }
    }

    public void Scale(bool plus)
    {
        if (!Working)
        {
            if (plus)
            {
                // The start value comes from the tween's last target, not from the live transform.
                // Example: to.x = 1, Koef = 0.25 and MaxScale = 1.5 gives 1.25, then 1.5, and the
                // next step (1.75) is refused.
                float newScale = MapContainerTween.to.x;
                float oldScale = newScale;

                newScale += Koef;
                if (newScale <= MaxScale)
                {
                    Working = true;
                    MapContainerTween.to = new Vector3(newScale, newScale, newScale);
                    MapContainerTween.from = new Vector3(oldScale, oldScale, oldScale);
                    MapContainerTween.ResetToBeginning();
                    MapContainerTween.PlayForward();
                }
            }
            else
            {
                float newScale = MapContainerTween.to.x;
                float oldScale = newScale;

                // Zooming out is bounded by MinScale in the same way. A step that would go below
                // it does nothing and leaves Working false.
                newScale -= Koef;
                if (newScale >= MinScale)
                {
                    Working = true;
                    MapContainerTween.to = new Vector3(newScale, newScale, newScale);
                    MapContainerTween.from = new Vector3(oldScale, oldScale, oldScale);
                    MapContainerTween.ResetToBeginning();
                    MapContainerTween.PlayForward();
                }
            }
        }


    }

    public void Stop()
    {
        Working = false;
    }

    public void CheckLevel()
    {
        AccessContainer.SetActive(true);
        BuyRoutePanel.SetActive(false);
        int inputLevel = Stats.Level;


        // This only ever turns lines on. A line already shown as active is never put back to
        // locked. LinesInfo needs at least 6 entries, and ActiveLines and NonActiveLines at least
        // 5.
        if (inputLevel >= LinesInfo[1].TargetLevel)
        {
            ActiveLines[0].SetActive(true);
            NonActiveLines[0].SetActive(false);
        }
      
        if (inputLevel >= LinesInfo[2].TargetLevel)
        {
            ActiveLines[1].SetActive(true);
            NonActiveLines[1].SetActive(false);
        }
    

        if (inputLevel >= LinesInfo[3].TargetLevel)
        {
            ActiveLines[2].SetActive(true);
            NonActiveLines[2].SetActive(false);
        }
      
        if (inputLevel >= LinesInfo[4].TargetLevel)
        {
            ActiveLines[3].SetActive(true);
            NonActiveLines[3].SetActive(false);
        }
     
        if (inputLevel >= LinesInfo[5].TargetLevel)
        {
            ActiveLines[4].SetActive(true);
            NonActiveLines[4].SetActive(false);
        }
       
    }

    public void StartPreGameAnimation()
    {
        PreGameAnimation.SetActive(true);
    }

    public void StartGame()
    {
        // The music hook is optional, so the null check lets the game start without it.
        if (NYMusic.Instance != null)
        {
            NYMusic.Instance.game = true;
            NYMusic.Instance.CheckTrainBeforeStart();
        }
        // Stores the chosen train and scene before the load call, because the loading scene reads
        // them from Stats.
        Stats.SetGameTrain(TrainsManagerInterface.Instance.NameTrain);
        Stats.LevelAsset = nameScene;
        CustomLevelLoader.LoadLevel("loadingAsset");

        // The interstitial is requested after the level load has been started, and only when ads
        // are not disabled.
        if (!AMEvents.Ad.Banner.IsAdDisabled())
        {
            AMEvents.Ad.Interstitial.Show();
            AnalyticsGame.ShowADS();
        }
    }

    public void ChangeTransform()
    {
        int oldNum = NumLine;
        oldNum = NumLine - 1;

        if (oldNum < 0)
        {
            oldNum = LinesUI.Length - 1;
        }

        if (oldNum > LinesUI.Length - 1)
        {
            oldNum = 0;
        }

        // Copies the map's current position and scale into fromPoint, so the pan starts from where
        // the map is now, even if a previous pan was interrupted.
        fromPoint.transform.position = TweenMap.gameObject.transform.position;
        fromPoint.transform.localScale = TweenMap.gameObject.transform.localScale;

        TweenMap.from = fromPoint;
        TweenMap.to = LinesTween[NumLine];

        TweenMap.ResetToBeginning();
        TweenMap.PlayForward();
    }

    /// <summary>
    /// Sets both ends of the zoom tween to the map's current scale, so the next Scale step starts
    /// from the real scale instead of a stale target.
    /// </summary>
    public void UpdateScaleInfo()
    {
        MapContainerTween.from = TweenMap.gameObject.transform.localScale;
        MapContainerTween.to = TweenMap.gameObject.transform.localScale;
    }

    public void ManualSelect(int inputNum)
    {
        NumLine = inputNum;
        SelectLine(NumLine);
    }

    void CheckPaidMap()
    {
        // Only the existence of the key is checked, not its stored value.
        if (PlayerPrefsHelper.HasKey("PaidMap_game4"))
        {
            AccessContainer.SetActive(true);
            BuyRoutePanel.SetActive(false);
        }
        else
        {
            AccessContainer.SetActive(false);
            BuyRoutePanel.SetActive(true);
        }
    }

    public void BuyGold()
    {
        if (Stats.Gold >= PriceMapGold)
        {
            // The price is deducted before the flag is saved. A failed check only plays the
            // negative sound and changes nothing.
            Stats.Gold -= PriceMapGold;
            ShopSubway.Instance.AnimationCoins();
            PlayerPrefsHelper.SetBool("PaidMap_game4", true);
            AccessContainer.SetActive(true);
            BuyRoutePanel.SetActive(false);
        }
        else
        {
            SoundPlayer.Instance.Play("ticket_negative");
        }
    }

    public void BuySilver()
    {
        if (Stats.Silver >= PriceMapSilver)
        {
            Stats.Silver -= PriceMapSilver;
            ShopSubway.Instance.AnimationCoins();
            PlayerPrefsHelper.SetBool("PaidMap_game4", true);
            AccessContainer.SetActive(true);
            BuyRoutePanel.SetActive(false);
            SoundPlayer.Instance.Play("cashier");
           
        }
        else
        {
            SoundPlayer.Instance.Play("ticket_negative");
        }
    }

    public void SelectStationPassenger(bool next)
    {
        if (next)
        {
            // Wraps in both directions. With 5 stations, "next" from index 4 goes to 0 and
            // "previous" from 0 goes to 4. CurrentLine must already be set by SetLineStations or
            // SetInAppLineStations.
            if (CurStationPassenger < CurrentLine.NameStations.Length - 1)
            {
                CurStationPassenger += 1;
            }
            else
            {
                CurStationPassenger = 0;
            }
            CurrentStationDeparture.text = string.Empty + Localizator.GetString(CurrentLine.NameStations[CurStationPassenger]);
        }
        else
        {
            if (CurStationPassenger > 0)
            {
                CurStationPassenger -= 1;
            }
            else
            {
                CurStationPassenger = CurrentLine.NameStations.Length - 1;
            }
            CurrentStationDeparture.text = string.Empty + Localizator.GetString(CurrentLine.NameStations[CurStationPassenger]);
        }
        PlayerPrefsHelper.SetInt("SpawnStationPass", CurStationPassenger);
    }

    public void SetLineStations()
    {
        // Takes the line currently selected on the map and resets the departure station to its
        // first entry.
        CurrentLine = LinesInfo[NumLine];
        CurrentStationDeparture.text = string.Empty + Localizator.GetString(CurrentLine.NameStations[0]);
        PlayerPrefsHelper.SetInt("SpawnStationPass", 0);
        CurStationPassenger = 0;
    }

    /// <summary>
    /// As SetLineStations, for a line that SimpleLineSelector has already put in CurrentLine.
    /// </summary>
    public void SetInAppLineStations()
    {
        CurrentStationDeparture.text = string.Empty + Localizator.GetString(CurrentLine.NameStations[0]);
        PlayerPrefsHelper.SetInt("SpawnStationPass", 0);
        CurStationPassenger = 0;
    }

    /// <summary>
    /// Machinist mode is stored as 0 and passenger mode as 1.
    /// </summary>
    public void SetMode(bool Machinist)
    {
        if (Machinist)
        {
            Stats.CharacterMode = 0;
        }
        else
        {
            Stats.CharacterMode = 1;
        }
    }

    public void TryPaidSilverPassanger()
    {
        // On success the token is charged and passenger mode is set before analytics logs the run
        // type. On failure the pay button's tween is replayed as feedback.
        if (Stats.Silver >= PriceSilverToken)
        {
            Stats.Silver -= PriceSilverToken;
            ShopSubway.Instance.AnimationCoins();
            SoundPlayer.Instance.Play("turnstile2");
            StartPreGameAnimation();
            SetMode(false);
            AnalyticsGame.StartPassangerLevel("silver");
        }
        else
        {
            SoundPlayer.Instance.Play("ticket_negative");
            SilverPayPassanger.GetComponent<UITweener>().ResetToBeginning();
            SilverPayPassanger.GetComponent<UITweener>().PlayForward();
        }
    }

    public void TryPaidGoldPassanger()
    {
        if (Stats.Gold >= PriceGoldToken)
        {
            Stats.Gold -= PriceGoldToken;
            ShopSubway.Instance.AnimationCoins();
            SoundPlayer.Instance.Play("turnstile2");
            StartPreGameAnimation();
            SetMode(false);
            AnalyticsGame.StartPassangerLevel("gold");
        }
        else
        {
            SoundPlayer.Instance.Play("ticket_negative");
            GoldPayPassanger.GetComponent<UITweener>().ResetToBeginning();
            GoldPayPassanger.GetComponent<UITweener>().PlayForward();
            // Unlike the silver path, running short of gold also opens the shop.
            ShopSubway.Instance.OpenShop();
        }
    }
}
