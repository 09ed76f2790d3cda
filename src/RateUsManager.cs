/*
 * Rating popup with star objects. Any SetStar call saves the "Rated" key, so the star container
 * stays hidden the next time the popup is enabled. Ratings of 4 or 5 also open the store page
 * picked by the target flags. Lower ratings only light the stars. SetPhotos swaps the two pictures
 * independently.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateUsManager : MonoBehaviour
{
    public Image Photo1;
    public Image Photo2;
    public Sprite[] PhotoDevelop;
    public Sprite[] PhotoDevelop2;
    public GameObject StarsContainer;
    public string urlGooglePlay;
    public string Amazon;
    public string AppStore;
    public string WinStore;
    public GameObject[] Stars;
    public bool AmazonTarget;
    public bool AppStoreTarget;
    public bool WinStoreTarget;
    public bool GPTarget;


    void OnEnable()
    {
        if (PlayerPrefsHelper.HasKey("Rated"))
        {
            StarsContainer.SetActive(false);
        }
        else
        {
            StarsContainer.SetActive(true);
        }
    }

    /// <summary>
    /// Each case first clears all stars and then lights the first N, so a lower rating after a
    /// higher one shows correctly. Values outside 1 to 5 change no stars but still save "Rated".
    /// </summary>
    public void SetStar(int NumStars)
    {
        SoundPlayer.Instance.PlayClick();
        switch (NumStars)
        {
            case 1:
                foreach (GameObject g in Stars)
                    g.SetActive(false);
                Stars[0].SetActive(true);
                break;
            case 2:
                foreach (GameObject g in Stars)
                    g.SetActive(false);
                Stars[0].SetActive(true);
                Stars[1].SetActive(true);
                break;
            case 3:
                foreach (GameObject g in Stars)
                    g.SetActive(false);
                Stars[0].SetActive(true);
                Stars[1].SetActive(true);
                Stars[2].SetActive(true);
                break;
            case 4:
                foreach (GameObject g in Stars)
                    g.SetActive(false);
                Stars[0].SetActive(true);
                Stars[1].SetActive(true);
                Stars[2].SetActive(true);
                Stars[3].SetActive(true);
                OpenLink();
                break;
            case 5:
                Stars[0].SetActive(true);
                foreach (GameObject g in Stars)
                    g.SetActive(false);
                Stars[0].SetActive(true);
                Stars[1].SetActive(true);
                Stars[2].SetActive(true);
                Stars[3].SetActive(true);
                Stars[4].SetActive(true);
                OpenLink();
                break;
        }
        // Saved for every value, so a low rating also counts as rated and hides the stars next
        // time.
        PlayerPrefsHelper.SetBool("Rated", true);
    }

    public void OpenLink()
    {
        string inputUrl = string.Empty;

        // The checks run in order, so a later flag overrides an earlier one. WinStore beats
        // Amazon, Amazon beats Google Play, and Google Play beats App Store.
        if (AppStoreTarget)
            inputUrl = AppStore;

        if (GPTarget)
            inputUrl = urlGooglePlay;
        if (AmazonTarget)
            inputUrl = Amazon;
        if (WinStoreTarget)
            inputUrl = WinStore;
        Application.OpenURL(inputUrl);
        // Hides the stars immediately after the store link is opened.
        CheckClose();
    }

    void CheckClose()
    {
        StarsContainer.SetActive(false);
    }

    public void SetPhotos(int Num)
    {
        // Both arrays are read at the same index, so each needs at least Num + 1 sprites.
        Photo1.sprite = PhotoDevelop[Num];
        Photo2.sprite = PhotoDevelop2[Num];
    }
}
