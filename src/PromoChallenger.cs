/*
 * Alternates the promo banner between PromoPack and PromoTrain on each enable. The saved
 * ShowedPack flag remembers which one was shown last. If the item for the preferred banner is
 * already bought, it falls back to the other. Both show methods need the store and an unbought
 * idTrain item, otherwise nothing changes.
 */
using UnityEngine;

public class PromoChallenger : MonoBehaviour
{
    public GameObject PromoPack;
    public GameObject PromoTrain;
    public string idPack;
    public string idTrain;

    void OnEnable()
    {
        if (PlayerPrefsHelper.GetInt("ShowedPack", 0) == 1)
        {
            if ((PELLATORStoreManager.Instance != null) && (!PELLATORStoreManager.Instance.FindItemByID(idTrain).bought))
            {
                ShowTrain();
            }
            else
            {
                ShowPack();
            }
        }
        else
        {
            if ((PELLATORStoreManager.Instance != null) && (!PELLATORStoreManager.Instance.FindItemByID(idPack).bought))
            {
                ShowPack();
            }
            else
            {
                ShowTrain();
            }
        }
    }

    void ShowPack()
    {
        // Checks idTrain rather than idPack, so once the train is bought the pack banner is not
        // switched either.
        if ((PELLATORStoreManager.Instance != null) && (!PELLATORStoreManager.Instance.FindItemByID(idTrain).bought))
        {
            PromoTrain.SetActive(false);
            PromoPack.SetActive(true);
            PlayerPrefsHelper.SetInt("ShowedPack", 1);
        }
    }

    void ShowTrain()
    {
        if ((PELLATORStoreManager.Instance != null) && (!PELLATORStoreManager.Instance.FindItemByID(idTrain).bought))
        {
            PromoTrain.SetActive(true);
            PromoPack.SetActive(false);
            PlayerPrefsHelper.SetInt("ShowedPack", 0);
        }
    }
}
