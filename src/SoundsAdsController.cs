/*
 * Keeps one persistent instance whose SoundEnable flag follows ad playback. The flag goes off when
 * an interstitial or rewarded video is shown, and back on when the ad closes or a reward succeeds.
 */
using UnityEngine;
using AMEvents;
using AMUtils;
using StansAssets.Foundation.Async;
using StansAssets.MobileAnalytics;

public class SoundsAdsController : MonoBehaviour
{
    public static SoundsAdsController Instance;
    public bool SoundEnable;

    void Awake()
    {
        // The first instance survives scene loads and subscribes to the ad events; any later
        // instance removes only this component and leaves its GameObject in place.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            SoundEnable = true;
            AMEvents.Ad.Interstitial.Impression += DisableSound;
            AMEvents.Ad.Interstitial.Closed += EnableSound;
            AMEvents.Ad.RewardedVideo.Impression += DisableSound;
            AMEvents.Ad.RewardedVideo.Closed += EnableSound;
            AMEvents.Ad.RewardedVideo.Success += EnableRewardSound;
            Debug.Log("Подписка на AMEvents произошла успешно");
        }
        else
        {
            Destroy(this);
        }

    }

    void OnDestroy()
    {
    }

    void EnableSound()
    {
        SoundEnable = true;
        CDebug.Log("Попытка ВКЛЮЧИТЬ звук.");
    }

    void DisableSound()
    {
        SoundEnable = false;
        CDebug.Log("Попытка отключить звук.");
    }

    /// <summary>
    /// The int parameter is ignored.
    /// </summary>
    void EnableRewardSound(int costyl = 0)
    {
        SoundEnable = true;
    }
}
