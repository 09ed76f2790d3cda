using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The notched throttle on its Slider: the slider's range is read as five equal notches, X2 at the
/// top down to T2 at the bottom, and changeSpeedState is raised when the notch changes. Instance is
/// the last one made.
/// </summary>
public class FixedSlider : MonoBehaviour
{
    public static FixedSlider Instance;

    public event Action<TrainFixedSliderControls.StateSpeed> changeSpeedState = delegate { };

    Slider slider;
    TrainFixedSliderControls.StateSpeed state;

    void Awake()
    {
        Instance = this;
        slider = GetComponent<Slider>();
        state = Notch(slider.value);
        slider.onValueChanged.AddListener(OnValueChanged);
    }

    void OnValueChanged(float value)
    {
        TrainFixedSliderControls.StateSpeed notch = Notch(value);
        if (notch != state)
        {
            state = notch;
            changeSpeedState(state);
        }
    }

    /// <summary>
    /// Example: 0.9 is X2, 0.5 is O, 0.1 is T2.
    /// </summary>
    TrainFixedSliderControls.StateSpeed Notch(float value)
    {
        float share = Mathf.InverseLerp(slider.minValue, slider.maxValue, value);
        return (TrainFixedSliderControls.StateSpeed)(4 - Mathf.Min(4, (int)(share * 5)));
    }

    /// <summary>
    /// Pulls the slider down to full brake.
    /// </summary>
    public void BrakeStop()
    {
        slider.value = slider.minValue;
    }
}
