/*
 * Drives one train car along its route in physics steps and owns its speed. During play, cars that
 * are neither the player nor under a ControlManager copy the player's speed unless they are event
 * trains. The player's car works out speed from the throttle, either as a plain Lerp or through
 * the graded lever states set by global events. Decreases are doubled, canMove can force zero, and
 * damper and turn rate follow from the result. The car then turns toward the follower's target and
 * moves forward through its Rigidbody, while route breaks run a crash routine and damage events
 * lower maxSpeed in SetWear.
 */
using System;
using System.Collections;
using UnityEngine;

public class TrainEngine : MonoBehaviour
{

    /// <summary>
    /// Lever positions for graded control, set by the SetX2 to SetT2 events; FixedUpdate picks the
    /// speed rule by the current one.
    /// </summary>
    public enum StateSpeed
    {
        X2,
        X1,
        O,
        T1,
        T2
    }

    public string displaySpeed = string.Empty;
    /// <summary>
    /// Every engine sets this in Awake, so the camera and shake scripts read whichever engine woke
    /// last.
    /// </summary>
    public static TrainEngine Instance;

    public bool isEventTrain;
    public string speedometer;

    public RouteFollower follower;
    public float maxSpeed;

    public bool Unbreakable;

    /// <summary>
    /// Starts false with speed 0, so the first assignment below 0.01 raises the stop events.
    /// </summary>
    bool isStoped;
    float _speed;
    /// <summary>
    /// Fires trainStoped or trainStarted only when the 0.01 threshold is crossed; isStoped keeps
    /// each event from repeating every frame. The player's engine also raises the global
    /// TrainStoped and TrainStarted events.
    /// </summary>
    public float speed
    {
        get { return _speed; }
        set
        {
            _speed = value;
            if (!isStoped)
            {
                // A value of exactly 0.01 changes neither state.
                if (speed < 0.01f)
                {
                    isStoped = true;
                    if (Train.player == train)
                        EventAgregator.Invoke("TrainStoped");
                    trainStoped();
                }
            }
            else if (speed > 0.01f)
            {
                isStoped = false;
                if (Train.player == train)
                    EventAgregator.Invoke("TrainStarted");
                trainStarted();
            }
        }
    }

    /// <summary>
    /// Empty delegates let the setter raise both events without a null check.
    /// </summary>
    public event Action trainStoped = delegate { };
    public event Action trainStarted = delegate { };

    /// <summary>
    /// Throttle from 0 to 1 as the controls last set it.
    /// </summary>
    public float vertical;

    /// <summary>
    /// Takes the throttle and eases speed toward that share of maxSpeed at the current
    /// acceleration; the controls call it every physics step. As in the engine's own throttle, a
    /// small throttle at low speed snaps to a full stop and a drop in speed is applied twice.
    /// </summary>
    public void ChangeSpeed(float vertical)
    {
        this.vertical = vertical;
        float last = speed;
        if (vertical < 0.1f && speed < 0.2f)
            speed = 0;
        speed = Mathf.Lerp(speed, maxSpeed * vertical, Time.deltaTime * acceleration);
        // Example: speed 10 lerped down to 9.5 ends at 9, because the 0.5 drop is subtracted
        // again.
        if (last > speed)
            speed -= last - speed;
    }

    public float angularSpeed;
    public float acceleration;

    public float koefSpeed = 3.6f;

    public Transform target;
    public bool LerpTrain;

    [Header("Тип управления:")]
    public bool GradSpeed;

    private float fixedY;
    /// <summary>
    /// Found on this same object, unlike Train, which searches its children for the engine; Awake
    /// reads its mainTrain, so it must be present.
    /// </summary>
    private Train train;
    private TrainUserControls controls;
    private Rigidbody rbTrain;
    private Vector3 toTarget;
    private Vector3 pos;
    private Quaternion toRot;
    private Quaternion rot;
    private float lastSpeed;

    bool canRotation = true;
    /// <summary>
    /// Large start value so that in CrashRoutine the first measured distance always counts as
    /// shrinking.
    /// </summary>
    float previosDistance = 99999;

    public StateSpeed SpeedState;

    private void OnEnable()
    {
        EventAgregator.AddListener("StandartSpeed", SdtSpeedMode);
        EventAgregator.AddListener("GradSpeed", GradSpeedMode);

        EventAgregator.AddListener("BreakRoute", Crash);
        EventAgregator.AddListener("CrashDamage", SetWear);

        EventAgregator.AddListener("SetX2", SetX2);
        EventAgregator.AddListener("SetX1", SetX1);
        EventAgregator.AddListener("SetO", Set0);
        EventAgregator.AddListener("SetT1", SetT1);
        EventAgregator.AddListener("SetT2", SetT2);
    }

    private void OnDisable()
    {
        EventAgregator.RemoveListener("StandartSpeed", SdtSpeedMode);
        EventAgregator.RemoveListener("GradSpeed", GradSpeedMode);
        EventAgregator.RemoveListener("BreakRoute", Crash);
        EventAgregator.RemoveListener("SetX2", SetX2);
        EventAgregator.RemoveListener("SetX1", SetX1);
        EventAgregator.RemoveListener("SetO", Set0);
        EventAgregator.RemoveListener("SetT1", SetT1);
        EventAgregator.RemoveListener("SetT2", SetT2);
        EventAgregator.RemoveListener("CrashDamage", SetWear);
    }

    private void Awake()
    {
        // Any stored speed type other than StandartSpeed selects graded control.
        if (Stats.GetTypeSpeed() != "StandartSpeed")
        {
            GradSpeed = true;
        }
        else
        {
            GradSpeed = false;
        }

        Instance = this;
        // An assigned follower is kept, otherwise one on this object is used; with neither, target
        // keeps its Inspector value.
        if (!follower)
            follower = GetComponent<RouteFollower>();
        if (follower)
            target = follower.target;
        fixedY = transform.position.y;
        train = GetComponent<Train>();
        controls = GetComponent<TrainUserControls>();
        rbTrain = GetComponent<Rigidbody>();

        LerpTrain = true;

        if (!Unbreakable)
        {
            // Stored damage for the spawned train's name lowers the configured top speed before
            // the division by 3.6; for example 80 minus 20 gives 60, which becomes about 16.67.
            maxSpeed = maxSpeed - Stats.GetDamageTrain(TrainSpawnManager.NameTrain);
        }

        maxSpeed /= 3.6f;
        // A result under 5 (under 18 before dividing) only marks the train damaged in Stats; the
        // value itself is not clamped here.
        if (maxSpeed < 5)
        {
            Stats.SetDamaged(TrainSpawnManager.NameTrain, true);
        }

        // Only cars with a mainTrain subscribe, while OnDestroy unsubscribes every engine;
        // removing a handler that was never added does nothing.
        if (train.mainTrain)
            GameController.damageEvent += SetWear;

        // Every engine starts at O, so a graded train at rest stays at 0 until the lever moves or
        // lerpWork is set.
        SpeedState = StateSpeed.O;
    }

    private void OnDestroy()
    {
        GameController.damageEvent -= SetWear;
    }


    public void FixedUpdate()
    {
        // Nothing changes speed or moves outside the Play menu state.
        if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Play)
        {
            // Companion trains without controls of their own copy the player's speed, turn rate and
            // damper so they hold formation. Event trains keep their own speed with a fixed damper.
            if (!train.isPlayer && !train.controlManager)
            {
                if (!isEventTrain)
                {
                    // Reads Train.player, so a companion car needs a player train in the scene.
                    speed = Train.player.trainController.speed;
                    angularSpeed = Train.player.trainController.angularSpeed;
                    follower.damper = Train.player.trainController.follower.damper;
                }
                else
                {
                    follower.damper = 10;
                }
            }
            else
            {
                // Kept so that any drop caused by the speed rule below can be doubled.
                lastSpeed = speed;
                if (train.controlManager)
                {
                    // The ControlManager's controls set the speed themselves.
                }
                else if (!GradSpeed)
                {
                    // A near-stopped train with a small throttle stops outright instead of Lerping
                    // toward zero.
                    if (controls.vertical < 0.1f && speed < 0.2f)
                        speed = 0;

                    // Acceleration is the Lerp rate: 0.25 while the throttle is under 0.15 and
                    // 0.05 otherwise, so easing toward a low target runs five times faster than
                    // pulling away.
                    if (controls.vertical < 0.15f)
                    {
                        acceleration = 0.25f;

                    }
                    else
                        acceleration = 0.05f;
                    // Example: maxSpeed 20, throttle 0.5, speed 0, deltaTime 0.02 and acceleration
                    // 0.05 give target 10 and factor 0.001, so speed becomes 0.01.
                    speed = Mathf.Lerp(speed, maxSpeed * controls.vertical, Time.deltaTime * acceleration);
                }
                else
                {
                    if (controls.verticalGrad < 0.1f && speed < 0.2f)
                        speed = 0;

                    if (controls.verticalGrad < 0.15f)
                        acceleration = 0.25f;
                    else
                        acceleration = 0.05f;
                    float loweredSpeed;
                    switch (SpeedState)
                    {
                        // X2 and X1 use the same throttle Lerp; the two states do not differ in
                        // speed.
                        case StateSpeed.X2:
                            speed = Mathf.Lerp(speed, maxSpeed * controls.verticalGrad, Time.deltaTime * acceleration);
                            break;
                        case StateSpeed.X1:
                            speed = Mathf.Lerp(speed, maxSpeed * controls.verticalGrad, Time.deltaTime * acceleration);
                            break;
                        case StateSpeed.O:
                            // When GameController's lerpWork is set, the braking positions fall
                            // back to the ordinary throttle Lerp.
                            if (!GameController.Instance.lerpWork)
                            {
                                if (speed > 0)
                                {
                                    float lastSpeedt = speed;
                                    // O takes 90 per second off, then keeps only acceleration
                                    // times deltaTime of that step; with deltaTime 0.02 and
                                    // acceleration 0.25, speed 10 aims at 8.2 but lands at 9.991,
                                    // and the doubling below makes it 9.982.
                                    speed = loweredSpeed = speed - Time.deltaTime * 90;
                                    speed = Mathf.Lerp(lastSpeedt, loweredSpeed, Time.deltaTime * acceleration);
                                }
                                else
                                    speed = 0;
                            }
                            else
                                speed = Mathf.Lerp(speed, maxSpeed * controls.verticalGrad, Time.deltaTime * acceleration);
                            break;
                        case StateSpeed.T1:
                            if (!GameController.Instance.lerpWork)
                            {
                                if (speed > 0)
                                {
                                    float lastSpeedt = speed;
                                    // T1 follows the same scheme with 200 per second, braking a
                                    // little over twice as hard as O.
                                    speed = loweredSpeed = speed - Time.deltaTime * 200;
                                    speed = Mathf.Lerp(lastSpeedt, loweredSpeed, Time.deltaTime * acceleration);
                                }
                                else
                                    speed = 0;
                            }
                            else
                                speed = Mathf.Lerp(speed, maxSpeed * controls.verticalGrad, Time.deltaTime * acceleration);
                            break;
                        case StateSpeed.T2:
                            if (!GameController.Instance.lerpWork)
                            {
                                // T2 eases toward the throttle target like X1 while speed is
                                // positive; at zero or below it stays at 0.
                                if (speed > 0)
                                {
                                    speed = Mathf.Lerp(speed, maxSpeed * controls.verticalGrad, Time.deltaTime * acceleration);
                                }
                                else
                                    speed = 0;
                            }
                            else
                                speed = Mathf.Lerp(speed, maxSpeed * controls.verticalGrad, Time.deltaTime * acceleration);
                            break;
                    }
                }                

                // Any decrease from any branch is applied a second time.
                if (lastSpeed > speed)
                    speed -= lastSpeed - speed;

                // Checked after the speed rule, so setting 0 here still passes through the setter
                // and raises the stop events.
                if (!train.canMove)
                    speed = 0;
                // Damper and turn rate scale with speed, speed 20 giving damper 4 and angularSpeed
                // 2, and neither drops below 1.
                follower.damper = speed / 5;
                if (follower.damper < 1)
                    follower.damper = 1;
                angularSpeed = speed / 10;
                if (angularSpeed < 1)
                    angularSpeed = 1;
            }

            // A global switch on GameController decides each step whether turning is smoothed.
            if (GameController.Instance.LerpTrains)
                LerpTrain = true;
            else
                LerpTrain = false;

            if (train.canMove)
            {
                // Uses the target taken from the follower in Awake; the car faces it and advances
                // along its own forward axis.
                toTarget = target.position - transform.position;
                // During a crash canRotation is false and rot keeps its last value, so the car
                // holds its heading.
                if (canRotation)
                {
                    toRot = Quaternion.LookRotation(toTarget);
                    if (LerpTrain)
                        rot = Quaternion.Lerp(transform.rotation, toRot, Time.deltaTime * angularSpeed);
                    else
                        rot = toRot;
                }
                transform.rotation = rot;
                // Advances speed times deltaTime and moves through the Rigidbody rather than the
                // Transform, so physics sees the motion.
                pos = transform.position + transform.forward * speed * Time.deltaTime;
                rbTrain.MovePosition(pos);
            }




        }
    }

    void Crash()
    {
        // Triggered by BreakRoute; each call starts another crash coroutine.
        StartCoroutine(CrashRoutine());
    }

    /// <summary>
    /// Each physics step the train keeps moving toward the target, measured afresh for each crash.
    /// Once the distance stops shrinking, the train has passed it. The main follower then snaps to
    /// the target, raises Crash with the impact speed and blocks movement.
    /// </summary>
    IEnumerator CrashRoutine()
    {
        canRotation = false;
        previosDistance = 99999;
        // Runs only while speed is positive; a stopped train skips the loop and just gets rotation
        // back a second later.
        while (speed > 0)
        {
            float distance = Vector3.Distance(target.position, transform.position);
            
            if (distance < previosDistance)
                previosDistance = distance;
            else
            {
                // Only the Main follower snaps to the target, raises Crash with its speed and
                // blocks train movement; other cars simply stop.
                if (follower.Main)
                {
                    transform.position = target.position;
                    EventAgregator.Invoke("Crash", speed);
                    GameController.Instance.BlocTrainMove();
                }
                speed = 0;
            }

            yield return new WaitForFixedUpdate();
        }

        // Rotation returns one second after the loop ends, through Invoke by name.
        Invoke("InvokeCanRotation", 1);
    }

    void InvokeCanRotation()
    {
        canRotation = true;
    }

    /// <summary>
    /// Converts maxSpeed back by 3.6, and while that value is at least 40 subtracts the stored
    /// damage, updates Stats, flags the train damaged at 40 or less and passes 20 to
    /// SetDamageTrain. It then divides by 3.6 again and clamps to 5. Example: 60 passes the check,
    /// and with a stored damage of 20 it becomes 40, which is flagged damaged.
    /// </summary>
    void SetWear()
    {
        // Only cars with a mainTrain that are not Unbreakable take wear.
        if (train.mainTrain && !Unbreakable)
        {
            maxSpeed *= 3.6f;
            // Below 40 nothing is subtracted; the value is only converted back and clamped.
            if (maxSpeed - 20 >= 20)
            {
                Debug.Log("SetDamage");
                maxSpeed = maxSpeed - Stats.GetDamageTrain(TrainSpawnManager.NameTrain);
                Stats.SetSpeedTrain(TrainSpawnManager.NameTrain);
                if (maxSpeed <= 40)
                {
                    Stats.SetDamaged(TrainSpawnManager.NameTrain, true);
                }
                Stats.SetDamageTrain(TrainSpawnManager.NameTrain, 20);
            }
            maxSpeed /= 3.6f;
            // Unlike Awake, wear clamps the top speed to at least 5 instead of only flagging it.
            if (maxSpeed < 5)
            {
                maxSpeed = 5;
            }
        }
        
    }

    void SetX2()
    {
        SpeedState = StateSpeed.X2;
    }
    void SetX1()
    {
        SpeedState = StateSpeed.X1;
    }
    void Set0()
    {
        SpeedState = StateSpeed.O;
    }
    void SetT1()
    {
        SpeedState = StateSpeed.T1;
    }
    void SetT2()
    {
        SpeedState = StateSpeed.T2;
    }

    /// <summary>
    /// The StandartSpeed and GradSpeed events switch the control mode at runtime, overriding the
    /// choice Awake made from Stats.
    /// </summary>
    void SdtSpeedMode()
    {
        GradSpeed = false;
    }
    void GradSpeedMode()
    {
        GradSpeed = true;
    }
}
