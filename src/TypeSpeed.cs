using UnityEngine;

/// <summary>
/// In the game, applies the settings panel's speed options: the throttle type ("StandartSpeed" or
/// "GradSpeed") and the speed unit, each stored in Stats and sent as an event to the train and
/// the speedometer.
/// </summary>
public class TypeSpeed : MonoBehaviour
{
    public static TypeSpeed Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// change true switches the stored type; false only sends the current one.
    /// </summary>
    public void ChangeType(bool change)
    {
        if (change)
        {
            Stats.SetTypeSpeed(Stats.GetTypeSpeed() == "StandartSpeed" ? "GradSpeed" : "StandartSpeed");
        }
        EventAgregator.Invoke(Stats.GetTypeSpeed());
    }

    /// <summary>
    /// change true switches between km/h and mph; false only sends the current unit.
    /// </summary>
    public void ChangeMetric(bool change)
    {
        bool kph = Stats.GetMetric() != Stats.MphFactor;
        if (change)
        {
            kph = !kph;
            Stats.SetMetric(kph);
        }
        EventAgregator.Invoke(kph ? "KphActive" : "MphActive");
    }
}
