/*
 * Runs the newer menu with a start, garage and map screen, one active at a time. Screen state is
 * read from each screen's activeSelf, and Update polls Return and Escape and refreshes the play
 * and buy buttons every frame. EnableTrain and EnableMap show one model or map and forward the
 * index to the DepoController. Play goes from garage to map and then loads the "game" scene, while
 * free mac builds skip both screens from OnStartGame.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewMainMenu : MonoBehaviour
{
    public GameObject startScreen;
    public GameObject garageScreen;
    public GameObject mapScreen;

    public GameObject[] trains;

    public GameObject[] maps;

    public DepoController depo;
    public GameObject play;
    public GameObject buy;
    public Text buyText;

    public int currentTrain;
    public int currentLevel;

    public bool freeVersion;

    public void EnableScreen(GameObject screen)
    {
        startScreen.SetActive(false);
        garageScreen.SetActive(false);
        mapScreen.SetActive(false);

        screen.SetActive(true);
    }

    public void EnableTrain(int num)
    {
        currentTrain = num;

        for (int i = 0; i < trains.Length; i++)
        {
            trains[i].SetActive(i == num);
        }

        depo.ChooseTrain(num);
    }

    public void EnableMap(int num)
    {
        currentLevel = num;

        for (int i = 0; i < maps.Length; i++)
        {
            maps[i].SetActive(i == num);
        }

        depo.ChooseLevel(num);
    }

    // Use this for initialization
    void Start()
    {
        // Replaces any depo set in the inspector with the first DepoController found in the scene.
        depo = FindObjectOfType<DepoController>();
        EnableScreen(startScreen);
        EnableTrain(0);
        EnableMap(0);

        freeVersion = (AMConfigsParser.AMBuildParamsInside.platform == "mac" && AMConfigsParser.AMBuildParamsInside.payment == "free");
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            if (startScreen.activeSelf) EnableScreen(garageScreen);
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape steps back one screen, and quits the application from the start screen.
            if (startScreen.activeSelf) Application.Quit();
            else if (garageScreen.activeSelf) EnableScreen(startScreen);
            else if (mapScreen.activeSelf) EnableScreen(garageScreen);
        }

        UpdatePlayBuy();
    }

    void UpdatePlayBuy()
    {
        if (startScreen.activeSelf)
        {
            play.SetActive(false);
            buy.SetActive(false);
        }

        if (garageScreen.activeSelf)
        {
            if(Stats.IsTrainAvailable(currentTrain))
            {
                play.SetActive(true);
                buy.SetActive(false);
            } else {
                // Prices come from depo.trainPrices indexed by currentTrain, so the array needs an
                // entry for every train the garage can show.
                buyText.text = "" + depo.trainPrices[currentTrain];
                buy.SetActive(true);
                play.SetActive(false);
            }
        }

        if (mapScreen.activeSelf)
        {
            if (Stats.IsLevelAvailable(currentLevel))
            {
                play.SetActive(true);
                buy.SetActive(false);
            }
            else
            {
                buyText.text = "" + depo.levelPrices[currentLevel];
                buy.SetActive(true);
                play.SetActive(false);
            }
        }
    }

    public void Buy()
    {
        // No refresh is needed here, since Update calls UpdatePlayBuy every frame.
        if (garageScreen.activeSelf) depo.BuyTrain(currentTrain);
        else if (mapScreen.activeSelf) depo.BuyLevel(currentLevel);
    }

    public void Play()
    {
        if (garageScreen.activeSelf)
        {
            // Play moves from garage to map and from map to the "game" scene; it does nothing on
            // the start screen.
            depo.ChooseTrain(currentTrain);
            EnableScreen(mapScreen);
        }
        else if (mapScreen.activeSelf)
        {
            depo.ChooseLevel(currentLevel);
            CustomLevelLoader.LoadLevel("game");

        }
    }

    public void OnStartGame()
    {
        SoundPlayer.Instance.PlayClick();

        if (freeVersion)
        {
            // The free build bypasses garage and map entirely, setting currentSpawner to -1 before
            // loading the game.
            TrainSpawnManager.currentSpawner = -1;
            CustomLevelLoader.LoadLevel("game");
        }
        else
        {
            EnableScreen(garageScreen);
        }
    }
}
