using UnityEngine;

public class OfferOffline : MonoBehaviour
{
    public GameObject[] Prices;
    public GameObject[] Loaders;

    void OnEnable()
    {
        InvokeRepeating("CheckStatusPrices", 0f, 1f);
    }

    void OnDisable()
    {
        CancelInvoke("CheckStatusPrices");
    }

    void CheckStatusPrices()
    {
        foreach (GameObject i in Prices)
        {
            // Prices show only while connected; loaders take their place while offline.
            i.SetActive(AMUtils.AMNetwork.IsConnected());
        }

        foreach (GameObject i in Loaders)
        {
            i.SetActive(!AMUtils.AMNetwork.IsConnected());
        }
    }
}
