/*
 * While enabled, polls the network once a second and shows the price objects when connected or the
 * loader objects when offline.
 */
using UnityEngine;

public class OfferOffline : MonoBehaviour
{
    public GameObject[] Prices;
    public GameObject[] Loaders;

    void OnEnable()
    {
        // The zero delay runs the first check immediately on enable, then repeats every second
        // until OnDisable cancels it.
        InvokeRepeating("CheckStatusPrices", 0f, 1f);
    }

    void OnDisable()
    {
        CancelInvoke("CheckStatusPrices");
    }

    void CheckStatusPrices()
    {
        foreach (GameObject price in Prices)
        {
            // Prices show only while connected; loaders take their place while offline.
            price.SetActive(AMUtils.AMNetwork.IsConnected());
        }

        foreach (GameObject loader in Loaders)
        {
            loader.SetActive(!AMUtils.AMNetwork.IsConnected());
        }
    }
}
