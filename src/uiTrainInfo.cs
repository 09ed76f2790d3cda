/*
 * Shows a train card's price and its locked or unlocked state from Stats.IsTrainBuyed, refreshing
 * at Start and on each "UpdatePrices" event while enabled.
 */
using UnityEngine;

public class uiTrainInfo : MonoBehaviour {
    public UnityEngine.UI.Text SilverPrice;
    public GameObject Lock;
    public GameObject[] Access;
    public GameObject[] Locked;
    public UnityEngine.UI.Image IconTrain;
    public string Silver;
    public string NameTrain;
    public Color32 None;
    
    void OnEnable()
    {
        EventAgregator.AddListener("UpdatePrices", UpdateInfo);
    }

    void Start()
    {
        UpdateInfo();
    }

    void OnDisable()
    {
        EventAgregator.RemoveListener("UpdatePrices", UpdateInfo);
    }

    public void UpdateInfo()
    {
        // Concatenating with string.Empty turns a null Silver into an empty label.
        SilverPrice.text = string.Empty + Silver;

        // Bought trains hide the lock, show a white icon and swap every Locked object for the
        // Access ones; other trains get the reverse, with the None tint.
        if (Stats.IsTrainBuyed(NameTrain))
        {
            Lock.SetActive(false);
            IconTrain.color = Color.white;
            foreach (var item in Access)
            {
                item.SetActive(true);
            }
            foreach (var item in Locked)
            {
                item.SetActive(false);
            }
        }
        else
        {
            Lock.SetActive(true);
            IconTrain.color = None;
            foreach (var item in Access)
            {
                item.SetActive(false);
            }
            foreach (var item in Locked)
            {
                item.SetActive(true);
            }
        }
    }
}
