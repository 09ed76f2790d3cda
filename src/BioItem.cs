/*
 * Feeds this train's biography into BiographyManager. On enable, and again 0.5 s after each
 * "PlayBtn" event, Check shows the bio button and passes the localized text and stats. It hides
 * the button instead when BioEnable is off or the menu is not in selectTrains.
 */
using UnityEngine;
using UnityEngine.UI;

public class BioItem : MonoBehaviour
{
    public Sprite[] Photos;
    public Sprite[] Flags;
    public string KeyBio;
    public string Weight;
    public string Capacity;
    public string Power;
    public string Lenght;
    public bool BioEnable;
    string tempBio;

    void OnEnable()
    {
        EventAgregator.AddListener("PlayBtn", Delay);
        Check();
    }

    void OnDisable()
    {
        EventAgregator.RemoveListener("PlayBtn", Delay);
    }

    void Check()
    {
        if (BiographyManager.Instance != null && MenuController.Instance != null)
        {
            if (BioEnable && MenuController.Instance.StatusMenu == MenuController.statusMenu.selectTrains)
            {
                BiographyManager.Instance.BioBtn.SetActive(true);
                // When KeyBio is empty, tempBio keeps its earlier value, which is null on first
                // use.
                if (KeyBio != string.Empty)
                {
                    tempBio = Localizator.GetString(KeyBio);
                }
                BiographyManager.Instance.SetInfo(tempBio, Power, Lenght, Capacity, Weight, Flags, Photos);
            }
            else
            {
                BiographyManager.Instance.BioBtn.SetActive(false);
            }
        }
    }

    void Delay()
    {
        Invoke("Check", 0.5f);
    }
}
