/*
 * While enabled and SalesManager reports an active sale, this ticks every second to show the
 * remaining time and unlock the item. When the sale ends or "StopLimited" fires, OffItem stops
 * ticking, clears showSales and locks the item. OffItem2 then applies the same locked state again.
 */
using UnityEngine;
using UnityEngine.UI;

public class LimitedActivator : MonoBehaviour
{
    public Text TimerItem;
    public GameObject Lock, NameTrain;

    void OnEnable ()
    {
        // The listener is paired with its removal in OnDisable; if SalesManager.Instance is null,
        // nothing is scheduled and the item keeps its current look.
        EventAgregator.AddListener("StopLimited", OffItem);
        if(SalesManager.Instance != null)
        {
            if (SalesManager.Instance.showSales) {
            InvokeRepeating("Tick", 0, 1f);
            } else {
            OffItem();
            }
        }
        
    }

    void OnDisable()
    {
        EventAgregator.RemoveListener("StopLimited", OffItem);
        CancelInvoke("Tick");
    }


    public void Tick()
    {
        if(SalesManager.Instance != null)
        {
             if (SalesManager.Instance.showSales) {
            TimerItem.enabled = true;
            TimerItem.text = SalesManager.Instance.GetTime();
            Lock.SetActive(false);
            NameTrain.SetActive(true);
        } else
        {
            OffItem();            
        }
        }
        else { OffItem(); }
       
    }

    public void OffItem()
    {
        CancelInvoke("Tick");
        if (SalesManager.Instance != null)
            SalesManager.Instance.showSales = false;
        TimerItem.enabled = false;
        Lock.SetActive(true);
        NameTrain.SetActive(false);
        // OffItem2 reapplies the locked state 0.2 s later.
        Invoke("OffItem2", 0.2f);
    }

    void OffItem2()
    {
        CancelInvoke("Tick");
        if (SalesManager.Instance != null)
            SalesManager.Instance.showSales = false;
        TimerItem.enabled = false;
        Lock.SetActive(true);
        NameTrain.SetActive(false);
    }
}
