/*
 * Drives the player's engine with a five-position lever whose view index runs from 2 to -2: two
 * power notches, coast, and two brake notches. The view raises "ChangeSpeedSwitch" and ChangeSpeed
 * maps its index to a state, while "BrakeSpeed" forces full brake. Each physics step then moves
 * engine.speed by the rule for the current state.
 */
using UnityEngine;

public class SwitchSlider : MonoBehaviour
{
    public enum StateSpeed
    {
        X2,
        X1,
        O,
        T1,
        T2

    }

    TrainEngine engine;
    SwitchSliderView view;
    public StateSpeed SpeedState;

    void Awake()
    {
        engine = GetComponent<TrainEngine>();
        // Only the player's engine gets the lever view. Any other train drops this component.
        if (Train.player.trainController == engine)
        {
            view = Resources.Load<SwitchSliderView>("InterfacePrefabs/SwitchSliderView");
            view = Instantiate(view);
            view.transform.SetParent(EndGameNextButton.Instance.GameCanvas.transform, false);
        }
        else
        {
            Destroy(this);
            Debug.LogError("Train" + gameObject.name + "can't use TrainSliderControls becose is not a player");
        }

      }

    private void OnEnable()
    {
        if (view)
        {
            view.Activate();
            EventAgregator.AddListener("BrakeSpeed", StopSpeed);
            EventAgregator.AddListener("ChangeSpeedSwitch", ChangeSpeed);
            // Listeners attach only when a view exists, so a train that drops this component
            // subscribes to nothing; enabling starts at full brake.
            SpeedState = StateSpeed.T2;
        }
    }

    private void OnDisable()
    {
        if (view)
        {
            view.Deactivate();
            EventAgregator.RemoveListener("BrakeSpeed", StopSpeed);
            EventAgregator.RemoveListener("ChangeSpeedSwitch", ChangeSpeed);
        }
    }

    void ChangeSpeed()
    {
        switch (view.currentSwitch)
        {
            case 2:
                SpeedState = StateSpeed.X2;
                break;
            case 1:
                SpeedState = StateSpeed.X1;
                // Only this notch also passes 0.1 to engine.ChangeSpeed.
                engine.ChangeSpeed(0.1f);
                break;
            case 0:
                SpeedState = StateSpeed.O;
                break;
            case -1:
                SpeedState = StateSpeed.T1;
                break;
            case -2:
                SpeedState = StateSpeed.T2;
                break;
            // Any index outside -2 to 2 falls back to full brake.
            default:
                SpeedState = StateSpeed.T2;
                break;
        }
    }

    private void FixedUpdate()
    {

        // Coast and the brake states write engine.vertical (0.5, 0.2, 0) and the power notches
        // keep the last value, so after T2 the rate is 0.25 and after coast or T1 it is 0.05.
        if (engine.vertical < 0.15f)
            engine.acceleration = 0.25f;
        else
            engine.acceleration = 0.05f;

        switch (SpeedState)
        {
            case StateSpeed.X2:
                // With rate 0.25 and a 0.02 s step the factor is 0.0025, so from 0 toward 72 (max
                // 80) speed gains 0.18.
                engine.speed = Mathf.Lerp(engine.speed, engine.maxSpeed * 0.9f, Time.deltaTime * 0.5f * engine.acceleration);
                break;
            case StateSpeed.X1:
                engine.speed = Mathf.Lerp(engine.speed, engine.maxSpeed * 0.65f, Time.deltaTime * 0.4f * engine.acceleration);
                break;
            case StateSpeed.O:
                if (engine.speed > 0)
                {
                    // The -= inside the argument lowers speed by Time.deltaTime*90 before Lerp
                    // runs, so the net drop is that amount times the factor: 1.8*0.001 = 0.0018 at
                    // 0.02 s and rate 0.05.
                    engine.speed = Mathf.Lerp(engine.speed, engine.speed -= (Time.deltaTime * 90), Time.deltaTime *  engine.acceleration); engine.vertical = 0.5f;
                }
                break;
            case StateSpeed.T1:
                if (engine.speed > 0)
                {
                    // Same pattern with 880, giving 17.6*0.001 = 0.0176 per step; anything under
                    // 0.2 is then snapped to zero.
                    engine.speed = Mathf.Lerp(engine.speed, engine.speed -= (Time.deltaTime * 880), Time.deltaTime *  engine.acceleration);
                }
                else
                    engine.speed = 0;
                if (engine.speed < 0.2f)
                    engine.speed = 0;
                engine.vertical = 0.2f;
                break;
            case StateSpeed.T2:
                if (engine.speed > 0)
                    engine.speed = Mathf.Lerp(engine.speed, 0, Time.deltaTime *  engine.acceleration);
                else
                    engine.speed = 0;
                engine.vertical = 0;
                if (engine.speed < 0.2f)
                    engine.speed = 0;
                break;

        }
    }

    /// <summary>
    /// The brake button sets full brake and moves the lever to it.
    /// </summary>
    void StopSpeed()
    {
        SpeedState = StateSpeed.T2;
        view.currentSwitch = -2;
        view.CheckColor();
    }
}
