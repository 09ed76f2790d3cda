/*
 * On each enable, raises "Iznos" with false unless the store reports "vip" as bought, with a
 * missing store counting as not bought, then adds one trip.
 */
using UnityEngine;

public class EndParams : MonoBehaviour
{

    private void OnEnable()
    {
        if (PELLATORStoreManager.Instance != null)
        {
            if (!PELLATORStoreManager.Instance.FindItemByID("vip").bought)
            {
                EventAgregator.Invoke("Iznos", false);
            }
        }
        else
        {
            EventAgregator.Invoke("Iznos", false);
        }

        GameController.Instance.tripsNow++;
    }
}
