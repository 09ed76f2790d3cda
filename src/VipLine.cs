/*
 * On enable, shows the VIP objects and hides the standard ones if the store reports the "vip" item
 * as bought. Otherwise, including when there is no store manager, it does the reverse.
 */
using UnityEngine;
using UnityEngine.UI;

public class VipLine : MonoBehaviour
{
    public GameObject[] VipObjects;
    public GameObject[] StandartObjects;
    public Station EndStandartStation;

    void OnEnable()
    {
        if(PELLATORStoreManager.Instance != null && PELLATORStoreManager.Instance.FindItemByID("vip").bought)
        {
            foreach (var item in VipObjects)
            {
                item.SetActive(true);
            }

            foreach (var item in StandartObjects)
            {
                item.SetActive(false);
            }
        }
        else
        {
            foreach (var item in VipObjects)
            {
                item.SetActive(false);
            }

            foreach (var item in StandartObjects)
            {
                item.SetActive(true);
            }
        }
       
    }
}
