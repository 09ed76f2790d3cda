/*
 * Drives the loading screen. The fill bar grows each frame and, once full, lets CustomLevelLoader
 * activate the loaded scene, unless the start screen is still up. The static startWindow flag
 * outlives scene loads, so the start screen's fade runs at most once per session and is skipped
 * when ads are disabled. RemoveAds clears the flag and starts the no-ads purchase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadProgressBar : MonoBehaviour
{
    public Text Timer;
    public Image loadIm;

    public Image Clock;
    public Image Girl;

    public Image StartScreen;
    public GameObject startScreen;

    public GameObject TapContinue;
    public GameObject ProgressBar;
    public TweenAlphaCanvas tA;
    int numTime =10;

    private float duration = 1f;
    private float durationColor = 3f;
    private float durationGirl = 6f;

    void Awake () 
	{
        // The flag is cleared as soon as the fade starts, which also lets Update hide the start
        // screen object.
        if (!AMEvents.Ad.Banner.IsAdDisabled() && startWindow)
        {
            StartCoroutine("LerpStart");
            startWindow = false;
            StartScreen.enabled = false;
        }
        else
        {
            StartScreen.color = Color.clear;
        }

        AnalyticsGame.LoadScene();
	}

    private void Start()
    {
        if (AMEvents.Ad.Banner.IsAdDisabled())
        {
            startScreen.SetActive(false);
            startWindow = false;
        }
    }

    void Update ()
    {
        if (AMEvents.Ad.Banner.IsAdDisabled())
        {
            startScreen.SetActive(false);
        }
        else
        {
            startScreen.SetActive(startWindow);
        }

	    
        if (loadIm.fillAmount >= 1f&&!startWindow)
        {
            CustomLevelLoader.Instance.levelAsync.allowSceneActivation = true;
        }
        else
        {
            // At 0.2 per second of smoothed delta time, the bar fills from empty in about 5
            // seconds.
            loadIm.fillAmount += Time.smoothDeltaTime*0.2f;
        }

        // Once loader progress reaches 0.9, the bar is set to that progress each frame after the
        // increment.
        if (CustomLevelLoader.Progress >= .9 && CustomLevelLoader.Progress <= 1.0)
        {
            loadIm.fillAmount = CustomLevelLoader.Progress;
        }
	}

    public static bool startWindow = true;
    public void RemoveAds()
    {
        startWindow = false;
        startScreen.SetActive(false);
        InAppSubway.Instance.BuyNoADS();
    }
    
    void ExitFullScreen()
    {
        startWindow = false;
    }


    /// <summary>
    /// Fills the clock image from 0 to 1 over duration seconds.
    /// </summary>
    IEnumerator LerpClock()
    {
        float end = Time.time + duration;
        float startNum = 0;
        while (Time.time < end)
        {
            float t = (end - Time.time) / duration;
            t = 1.0f - t;
            Clock.fillAmount = Mathf.Lerp(startNum, 1, t);
            yield return null;
        }
    }
    
    IEnumerator LerpGirl()
    {
        float end = Time.time + durationGirl;
        float startNum = 0;
        while (Time.time < end)
        {
            float t = (end - Time.time) / durationGirl;
            t = 1.0f - t;
            // Lerping from the current color each frame makes the fade approach white faster than
            // a linear fade over durationGirl.
            Girl.color = Color32.Lerp(Girl.color, Color.white, t);
            yield return null;
        }
    }

    IEnumerator LerpStart()
    {
        float end = Time.time + durationGirl;
        float startNum = 0;
        while (Time.time < end)
        {
            float t = (end - Time.time) / durationGirl;
            t = 1.0f - t;
            StartScreen.color = Color32.Lerp(StartScreen.color, Color.clear, t);
            yield return null;
        }
    }

    /// <summary>
    /// Tints the clock from white to green over durationColor seconds.
    /// </summary>
    IEnumerator LerpColor()
    {
        float end = Time.time + durationColor;
        Color StartColor = Color.white;
        while (Time.time < end)
        {
            float t = (end - Time.time) / durationColor;
            t = 1.0f - t;
            Clock.color = Color32.Lerp(StartColor, Color.green, t);
            yield return null;
        }
    }
}
