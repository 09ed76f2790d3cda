/*
 * Counts enables in NumRated until ShowRateNum is reached, then arms OpenWindow and saves Rated so
 * counting stops. TryOpenRateUs shows the window once while it is armed. Later resets the count
 * and clears Rated so the cycle restarts. NoThanks stops it for good.
 */
using UnityEngine;

public class RateUsPromo : MonoBehaviour
{

    [Header("На какой раз показываем окно:")]
    public int ShowRateNum;

    public GameObject RateWindow;
    public string urlLink;
    public int temp;
    public bool OpenWindow;

    void OnEnable()
    {
        if (!PlayerPrefsHelper.HasKey("Rated"))
        {
            CheckRate();
        }
    }
    public void CheckRate()
    {
        // With ShowRateNum 3, the first three enables count 1, 2, 3, and the fourth arms the
        // window and stores 4.
        if (PlayerPrefsHelper.GetInt("NumRated", 0) < ShowRateNum)
        {
            temp = PlayerPrefsHelper.GetInt("NumRated", 0);
            temp++;
            PlayerPrefsHelper.SetInt("NumRated", temp);
        }
        else
        {
            temp = PlayerPrefsHelper.GetInt("NumRated", 0);
            temp++;
            OpenWindow = true;
            PlayerPrefsHelper.SetInt("NumRated", temp);
            PlayerPrefsHelper.SetBool("Rated", true);
        }
    }

    public void Later()
    {
        PlayerPrefsHelper.SetInt("NumRated", 0);
        PlayerPrefsHelper.DeleteKey("Rated");
    }

    public void NoThanks()
    {
        PlayerPrefsHelper.SetBool("Rated", true);
    }

    public void OpenURL()
    {
        Application.OpenURL(urlLink);
        RateWindow.SetActive(false);
    }


    public void TryOpenRateUs()
    {
        if (OpenWindow == true)
        {
            OpenWindow = false;
            RateWindow.SetActive(true);
        }
    }
}
