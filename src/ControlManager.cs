/*
 * Chooses and switches a train's driving component, which is one of two sliders, a lever or
 * autopilot, each a separate component on the same object. Start waits until play can begin, then
 * restores the player's saved choice or puts any other train on autopilot. The settings panel can
 * change the player's mode later. SetControlsType disables the active component, enables or adds
 * the requested one, and reports the new type to listeners.
 */
using UnityEngine;

public class ControlManager : MonoBehaviour
{
    public enum ControlsType
    {
        StandartSlider,
        FixedSlider,
        SwitchSlider,
        Autopilot
    }

    [SerializeField]
    ControlsType controlsType;
    MonoBehaviour curentControls;

    TrainSliderControls standartController;
    TrainFixedSliderControls fixedController;
    SwitchSlider switchController;
    AutopilotController autopilotController;

    /// <summary>
    /// Starts as an empty delegate so SetControlsType can invoke it when nothing has subscribed.
    /// </summary>
    public System.Action<ControlsType> onControlsChanged = (ControlsType type) => { };
   
    MainTrain train;


    System.Collections.IEnumerator Start()
    {
        // In CharacterMode 0, control waits for the first cutscene to end or, with no cutscene,
        // for the player train and its inside camera to be active.
        if (Stats.CharacterMode == 0)
        {
            if (StartCutScene.Instance != null)
            {
                while (!StartCutScene.Instance.end1stCut)
                {
                    yield return null;
                }
            }
            else
            {
                while (Train.player == null)
                {
                    yield return null;
                }

                while (!(Train.player.trainUserController.camInside.gameObject.activeInHierarchy))
                {
                    yield return null;
                }
            }
        }

        if (!train)
        {
            train = GetComponent<MainTrain>();
        }

        if (train.isPlayer)
        {
            // A saved 1 restores autopilot; any other value picks the manual mode from the speed
            // type, as the autopilot button does.
            if (PlayerPrefsHelper.GetInt("Autopilot") == 1)
            {
                SetControlsType(ControlsType.Autopilot);
            }
            else
            {
                
                SetControlsType(Stats.GetTypeSpeed() == "GradSpeed" ? ControlsType.FixedSlider : ControlsType.StandartSlider);
            }
        }
        else
        {
            SetControlsType(ControlsType.Autopilot);
        }
    }

    private void OnEnable()
    {
        if (!train)
        {
            train = GetComponent<MainTrain>();
        }

        if (train.isPlayer)
        {
            GameSettingPanel.onChangeControlls += SetControlsType;
        }
    }

    private void OnDisable()
    {
        if (train.isPlayer)
        {
            GameSettingPanel.onChangeControlls -= SetControlsType;
        }
    }

    public ControlsType GetControlsType()
    {
        return controlsType;
    }

    public void SetControlsType(ControlsType type)
    {
        // Each component is added once, on first use, and reused afterwards; AddComponent creates
        // it enabled, so only reused ones need enabling. Choosing the current type again disables
        // and re-enables the same component, which reruns its OnDisable and OnEnable.
        if (curentControls)
            curentControls.enabled = false;
        controlsType = type;
        if (controlsType == ControlsType.StandartSlider)
        {
            if (standartController != null)
            {
                curentControls = standartController;
                standartController.enabled = true;
            }
            else
            {
                standartController = gameObject.AddComponent<TrainSliderControls>();
                curentControls = standartController;
            }
        }

        if (controlsType == ControlsType.FixedSlider)
        {
            if (fixedController != null)
            {
                curentControls  = fixedController;
                fixedController.enabled = true;
            }
            else
            {
                fixedController = gameObject.AddComponent<TrainFixedSliderControls>();
                curentControls = fixedController;
            }
        }

        if (controlsType == ControlsType.SwitchSlider)
        {
            if (switchController != null)
            {
                curentControls = switchController;
                switchController.enabled = true;
            }
            else
            {
                switchController = gameObject.AddComponent<SwitchSlider>();
                curentControls = switchController;
            }
        }

        if (controlsType == ControlsType.Autopilot)
        {
          
            if (autopilotController != null)
            {
                curentControls = autopilotController;
                autopilotController.enabled = true;
            }
            else
            {
                autopilotController = gameObject.AddComponent<AutopilotController>();
                curentControls = autopilotController;
            }
            
        }
        // Fires after the switch, so listeners such as the autopilot button see the new component
        // already active.
        onControlsChanged(controlsType);
    }

   
   


}
