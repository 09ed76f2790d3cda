/*
 * Steps the menu through StartScreen, Garage, Map and Loading. PlayButton moves forward, loading
 * the "game" scene from Map, and BackButton moves one step back. ChangeMode shows the widget for
 * the current mode and refreshes the play and buy buttons. The ChooseTrainN and ChooseLevelN
 * handlers forward a fixed index to the DepoController and dim the matching button.
 * UpdatePlayBuyButton shows play for an available train or level and otherwise shows buy with its
 * price.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public enum MenuMode { StartScreen, Garage, Map, Loading }

    public MenuMode mode;

    public UILabel buyLabel;
    public UIWidget buyButton;
    public UIWidget playButton;
    public UIWidget loading;
    public UIWidget garage;
    public UIWidget map;
    public UIWidget startScreen;

    public UIButton[] garageButtons;
    public UIButton[] mapButtons;

    [HideInInspector]
    public DepoController depo;

    void Start()
    {
        // depo must be found before the ChooseTrain0 and ChooseLevel0 calls, which use it.
        depo = FindObjectOfType<DepoController>();
        ChangeMode(MenuMode.StartScreen);
        ChooseTrain0();
        ChooseLevel0();
        UpdatePlayBuyButton();
    }

    void Update()
    {
    }

    void ChangeMode(MenuMode newMode)
    {
        mode = newMode;
        garage.gameObject.SetActive(mode == MenuMode.Garage);
        map.gameObject.SetActive(mode == MenuMode.Map);
        startScreen.gameObject.SetActive(mode == MenuMode.StartScreen);
        loading.gameObject.SetActive(mode == MenuMode.Loading);
        // The loading widget stays active in every mode; only its alpha, 1 in Loading and 0
        // otherwise, shows or hides it.
        loading.gameObject.SetActive(true);
        loading.alpha = (mode == MenuMode.Loading) ? 1 : 0;
        
        UpdatePlayBuyButton();
    }

    void UpdatePlayBuyButton()
    {
        if (mode == MenuMode.Garage)
        {
            if (Stats.IsTrainAvailable(depo.currentTrainNum))
            {
                playButton.gameObject.SetActive(true);
                buyButton.gameObject.SetActive(false);
            }
            else
            {
                playButton.gameObject.SetActive(false);
                buyButton.gameObject.SetActive(true);
                // Prices are indexed by the current train number, so trainPrices needs an entry
                // for each selectable train; the same holds for levelPrices below.
                buyLabel.text = "" + depo.trainPrices[depo.currentTrainNum];
            }
        }
        else if (mode == MenuMode.Map)
        {
            if (Stats.IsLevelAvailable(depo.currentLevelNum))
            {
                playButton.gameObject.SetActive(true);
                buyButton.gameObject.SetActive(false);
            }
            else
            {
                playButton.gameObject.SetActive(false);
                buyButton.gameObject.SetActive(true);
                buyLabel.text = "" + depo.levelPrices[depo.currentLevelNum];
            }
        }
        else
        {
            // StartScreen and Loading show neither button.
            buyButton.gameObject.SetActive(false);
            playButton.gameObject.SetActive(false);
        }
    }

    public void PlayButton()
    {
        SoundPlayer.Instance.PlayClick();

        if (mode == MenuMode.StartScreen)
        {
            ChangeMode(MenuMode.Garage);
        }
        else if (mode == MenuMode.Garage)
        {
            ChangeMode(MenuMode.Map);
        }
        else if (mode == MenuMode.Map)
        {
            ChangeMode(MenuMode.Loading);
            CustomLevelLoader.LoadLevel("game");
        }
        
    }

    public void BackButton()
    {
        SoundPlayer.Instance.PlayClick();

        // StartScreen and Loading have no previous step, so the button does nothing there.
        if (mode == MenuMode.Garage)
        {
            ChangeMode(MenuMode.StartScreen);
        }
        else if (mode == MenuMode.Map)
        {
            ChangeMode(MenuMode.Garage);
        }
    }

    public void BuyButton()
    {
        SoundPlayer.Instance.PlayClick();

        if (mode == MenuMode.Garage)
        {
            depo.BuyTrain(depo.currentTrainNum);
        }
        else if (mode == MenuMode.Map)
        {
            depo.BuyLevel(depo.currentLevelNum);
        }
        // Re-reads availability so the buttons reflect the result of the purchase.
        UpdatePlayBuyButton();
    }

    void SelectTrain(int i)
    {
        SoundPlayer.Instance.PlayClick();

        // All buttons go back to full alpha, then the chosen one is set to 0.5 to mark it.
        foreach (UIButton b in garageButtons)
        {
            b.defaultColor = new Color(b.defaultColor.r, b.defaultColor.g, b.defaultColor.b, 1);
        }
        garageButtons[i].defaultColor = new Color(garageButtons[i].defaultColor.r, garageButtons[i].defaultColor.g, garageButtons[i].defaultColor.b, .5f);
    }

    void SelectLevel(int i)
    {
        SoundPlayer.Instance.PlayClick();

        foreach (UIButton b in mapButtons)
        {
            b.defaultColor = new Color(b.defaultColor.r, b.defaultColor.g, b.defaultColor.b, 1);
        }
        mapButtons[i].defaultColor = new Color(mapButtons[i].defaultColor.r, mapButtons[i].defaultColor.g, mapButtons[i].defaultColor.b, .5f);
    }

    /// <summary>
    /// Each ChooseTrainN and ChooseLevelN handler selects the fixed index N, refreshes the buttons
    /// and plays the click through SelectTrain or SelectLevel.
    /// </summary>
    public void ChooseTrain0()
    {
        depo.ChooseTrain(0);
        UpdatePlayBuyButton();
        SelectTrain(0);
    }

    public void ChooseTrain1()
    {
        depo.ChooseTrain(1);
        UpdatePlayBuyButton();
        SelectTrain(1);
    }

    public void ChooseTrain2()
    {
        depo.ChooseTrain(2);
        UpdatePlayBuyButton();
        SelectTrain(2);
    }

    public void ChooseLevel0()
    {
        depo.ChooseLevel(0);
        UpdatePlayBuyButton();
        SelectLevel(0);
    }

    public void ChooseLevel1()
    {
        depo.ChooseLevel(1);
        UpdatePlayBuyButton();
        SelectLevel(1);
    }

    public void ChooseLevel2()
    {
        depo.ChooseLevel(2);
        UpdatePlayBuyButton();
        SelectLevel(2);
    }

}
