/*
 * Unlocks menu trains through rewarded videos. Two PlayerPrefs counters start at needRewards: the
 * shared "NeedRewards" key drives the labels and buttons, and "NeedRewards" plus the train index
 * decides when the selected train is bought. GetReward subscribes to Success and Closed for one
 * viewing, FinishReward lowers both counters and refreshes through OnTrainSet, and Update keeps
 * the buttons in step with the network and ad readiness.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RewardSaleCostili : MonoBehaviour
{
    
    public List<Button> rewardButtons = new List<Button>();
    public List<GameObject> noInetObjects = new List<GameObject>();
    public List<Text> countRewardText = new List<Text>();

    public int needRewards = 10;
    public Sprite activeImg;
    public Sprite deactiveImg;
    
    private int indexTrain;
    private GameObject nowTrain;
    private bool podpiska;
    
    
    private void OnEnable()
    {
        EventAgregator.AddListener("SetTrain", OnTrainSet);
        // Closed triggers a button refresh.
        AMEvents.Ad.RewardedVideo.Closed += InitReward;
    }

    private void OnDisable()
    {
        EventAgregator.RemoveListener("SetTrain", OnTrainSet);
        AMEvents.Ad.RewardedVideo.Closed -= InitReward;
    }

    void OnTrainSet(object train)
    {
        InitReward();
        // The "SetTrain" payload must be a GameObject with a MenuTrain component; its index picks
        // the per-train key that FinishReward and OpenTrain use later.
        nowTrain = train as GameObject;
        Debug.Log(nowTrain);
        MenuTrain menuTrain = nowTrain.GetComponent<MenuTrain>();
        indexTrain = menuTrain.Index;

        foreach (var text in countRewardText)
        {
            // Shows videos watched out of those needed: with needRewards 10 and the shared key at
            // 7, each label reads 3/10.
            text.text = (needRewards - GetRewardCount(string.Empty)) + "/" + needRewards;
        }
        
        // A train whose own key is 0 (counted down by each video, or set by OpenTrain) is bought
        // and marked free; a missing key falls back to needRewards, so it stays locked.
        if (GetRewardCount(menuTrain.Index.ToString()) <= 0)
        {
            Stats.BuyTrain(TrainsManagerInterface.Instance.NameTrain);
            EventAgregator.Invoke("UpdatePrices");
            
            TrainLocker trainLocker = nowTrain.GetComponent<TrainLocker>();
            // Whichever locker the train carries is marked free.
            if (trainLocker)
            {
                trainLocker.FreeTrain = true;
            }
            else
            {
                inAppLocker inAppLocker = nowTrain.GetComponent<inAppLocker>();
                inAppLocker.isFree = true;
            }
            
            AnalyticsGame.Reward_video_BuyTrain_Buy();
            foreach (var Train in TrainModelSpawner.Instance.MenuTrains)
            {
                Train.SetActive(false);
            }

            // Shows again only the currently selected menu train model after the purchase.
            TrainModelSpawner.Instance.MenuTrains[TrainUISpawner.Instance.CurTrain].SetActive(true);

        }

        // Once the shared counter is used up, every reward button is hidden.
        if (GetRewardCount(string.Empty) <= 0)
        {
            foreach (var rewardButton in rewardButtons)
            {
                rewardButton.gameObject.SetActive(false);
            }
        }
            
        
        foreach (var Train in TrainModelSpawner.Instance.MenuTrains)
        {
            Train.SetActive(false);
        }

        TrainModelSpawner.Instance.MenuTrains[TrainUISpawner.Instance.CurTrain].SetActive(true);
    }

    void Update()
    {
        // Runs every frame, so buttons and offline hints follow the connection and ad readiness
        // without waiting for an event.
        InitReward();
    }

    private void Podpiska()
    {
        // podpiska records the subscription, so repeated GetReward calls add the handlers only
        // once.
        podpiska = true;
        AMEvents.Ad.RewardedVideo.Success += FinishReward;
        AMEvents.Ad.RewardedVideo.Closed += CloseReward;
    }

    private void Otpiska()
    {
        podpiska = false;
        AMEvents.Ad.RewardedVideo.Success -= FinishReward;
        AMEvents.Ad.RewardedVideo.Closed -= CloseReward;
        AMEvents.Ad.RewardedVideo.Impression -= Podpiska;
    }
    public void GetReward()
    {
        if (!podpiska)
        {
            Podpiska();
        }
        SoundPlayer.Instance.PlayClick();
        // In the editor the reward is granted at once, without showing a video.
        if (Application.isEditor)
        {
            FinishReward();
        }
        else
        {
            AMEvents.Ad.RewardedVideo.Show();
            
            AnalyticsGame.Reward_video_BuyTrain_Show();
        }
    }
    public void OpenTrain()
    {
        // Unlocks the current train directly: its own key becomes 0, so the OnTrainSet that
        // follows buys it, and the shared counter still drops by one.
        PlayerPrefsHelper.SetInt("NeedRewards", GetRewardCount(string.Empty) - 1);
        PlayerPrefsHelper.SetInt("NeedRewards"+indexTrain.ToString(), 0);
        OnTrainSet(nowTrain);
    }

    private void CloseReward()
    {
        // Closing the video also unsubscribes, so the handlers last for a single viewing.
        Otpiska();
    }

    private void FinishReward(int Reward = 0)
    {
        Otpiska();
        AnalyticsGame.Reward_video_Success();
        // Each successful video lowers the shared counter and the train's own by one; neither is
        // clamped at 0.
        PlayerPrefsHelper.SetInt("NeedRewards", GetRewardCount(string.Empty) - 1);
        PlayerPrefsHelper.SetInt("NeedRewards" + indexTrain, GetRewardCount(indexTrain.ToString()) - 1);
        OnTrainSet(nowTrain);
    }

    private int GetRewardCount(string trainIndex)
    {
        // An empty argument reads the shared key, and a missing key reads as needRewards.
        return PlayerPrefsHelper.GetInt("NeedRewards" + trainIndex, needRewards);
    }

    private void InitReward()
    {
        // Covers three states: offline, online without a ready video, and online with a video
        // ready.
        if (AMUtils.AMNetwork.IsConnected())
        {
            if (AMEvents.Ad.RewardedVideo.IsReady())
            {
                SwitchInet(true, true);
            }
            else
            {
                SwitchInet(true, false);
            }
        }
        else
        {
            SwitchInet(false);
        }
    }

    private void SwitchInet(bool isConnect, bool rewardIsReady = false)
    {
        // Offline hints show only when disconnected, and count labels show only when connected.
        foreach (var gameObject in noInetObjects)
        {
            gameObject.SetActive(!isConnect);
        }

        foreach (var text in countRewardText)
        {
            text.gameObject.SetActive(isConnect);
        }

        if (isConnect)
        {
            // Only this branch enables the Button components and gives them the active sprite; the
            // other branches disable them with the inactive sprite, so clicks work only when
            // online with a video ready.
            if (rewardIsReady)
            {
                foreach (var rewardButton in rewardButtons)
                {
                    rewardButton.GetComponent<Image>().sprite = activeImg;
                    rewardButton.enabled = isConnect;
                }
            }
            else
            {
                foreach (var rewardButton in rewardButtons)
                {
                    rewardButton.GetComponent<Image>().sprite = deactiveImg;
                    rewardButton.enabled = rewardIsReady;
                }
            }
        }
        else
        {
            foreach (var rewardButton in rewardButtons)
            {
                rewardButton.GetComponent<Image>().sprite = deactiveImg;
                rewardButton.enabled = isConnect;
            }
        }
    }

}
