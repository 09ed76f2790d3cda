/*
 * Shows either the VIP or the non-VIP versions of UI objects, based on whether the store's "vip"
 * item is bought. When it is bought, every VipEnabled object is shown and every VipDisabled one
 * hidden; otherwise the reverse, and VipStatus follows the same result. Start applies this once,
 * and VipEndGame calls CheckStatus again after a purchase.
 */
using UnityEngine;

public class VipManager : MonoBehaviour
{
    public static VipManager Instance;
    public GameObject[] VipEnabled;
    public GameObject[] VipDisabled;

    public bool VipStatus;
    void Awake()
    {
        Instance = this;
    }

   void Start()
    {
        CheckStatus();
    }

    public void CheckStatus()
    {
        // With no store instance the non-VIP state applies and VipStatus is reset to false, even
        // if a caller set it to true just before.
        if (PELLATORStoreManager.Instance != null && PELLATORStoreManager.Instance.FindItemByID("vip").bought)
            {
                VipStatus = true;
                foreach (GameObject item in VipEnabled)
                {
                    item.SetActive(true);
                }
                foreach (GameObject item in VipDisabled)
                {
                    item.SetActive(false);
                }
            }
            else
            {
                VipStatus = false;
                foreach (GameObject item in VipEnabled)
                {
                    item.SetActive(false);
                }
                foreach (GameObject item in VipDisabled)
                {
                    item.SetActive(true);
                }
            }
    }
}
