/*
 * Drives a train without player input by setting a throttle from 0 to 1 and feeding it to the
 * engine on every physics step. The train's state events pick a phase, and each switch stops the
 * running coroutine before starting one for tunnel cruising, braking into a station, dwelling,
 * leaving or standing in the depot. Phase coroutines wait until autopilotEnable is true, which
 * OnEnable sets and OnDisable clears. Only the player's train gets the console view, so every view
 * call is guarded.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;


public class AutopilotController : MonoBehaviour
{
    float _speed;
    public float speed
    {
        get
        {
            return _speed;
        }
        set
        {
            // Clamping lets callers overshoot: OnStationExit sets 3, which is stored as 1 (full
            // throttle), and decrements stop at 0.
            _speed = Mathf.Clamp01(value);
        }
    }

    private AutopilotView view;
    public bool autopilotEnable = false;
   
   
    MainTrain train;

    bool stop;

    public Transform stationStopPoint;
    public float stationTime = 15;

    /// <summary>
    /// Seconds of dwell left, counted down by OnStationStay and reset to stationTime when most
    /// phases start and after the dwell ends.
    /// </summary>
    float timeOnStation = 15;
    public void OnStateChanged(TrainState.State state)
    {
     
        // Each case stops all coroutines first, so only one phase runs at a time, then prints its
        // message and starts its coroutine; a state with no case leaves the current phase running.
        switch (state)
        {
            case TrainState.State.inTunnel:
                timeOnStation = stationTime;
                StopAllCoroutines();
                if (view)
                {
                    view.SetTextConsole(Localizator.GetString("pilot_calibration"));      
                }

                StartCoroutine(InTunnel());
                break;
            case TrainState.State.onStationEnter:
                timeOnStation = stationTime;
                StopAllCoroutines();
                if (view)
                {
                    view.SetTextConsole(Localizator.GetString("pilot_stop"));
                }

                StartCoroutine(OnStationEnter());
                break;
            case TrainState.State.onStationStay:
                timeOnStation = stationTime;
                StopAllCoroutines();
                if (view)
                {
                   view.SetTextConsole(Localizator.GetString("pilot_load"));
                }

                StartCoroutine(OnStationStay());
                break;
            case TrainState.State.onStationExit:
                StopAllCoroutines();
                if (view)
                {
                    view.SetTextConsole(Localizator.GetString("pilot_start"));
                }

                StartCoroutine(OnStationExit());
                break;
            case TrainState.State.onDepoEnter:
                StopAllCoroutines();
                if (view)
                {
                    view.SetTextConsole(Localizator.GetString("pilot_route"));
                }

                StartCoroutine(OnDepoEnter());
                break;
            
        }
    }

    private void OnEnable()
    {
        // Setting the flag first means the phase started for the current state does not wait, so
        // the autopilot takes over mid-route.
        AutopilotEnable();
        if (view)
        {
            view.Activate();
        }

        OnStateChanged(train.trainState.GetCurentState());
        train.trainState.onStateChange += OnStateChanged;
    }

    private void OnDisable()
    {
        // Unsubscribing before stopping the coroutines keeps a state event from starting a new
        // phase on the disabled component.
        train.trainState.onStateChange -= OnStateChanged;
        
        AutopilotDisableV2();
        if (view)
        {
            view.Deactivate();
        }
    }

    private void Awake()
    {
        // Awake runs before OnEnable, also when the control manager adds this component, so train
        // is set before OnEnable reads its state.
        train = GetComponent<MainTrain>();
       

        if (train.isPlayer)
        {
            view = Resources.Load<AutopilotView>("InterfacePrefabs/AutopilotView");
            view = Instantiate(view);
            view.transform.SetParent(EndGameNextButton.Instance.GameCanvas.transform, false);
            
            view.Activate();
        }
    }

    private void Start()
    {
       
    }

    IEnumerator InTunnel()
    {
     
        while (!autopilotEnable)
        {
            yield return null;
        }
        while (true)
        {
            while (train == null)
            {
                yield return null;
            }

            // Per frame: above the limit the throttle drops 0.01 while it is above 0.01. Within 2
            // under the limit it eases toward the limit's share of max speed, and 2 or more under
            // it rises 0.01.
            if (train.trainController.speed > train.trainSpeedLimits.GetCurrentLimit())
            {
                if (speed > 0.01f)
                    speed -= 0.01f;
               
            }
            else if (Mathf.Abs(train.trainController.speed - train.trainSpeedLimits.GetCurrentLimit()) < 2)
            {
                // Example: maxSpeed 80 and limit 40 give 0.5, and each frame the throttle closes
                // Time.deltaTime of its gap to 0.5.
                float clampSpeed = Mathf.InverseLerp(0, train.trainController.maxSpeed,train.trainSpeedLimits.GetCurrentLimit());
                speed = Mathf.Lerp(speed, clampSpeed, Time.deltaTime);
            }
            else if (train.trainController.speed < train.trainSpeedLimits.GetCurrentLimit())
            {
                
                speed += 0.01f;
            }

            yield return null;
            
        }
    }
   

    public void AutopilotDisableV2()
    {
        StopAllCoroutines();
        autopilotEnable = false;
    }
    public void SoundAuto()
    {
        if (autopilotEnable)
            SoundPlayer.Instance.Play("OpenAuto");
        else
            SoundPlayer.Instance.Play("CloseAuto");
    }

    public void AutopilotEnable()
    {
        StopAllCoroutines();
        autopilotEnable = true;
    }


    IEnumerator StopWayTest()
    {
        if (!stop)
        {
            stop = true;
            Vector3 startPos = train.PointFront.position;
            float startSpeed = train.trainController.speed;
            float stopingWay =  1.98f * startSpeed - 0.46f; //0.46 погрешность

            speed = 0;
            while (train.trainController.speed > 0)
                yield return null;

            Vector3 endPos = train.PointFront.position;

            stop = false;
            yield break;
        }
    }

    IEnumerator OnStationEnter()
    {
        while (!autopilotEnable)
        {
            yield return null;
        }

        // A zero throttle is nudged to 0.01 because the regulating branch below runs only while
        // the throttle is non-zero.
        if (speed == 0)
            speed = 0.01f;
        TrainEngine trainEngine = train.trainController;
       

        while (stationStopPoint == null)
        {
            yield return null;
        }

        float startDistance =
            Distance(train.PointFront.transform.position, stationStopPoint.position);
        float startSpeed = trainEngine.speed;
        
        
        // Runs while the engine moves; if it is already stopped, the loop is skipped and the doors
        // open after a second.
        while (train.trainController.speed>0)
        {
            // Braking distance is estimated from speed: at 10 it is 1.98*10-0.4 = 19.4. The target
            // is the stop point moved back by the mean of the two green zones, so distance 30 with
            // zones 8 and 12 gives 20 and throttle is kept. Once the throttle is cut to 0 it stays
            // 0.
            float stopingWay = 1.98f * trainEngine.speed -0.4f;
            if (stopingWay >=
                Distance(train.PointFront.transform.position, stationStopPoint.position) - (StationStopTrain_MiniGame.Instance.GreenZone1 + StationStopTrain_MiniGame.Instance.GreenZone2) / 2
            )
                speed = 0;
            else if (speed != 0)
            {
                if (train.trainController.speed > train.trainSpeedLimits.GetCurrentLimit())
                {
                    // The throttle floor here is 0.1, not 0.01 as in the tunnel.
                    if (speed > 0.1f)
                        speed -= 0.01f;
                }
                else if (Mathf.Abs(train.trainController.speed -
                                   train.trainSpeedLimits.GetCurrentLimit()) < 2)
                {
                    float clampSpeed = Mathf.InverseLerp(0, train.trainController.maxSpeed,
                        train.trainSpeedLimits.GetCurrentLimit());
                    speed = Mathf.Lerp(speed, clampSpeed, Time.deltaTime);
                }
                else if (train.trainController.speed < train.trainSpeedLimits.GetCurrentLimit())
                {
                    speed += 0.01f;
                }
            }
            

            yield return null;
        }
        
        yield return new WaitForSeconds(1);
        // Cleared so the next station has to supply its own stop point before braking starts.
        stationStopPoint = null;
        
        train.doorsController.OpenDoors();

        if (!train.isPlayer)
            if (train.soundDoors)
                train.soundDoors.OpenSound();
    }

    private void FixedUpdate()
    {
        
        // A throttle under 0.1 turns a crawl under 0.2 into a full stop, and a throttle under 0.15
        // gets the faster 0.25 response.
        if (speed < 0.1f && train.trainController.speed < 0.2f)
            train.trainController.speed = 0;


        if (speed < 0.15f)
            train.trainController.acceleration = 0.25f;
        else
            train.trainController.acceleration = 0.05f;
        train.trainController.ChangeSpeed(speed);
    }

    IEnumerator OnStationStay()
    {
        while (timeOnStation > 0)
        {
            // Counts only while the menu is in Play, so pauses do not shorten the dwell; with
            // stationTime 15 the doors stay open at least 15 play seconds.
            if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Play)
            {
                timeOnStation--;
            }

            yield return new WaitForSeconds(1);
        }

        while (!autopilotEnable)
        {
            yield return null;
        }
        // At a terminus there is no next station going forward or no previous one going back, and
        // there the doors stay open while a player passenger is aboard.
        bool lastStation = (train.routeFollower.forward && StationsManager.Instance.GetNextStations(train.currentStation).Count==0) ||
                                !train.routeFollower.forward && StationsManager.Instance.GetPreviosStations(train.currentStation).Count==0;

        while (train.PlayerPassanger != null && lastStation)
            yield return null;

        train.doorsController.CloseDoors();
        
        if (!train.isPlayer)
            if(train.soundDoors)
                train.soundDoors.CloseSound();

        timeOnStation = stationTime;
       
    }

    IEnumerator OnStationExit()
    {
        while (!autopilotEnable)
        {
            yield return null;
        }

        yield return new WaitForSeconds(1);
        speed = 3;
        timeOnStation = stationTime;
    }

    IEnumerator OnDepoEnter()
    {
        while (!autopilotEnable)
        {
            yield return null;
        }

        // Holds the throttle at zero every frame until another state change stops this coroutine.
        while (true)
        {
            speed = 0;
            yield return null;
        }
    }

    #region helper
    /// <summary>
    /// Distance on the ground plane only; height is ignored.
    /// </summary>
    private float Distance(Vector3 v1, Vector3 v2)
    {
        float dx = v1.x - v2.x;
        float dz = v1.z - v2.z;

        return Mathf.Sqrt(dx * dx + dz * dz);
    }
    #endregion
}
