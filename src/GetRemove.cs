using UnityEngine;

/// <summary>
/// During a trip, every IntervalSeconds after TimeForAd (the level start), sends the event that
/// opens the remove-ads offer (GameAdsController), unless the ads are already off.
/// </summary>
public class GetRemove : MonoBehaviour
{
    public static GetRemove Instance;
    public float TimeForAd;
    public float IntervalSeconds = 300f;
    [Header("ID события, по которому открывается окно отключения рекламы:")]
    public string nameEventOffer = "RemoveAdsOffer";

    void Awake()
    {
        Instance = this;
        TimeForAd = Time.time;
    }

    void Update()
    {
        if (Time.time - TimeForAd >= IntervalSeconds)
        {
            TimeForAd = Time.time;
            if (!AMEvents.Ad.Banner.IsAdDisabled())
            {
                EventAgregator.Invoke(nameEventOffer);
            }
        }
    }
}
