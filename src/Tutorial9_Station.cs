/*
 * Tutorial step for stopping at a station. Activate listens for EnterStation, and on arrival time
 * freezes and the first hint shows. Clicking the hint switches to autopilot, resumes time, hides
 * the door images and waits for CloseDoors. CloseDoors restores slider controls and door images
 * and shows the second hint, whose click ends the step through Deactivate.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorial9_Station : baseTutorial
{
    public GameObject tutorUI_1;
    public GameObject tutorUI_2;

    public Button autopilotBtn;
    public GameObject handleSlider;
    public GameObject breakButton;

    public Image[] doorsImg;

    public IKTutorialMachinist ikMachinist;

    private void OnDisable()
    {
        EventAgregator.RemoveListener("EnterStation", EnterStation);
        EventAgregator.RemoveListener("CloseDoors", CloseDoors);
    }

    public override void Activate()
    {
        EventAgregator.AddListener("EnterStation", EnterStation);
        base.Activate();
        ikMachinist = FindObjectOfType<IKTutorialMachinist>();
    }

    public override void Deactivate()
    {
        base.Deactivate();
    }

    private void EnterStation()
    {
        tutorUI_1.SetActive(true);
        ikMachinist.isIKActive = true;
        tutorUI_1.GetComponent<Button>().onClick.AddListener(OnUiClick);
        handleSlider.SetActive(false);

        // At timeScale 0 the game stops until the hint is clicked, while UI buttons still respond.
        Time.timeScale = 0;
    }

    private void OnUiClick()
    {
        tutorUI_1.SetActive(false);
        Train.player.controlManager.SetControlsType(ControlManager.ControlsType.Autopilot);

        // CloseDoors is subscribed only now, so doors that close before the click are ignored.
        // EnterStation is dropped so a later station does not replay the hint.
        EventAgregator.AddListener("CloseDoors", CloseDoors);
        EventAgregator.RemoveListener("EnterStation", EnterStation);

        foreach (Image img in doorsImg)
        {
            img.enabled = false;
        }
        autopilotBtn.gameObject.SetActive(true);
        autopilotBtn.enabled = false;
        Time.timeScale = 1;
    }

    private void CloseDoors()
    {
        foreach (Image img in doorsImg)
        {
            img.enabled = true;
        }
        autopilotBtn.gameObject.SetActive(false);
        autopilotBtn.enabled = true;

        Train.player.controlManager.SetControlsType(ControlManager.ControlsType.StandartSlider);

        tutorUI_2.SetActive(true);
        handleSlider.SetActive(true);
        tutorUI_2.GetComponent<Button>().onClick.AddListener(OnUiClick2);
        EventAgregator.RemoveListener("CloseDoors", CloseDoors);
        ikMachinist.isIKActive = false;
    }

    private void OnUiClick2()
    {
        tutorUI_2.SetActive(false);

        Deactivate();
    }

}
