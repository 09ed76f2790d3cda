/*
 * Builds a share card. SetData copies the current graph's dates, slider values, bar labels and max
 * into the repost copies. It then shows total trips and one character image, and takes a VSSHARE
 * screenshot a second later. When the screenshot arrives, the share button is opened. Instance is
 * assigned in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using AppAdvisory.SharingSystem;

public class RepostManager : MonoBehaviour
{
	public static RepostManager Instance;
	public UnityEngine.UI.Text[] InputDates, RepostDates;
	public UnityEngine.UI.Slider[] InputTrips, RepostTrips;
	public Text InputMax, RepostMax;
	public Text[] InputHandleData, RepostHandleData;
    public GameObject[] Pers_Images;
    public Text TotalTrips;
    public GameObject RepostBtn;

	void OnEnable()
	{
        // The screenshot subscription is paired with the unsubscribe in OnDisable.
        VSSHARE.OnScreenshotTaken += OnScreenShotTakenDelegate;
    }
    void Start()
    {
        Instance = this;
    }

    void OnDisable()
    {
        VSSHARE.OnScreenshotTaken -= OnScreenShotTakenDelegate;
    }

	public void SetData()
	{
       
		// The loop length comes from InputDates, so every Repost array, InputTrips and
		// InputHandleData must be at least that long.
		for (int i = 0; i < InputDates.Length; i++)
		{
			RepostDates[i].text = InputDates[i].text;
			RepostTrips[i].value = InputTrips[i].value;
			RepostHandleData[i].text = InputHandleData[i].text;
		}
		RepostMax.text = InputMax.text;
        string tempWord = Localizator.GetString("ShareTrips");
        tempWord = tempWord.ToUpper();
        TotalTrips.text = string.Empty + tempWord + " : <color=#ffa500ff>" + Stats.Trips + "</color>";
        foreach (var item in Pers_Images)
        {
            item.SetActive(false);
        }
        // The stored "persImage" index, default 0, must be within Pers_Images.
        Pers_Images[PlayerPrefs.GetInt("persImage", 0)].SetActive(true);
        Invoke("Open", 1);
    }

    void OnScreenShotTakenDelegate(Texture2D screen)
    {
        VSSHARE.DOOpenScreenshotButton();
    }

    void Open()
    {
       VSSHARE.DOTakeScreenShot();
    }
	

	public void SetBtn(bool active)
	{
		RepostBtn.SetActive(active);
	}

	public void SetButton()
	{
		RepostBtn.SetActive(true);
        Debug.Log("SetButton");
	}
}
