using System;
using UnityEngine;

/// <summary>
/// Offer to double a mission's gold for a rewarded video: ShowWindow opens it with the gold won,
/// and Success is raised once the video has been watched.
/// </summary>
public class RewardGameplay : MonoBehaviour
{
    public event Action Success = delegate { };
    public GameObject RewardButton;

    public int nowCoins { get; private set; }

    private bool podpiska;

    public void ShowWindow(int coins)
    {
        nowCoins = coins;
        RewardButton.SetActive(AMUtils.AMNetwork.IsConnected() && AMEvents.Ad.RewardedVideo.IsReady());
    }

    /// <summary>
    /// Reward button. The flag keeps repeated taps from adding the handlers twice.
    /// </summary>
    public void GetReward()
    {
        if (podpiska)
            return;
        podpiska = true;
        AMEvents.Ad.RewardedVideo.Success += FinishReward;
        AMEvents.Ad.RewardedVideo.Closed += CloseReward;
        AMEvents.Ad.RewardedVideo.Show();
    }

    void FinishReward(int reward)
    {
        CloseReward();
        RewardButton.SetActive(false);
        Success();
    }

    void CloseReward()
    {
        podpiska = false;
        AMEvents.Ad.RewardedVideo.Success -= FinishReward;
        AMEvents.Ad.RewardedVideo.Closed -= CloseReward;
    }
}
