/*
 * Shows the sunrise offer once per app run while the ultimate pack is unbought. The block screen
 * appears first, and two seconds later ActivateOffer counts the session, hides the block and opens
 * the offer. On every other enable it checks once a second and shows Buttons only while the pack
 * is unbought.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OfferButtons : MonoBehaviour
{
    public GameObject BlockScreen;
    public GameObject OfferSunrise;
    public GameObject[] Buttons;

    /// <summary>
    /// Static, so it holds across scenes. It is cleared when the offer is first scheduled, so later
    /// enables go straight to the checking loop.
    /// </summary>
    public static bool show = true;

    public static int numSession = 0;

    void OnEnable()
    {
        SunriseOffer();
    }

    void SunriseOffer()
    {
        if (!UltimatePack.IsBought() && show)
        {
            show = false;

            BlockScreen.SetActive(true);

            Invoke("ActivateOffer", 2);
        }
        else
        {
            InvokeRepeating("Check", 0, 1f);            
        }        
    }

    void OnDisable()
    {
        CancelInvoke("Check");
    }

    void Check()
    {
        if (!UltimatePack.IsBought())
        {
            foreach (GameObject g in Buttons)
            {
                g.SetActive(true);
            }
        }
        else
        {
            foreach (GameObject g in Buttons)
            {
                g.SetActive(false);
            }
        }
    }

    void ActivateOffer()
    {
        numSession++;

        // Unlike numSession, which is static and restarts at zero with the app, this count is
        // saved in prefs and grows across runs.
        int numSessionOffer = PlayerPrefsHelper.GetInt("numSessionWithOffer", 0);

        numSessionOffer++;

        PlayerPrefsHelper.SetInt("numSessionWithOffer", numSessionOffer);

        BlockScreen.SetActive(false);

        OfferSunrise.SetActive(true);

        AnalyticsGame.OfferShow(numSessionOffer, numSession);
    }
}
