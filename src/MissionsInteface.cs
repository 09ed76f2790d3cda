/*
 * Shows the completed-mission window and its reward animation. Missions call SetInformation
 * through the static Instance, and the reward's Success event starts a two-second count-up to
 * double the amount. Start activates the missions, and DisableScene saves game data and
 * deactivates them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class MissionsInteface : MonoBehaviour {
    public static MissionsInteface Instance;
    public GameObject WindowTask;
    public Text Description;
    public Text Gold;
    public RewardGameplay reward;

    void OnEnable() {
        reward.Success += FinishReward;
    }

    void OnDisable() {
        reward.Success -= FinishReward;
    }

    void Start() {
        Instance = this;
        if(GameMissions.Instance !=null){
        GameMissions.Instance.ActivateMissions();
        }
    }

    public void DisableScene(){
        if(DataGraphManager.Instance !=null){
            DataGraphManager.Instance.SaveGameData();
        }
        if(GameMissions.Instance !=null){
            GameMissions.Instance.DiactivateMissions();
        }
        AnalyticsGame.Depo();

    }

    public void SetInformation(string des, int gold){
        Description.text = des;
        Gold.text = "+"+gold;
        // Deactivating first makes the window run its enable logic again, even if it is already
        // shown.
        WindowTask.SetActive(false);
        WindowTask.SetActive(true);

        reward.ShowWindow(gold);
    }

    IEnumerator LerpReward(int coins) {
        Stats.Gold += reward.nowCoins;
        SoundPlayer.Instance.Play("cashier", 0.8f);
        // Unscaled time keeps the count running while timeScale pauses the game. t rises from 0 to
        // 1, so with nowCoins 50 and coins 100 the label reads 75 after one second.
        float end = Time.unscaledTime + 2;
        while (Time.unscaledTime < end) {
            float t = (end - Time.unscaledTime) / 2;
            t = 1.0f - t;
            Gold.text = "+" + (int)Mathf.Lerp(reward.nowCoins, coins, t);
            yield return null;
        }
        Gold.text = "+" + coins;
    }

    public void FinishReward() {
        StartCoroutine("LerpReward", reward.nowCoins * 2);
    }
}
