/*
 * Toggles the player train between autopilot and manual control from a UI button. The button shows
 * one of four sprites, chosen by the current mode and by whether the language is Russian. Start
 * subscribes to the control manager's change event and paints the button once for the mode already
 * set, so the sprite follows a switch made anywhere. Click flips the mode and saves it under
 * "Autopilot", and the "BrakeSpeed" event turns autopilot off through the same Click path.
 */
using UnityEngine;
using UnityEngine.UI;


public class AutopilotBtn : MonoBehaviour
{
    Button autopilotBtn;
    [SerializeField]
    Sprite autopilotEnable;
    [SerializeField]
    Sprite autopilotDisable;

    [SerializeField]
    Sprite autopilotEnableRu;
    [SerializeField]
    Sprite autopilotDisableRu;

    void Start()
    {
        autopilotBtn = GetComponent<Button>();
        Train.player.controlManager.onControlsChanged += CheckAutopilotEnable;
        CheckAutopilotEnable(Train.player.controlManager.GetControlsType());
    }

    void CheckAutopilotEnable(ControlManager.ControlsType type)
    {
        if (type == ControlManager.ControlsType.Autopilot)
        {
            if (Localizator.defaultLanguage == SystemLanguage.Russian)
                autopilotBtn.image.sprite = autopilotEnableRu;
            else
                autopilotBtn.image.sprite = autopilotEnable;
        }
        else
        {
            if (Localizator.defaultLanguage == SystemLanguage.Russian)
                autopilotBtn.image.sprite = autopilotDisableRu;
            else
                autopilotBtn.image.sprite = autopilotDisable;
        }
    }

    public void Click()
    {
        if (Train.player.controlManager.GetControlsType() == ControlManager.ControlsType.Autopilot)
        {
            // Leaving autopilot picks the same manual mode as the control manager's start-up rule:
            // FixedSlider when the speed type is "GradSpeed", otherwise StandartSlider.
            Train.player.controlManager.SetControlsType(Stats.GetTypeSpeed() == "GradSpeed" ? ControlManager.ControlsType.FixedSlider : ControlManager.ControlsType.StandartSlider);
            PlayerPrefsHelper.SetInt("Autopilot", 0);
            SoundPlayer.Instance.Play("CloseAuto");
        }
        else
        {
            Train.player.controlManager.SetControlsType(ControlManager.ControlsType.Autopilot);
            PlayerPrefsHelper.SetInt("Autopilot", 1);
            SoundPlayer.Instance.Play("OpenAuto");
        }
    }

    private void OnEnable()
    {
        EventAgregator.AddListener("BrakeSpeed", TryOff);
    }

    private void OnDisable()
    {
        EventAgregator.RemoveListener("BrakeSpeed", TryOff);
    }

    void TryOff()
    {
        // Reads the saved preference rather than the live mode, so braking switches modes only
        // when autopilot was last saved as on.
        if (PlayerPrefsHelper.GetInt("Autopilot") == 1)
        {
           
            Click();
        }
    }
    
}
