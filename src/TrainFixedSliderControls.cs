/*
 * Drives the player's engine from a slider whose notch, reported by its FixedSlider, picks one of
 * five states. The view is made in Start. On each physics step the slider value is copied to
 * engine.vertical, the response rate is set, and engine.speed moves by the rule for the current
 * notch.
 */
using UnityEngine;

public class TrainFixedSliderControls : MonoBehaviour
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
    public StateSpeed SpeedState;

    TrainSliderView view;
	
	void Start ()
    {

        engine = GetComponent<TrainEngine>();
        // As with the lever, trains other than the player drop this component and get no view;
        // disabled at once, it runs no physics step before it is gone.
        if (Train.player.trainController == engine)
        {
            view = Resources.Load<TrainSliderView>("InterfacePrefabs/FixedControlls");
            view =Instantiate(view);
            view.transform.SetParent(EndGameNextButton.Instance.GameCanvas.transform, false);
            
        }
        else
        {
            enabled = false;
            Destroy(this);
            Debug.LogError("Train" + gameObject.name + "can't use TrainSliderControls becose is not a player");
            return;
        }

     
        // The FixedSlider reports the notch; the slider value still sets the target speed in the
        // drive notches.
        view.slider.gameObject.GetComponent<FixedSlider>().changeSpeedState += SetStateSpeed;

    }

    private void OnEnable()
    {
        if (view)
        {
            view.Activate();
        }
    }

    private void OnDisable()
    {
        if (view)
        {
            view.Deactivate();
        }
        
    }

    private void FixedUpdate()
    {

        // Below 0.1 on the slider a crawl under 0.2 becomes a stop, and under 0.15 the rate rises
        // to 0.25.
        if (view.slider.value < 0.1f && engine.speed < 0.2f)
            engine.speed = 0;
        engine.vertical = view.slider.value;

        if (view.slider.value < 0.15f)
            engine.acceleration = 0.25f;
        else
            engine.acceleration = 0.05f;

        switch (SpeedState)
        {
            case StateSpeed.X2:
                // Both power notches ease toward the slider's share of max speed at the same rate:
                // max 80 and slider 0.5 target 40, and with rate 0.05 and a 0.02 s step, 20
                // becomes 20.02.
                engine.speed = Mathf.Lerp(engine.speed, engine.maxSpeed * view.slider.value, Time.deltaTime *  engine.acceleration);
                break;
            case StateSpeed.X1:
                engine.speed = Mathf.Lerp(engine.speed, engine.maxSpeed * view.slider.value, Time.deltaTime * engine.acceleration);
                break;
            case StateSpeed.O:
                if (engine.speed > 0)
                {
                    // The -= inside the argument lowers speed by Time.deltaTime*90 first, so the
                    // step is that drop times the lerp factor.
                    engine.speed = Mathf.Lerp(engine.speed, engine.speed -= (Time.deltaTime * 90), Time.deltaTime  * engine.acceleration);
                    engine.vertical = view.slider.value;
                }
                break;
            case StateSpeed.T1:
                if (engine.speed > 0)
                {
                    // Same pattern with 880 for the harder brake; a stopped engine is held at
                    // zero.
                    engine.speed = Mathf.Lerp(engine.speed, engine.speed -= (Time.deltaTime * 880), Time.deltaTime * engine.acceleration);
                }
                else
                    engine.speed = 0;
                break;
            // T2 eases toward a stop, as on the lever.
            case StateSpeed.T2:
                if (engine.speed > 0)
                    engine.speed = Mathf.Lerp(engine.speed , 0, Time.deltaTime * engine.acceleration);
                else
                    engine.speed = 0;
                break;
        }
        
    }

    void SetStateSpeed(StateSpeed state)
    {
        // Handler for the FixedSlider's notch event, subscribed in Start.
        SpeedState = state;
    }
}
