/*
 * Moves a car along the track with its own physics. Each step it sets the speed from the speed
 * slider, or aims at full speed for a bot. It then turns the body toward ForwardVagon or
 * BackVagon, as chosen by the ChangeDirection event, and moves it forward by speed times delta
 * time through the Rigidbody. While a player train exists, the speed setter raises TrainStoped and
 * TrainStarted once each time speed crosses 0.01.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class VagonController : MonoBehaviour
{
    public Transform ForwardVagon;
    public Transform BackVagon;
    private float angularSpeed;
    private float acceleration;
    private float maxSpeed;
    private bool isStoped = false;
    private float _speed;
    public float speed
    {
        get {
            return _speed;
        }
        set {
            _speed = value;

            if (Train.player)
            {
                if (!isStoped)
                {
                    if (speed < 0.01f)
                    {
                        EventAgregator.Invoke("TrainStoped");
                        isStoped = true;
                    }
                }
                else
                {
                    if (speed > 0.01f)
                    {
                        EventAgregator.Invoke("TrainStarted");
                        isStoped = false;
                    }
                }
            }
        }
    }
    private bool forwardDirection = true;
    private float fixedY;
    private Rigidbody rbTrain;
    private Vector3 toVagon;
    private Vector3 pos;
    private Quaternion toRot;
    private Quaternion rot;
    private float lastSpeed;
    public bool bot;
    public Slider SpeedSlider;

    void OnEnable()
    {
        EventAgregator.AddListener("ChangeDirection", OnChangeMovement);
    }

    void Start()
    {

        fixedY = transform.position.y;
        rbTrain = GetComponent<Rigidbody>();

        // Fixed tuning set in Start: top speed 17 and base acceleration 0.05.
        maxSpeed = 17f;
        forwardDirection = true;
        acceleration = 0.05f;
        angularSpeed = 0.5f;
    }

    void OnDisable()
    {
        EventAgregator.RemoveListener("ChangeDirection", OnChangeMovement);
    }

    public void FixedUpdate()
    {
        lastSpeed = speed;

        if (!bot)
        {
            if (SpeedSlider.value < 0.1f && speed < 0.2f) {
                // Snaps to a full stop once the slider is near zero and speed is under 0.2,
                // cutting off the slow tail of the Lerp.
                speed = 0;
            }

                if (SpeedSlider.value < 0.15f)
                {
                    acceleration = 0.25f;
                }
                else
                {
                    acceleration = 0.05f;
                }

                // Lerps towards the slider's share of maxSpeed (17).
                speed = Mathf.Lerp(speed, maxSpeed * SpeedSlider.value, Time.deltaTime * acceleration);
        }
        else
        {
            // A bot always aims at the full 17.
            speed = Mathf.Lerp(speed, maxSpeed * (1f), Time.deltaTime * acceleration);
            acceleration = 0.05f;
        }

        if (lastSpeed> speed)
        {
            // Slowing down is doubled: if the Lerp drops speed from 10 to 9.8, it ends at 9.6.
            speed -= (lastSpeed - speed);
        }

        // Turn rate is speed/10 but at least 1; for example, 15 gives 1.5 and 4 gives 1.
        angularSpeed = speed / 10;
        if (angularSpeed < 1) { angularSpeed = 1; }
        
        if (forwardDirection)
        {
            toVagon = ForwardVagon.position - transform.position;
        }
        else
        {
            toVagon = BackVagon.position - transform.position;
        }


        toRot = Quaternion.LookRotation(toVagon);
        
        rot = toRot;
          rot = Quaternion.Lerp(transform.rotation, toRot, Time.deltaTime * angularSpeed);

        rbTrain.MoveRotation(rot);

        pos = transform.position + transform.forward * speed * Time.deltaTime;
        rbTrain.MovePosition(pos);

    }

    public void OnChangeMovement(System.Object forward)
    {
        // The ChangeDirection parameter must be a bool; true steers toward ForwardVagon.
        forwardDirection = (bool)forward;
    }

}
