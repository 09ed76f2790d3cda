using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The speedometer's unit: km/h or mph as chosen in the settings. KoefSpeed is what km/h are
/// divided by for it, and the unit label follows the choice.
/// </summary>
public class UISpeedometer : MonoBehaviour
{
    public static UISpeedometer Instance;

    public Text Metric;

    public float KoefSpeed
    {
        get { return Stats.GetMetric(); }
    }

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        EventAgregator.AddListener("KphActive", SetMetricLabel);
        EventAgregator.AddListener("MphActive", SetMetricLabel);
        SetMetricLabel();
    }

    void OnDisable()
    {
        EventAgregator.RemoveListener("KphActive", SetMetricLabel);
        EventAgregator.RemoveListener("MphActive", SetMetricLabel);
    }

    void SetMetricLabel()
    {
        Metric.text = Localizator.GetString(KoefSpeed == Stats.MphFactor ? "MPHLoc" : "KPHLoc");
    }
}
