/*
 * Buys the store item whose ID is in idInApp and logs the success or failure callback with that
 * ID.
 */
using UnityEngine;

public class TestInAppBuy : MonoBehaviour
{

    public string idInApp;
    
    public void TryBuy()
    {
        PELLATORStoreManager.Instance.BuyItem(PELLATORStoreManager.Instance.FindItemByID(idInApp), Success, Fail);
    }

    public void Success(PELLATORItemBase item)
    {
        Debug.Log("SuccessTest_" + idInApp);
    }

    public void Fail(PELLATORItemBase item)
    {
        Debug.Log("FailTest" + idInApp);
    }
    

   
}
