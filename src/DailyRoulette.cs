/*
 * Runs the daily bonus roulette. A rewarded video opens the roulette, a spin plays two tweens with
 * a looping sound, and the won amount is counted up on a card. That amount is multiplied by
 * ResultKoef, passed to ShopSubway as the daily bonus, and then shown in a prize window.
 */
using UnityEngine;
using System.Collections;
using AMEvents;
using UnityEngine.UI;

public class DailyRoulette : MonoBehaviour {
	
	public static DailyRoulette Instance;
	public TweenTransform TopRoulette;
	public TweenTransform DownRoulette;
    public GameObject[] CursorsTarget;
    public GameObject MainWindow;
    public GameObject RouletteWindow;
    public GameObject PrizeWindow;
    public Button SpinBtn;
	public Text ResultCard;
	public Button ActiveCoins;
    public int ResultGold;
    public int ResultSilver;
    public int ResultKoef=1;
    public string Valute;
    public string TargetValute;
    public float Duration;
    public GameObject GameSoundLoop;
    public bool podpiska = false;

	void Awake() {
		Instance = this;
	}

    /// <summary>
    /// Removes both ad handlers, so the next TryOpenWindow starts with none. It also restores
    /// normal time scale and resets the wheel two seconds after the roulette opens.
    /// </summary>
    private void SuccessReward(int Reward = 0)
    {
        Time.timeScale = 1f;
        AMEvents.Ad.RewardedVideo.Success -= SuccessReward;
        AMEvents.Ad.RewardedVideo.Closed -= FailedReward;
        MainWindow.SetActive(true);
        RouletteWindow.SetActive(true);
        PrizeWindow.SetActive(false);
        Invoke("OnReset", 2f);
        Debug.Log("Success_Reward+++++++++++ Main Window Status=" + MainWindow.activeSelf);
        podpiska = false;
    }

    private void FailedReward()
    {
        AMEvents.Ad.RewardedVideo.Success -= SuccessReward;
        AMEvents.Ad.RewardedVideo.Closed -= FailedReward;
        Time.timeScale = 1f;
        Debug.Log("FAILEDREWARD++++++++++++++++");
        podpiska = false;
    }

    public void OpenPrize()
	{
		
		
	}
	
	public void StartSpin()
	{
        TopRoulette.ResetToBeginning();
        TopRoulette.PlayForward();
        DownRoulette.ResetToBeginning();
        DownRoulette.PlayForward();
        SpinBtn.interactable = false;
        StartSound();

	}
	public void StartSound()
	{
		GameSoundLoop.SetActive(true);
	}
	
	public void PlayFinalSound()
	{
		GameSoundLoop.SetActive(false);
		SoundPlayer.Instance.Play("drum_roll_finish",2f); 
	}
	
	public void OpenPrizeWindow()
	{
		RouletteWindow.SetActive(false);
		PrizeWindow.SetActive(true);
		Debug.Log("OpenPrize___ID___");
	}
	 
	/// <summary>
	/// Picks the currency by TargetValute, where anything but Gold counts as silver. It multiplies
	/// that result in place and counts the card up from the unmultiplied amount. For gold with a
	/// factor of 1, Duration becomes 0, so the count is skipped.
	/// </summary>
	public void  SetAnimationCoins()
	{
		if(TargetValute == "Gold")
		{
			Valute = Localizator.GetString("golx");
			int StartMoney = ResultGold;
            ResultGold = ResultGold * ResultKoef;
            if (ResultKoef == 1)
            {
               Duration = 0;
            }
			StartCoroutine("LerpCoins", StartMoney);
		}
		else
		{					
            int StartMoney = ResultSilver;
			ResultSilver = ResultSilver * ResultKoef;
			Valute = Localizator.GetString("silxw");
			StartCoroutine("LerpCoins", StartMoney);
		}
		
	}

    /// <summary>
    /// Counts the card from the base amount to the base times ResultKoef over Duration seconds.
    /// With base 100, factor 3 and Duration 2, t is 0.5 after one second and the card shows 200.
    /// With Duration 0 the loop never runs, so there is no division by zero.
    /// </summary>
    IEnumerator LerpCoins(int ResultMoney)
    {
        float end = Time.time + Duration;
        float startNum = ResultMoney;
        float endNum = ResultMoney*ResultKoef;
        while (Time.time < end)
        {
            float t = (end - Time.time)/Duration;
            t = 1 - t;
            ResultCard.text = string.Empty+(int)Mathf.Lerp(startNum, endNum, t)+" "+ Valute;
            yield return null;
        }
        
        ResultCard.text = string.Empty+ (int)endNum +" "+Valute;

        // Both results are passed, but only the chosen currency was multiplied in
        // SetAnimationCoins.
        ShopSubway.Instance.SetDailyBonus(ResultGold, ResultSilver);
        Invoke("OpenPrizeWindow", 1f);
    }
	
	public void test()
	{
		Debug.Log("CloseWindowFinal_______________--=-=-=-=-=");
	}
	
	/// <summary>
	/// Re-enables ActiveCoins and shows the roulette instead of the prize. Both wheel tweens are
	/// rewound after their coroutines stop. Every target cursor is hidden by rewinding and
	/// disabling its alpha tween and zeroing its image alpha.
	/// </summary>
	public void OnReset()
	{
		ActiveCoins.interactable = true;
		RouletteWindow.SetActive(true);
		PrizeWindow.SetActive(false);
		Debug.Log("ON_RESET+_+_+_+_+_+_+_+ON RESET");
        

        TopRoulette.StopAllCoroutines();
		TopRoulette.ResetToBeginning();
		TopRoulette.gameObject.transform.position = new Vector3(TopRoulette.transform.position.x, TopRoulette.transform.position.y, TopRoulette.transform.position.z);
		DownRoulette.StopAllCoroutines();
        DownRoulette.ResetToBeginning();
        DownRoulette.gameObject.transform.position = new Vector3(DownRoulette.transform.position.x, DownRoulette.transform.position.y, DownRoulette.transform.position.z);
        foreach (GameObject cursor in CursorsTarget)
        {
            cursor.GetComponent<TweenAlphaCanvas>().ResetToBeginning();
            cursor.GetComponent<TweenAlphaCanvas>().enabled = false;
            cursor.GetComponent<Image>().color = new Color(255, 255, 255, 0);
        }
    }
	
    /// <summary>
    /// Ignored while an ad attempt is pending, so repeated taps do not add the handlers twice.
    /// </summary>
    public void TryOpenWindow()
    {
        if (podpiska == false)
        {
            podpiska = true;
            AMEvents.Ad.RewardedVideo.Success += SuccessReward;
            AMEvents.Ad.RewardedVideo.Closed += FailedReward;
            AMEvents.Ad.RewardedVideo.Show();
        }
     }
}
