/*
 * Moves a speed value toward the slider's share of MaxSpeed on each physics step and announces
 * when the train stops and starts. The last enabled instance is published as Instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeedController : MonoBehaviour {

    public static SpeedController Instance;

    [Header("Слайдер скорости:")] public Slider SliderSpeed;
    
    [Header("Max Speed, назначается префабам игрока:")]
    public float MaxSpeed;

    [Header("Направление движения:")] public bool ForwardDirection;
    public float angularSpeed;
    public float acceleration;
    float maxSpeed;
    bool isStoped;
    public float lastSpeed;
    float _speed;
    
    public float speed
    {
        get => _speed;
        // Fires "TrainStoped" once when speed falls below 0.01 and "TrainStarted" once when it
        // rises above it; isStoped keeps either event from repeating each step.
        set
        {
            _speed = value;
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

    private void OnEnable()
    {
        Instance = this;
        acceleration = 0.05f;
        angularSpeed = 0.5f;
        lastSpeed = speed;
    }

    void Awake()
    {
      
    }

    public void ChangeDirection()
    {
        EventAgregator.Invoke("ChangeDirection", ForwardDirection);
        CDebug.Log("Change move to = " + ForwardDirection);
    }

    private void FixedUpdate()
    {
        lastSpeed = speed;

        if (SliderSpeed.value < 0.1f && speed < 0.2f)
            speed = 0;

        
        

        if (SliderSpeed.value < 0.15f)
            acceleration = 0.25f;
        else
            acceleration = 0.05f;
        
        // The factor is Time.deltaTime times acceleration, which is 0.25 below slider 0.15 and
        // 0.05 above it.
        speed = Mathf.Lerp(speed, MaxSpeed * SliderSpeed.value,
          Time.deltaTime * acceleration);

        // Any drop is applied a second time: with lastSpeed 10 and a lerp result of 9.9, speed
        // ends at 9.8.
        if (lastSpeed > speed)
            speed -= lastSpeed - speed;
    }


}
