using UnityEngine;

/// <summary>
/// Shows an interstitial at a game start, but no more often than once every IntervalSeconds.
/// </summary>
public class IntervalAds : MonoBehaviour
{
    public static IntervalAds Instance;
    public float IntervalSeconds = 120f;

    // Static, so the interval holds across scene loads.
    private static float lastShow = float.MinValue;

    void Awake()
    {
        Instance = this;
    }

    public void TryShowAds()
    {
        if (Time.realtimeSinceStartup - lastShow < IntervalSeconds)
            return;
        lastShow = Time.realtimeSinceStartup;
        AMEvents.Ad.Interstitial.Show();
        AnalyticsGame.ShowADS();
    }
}
