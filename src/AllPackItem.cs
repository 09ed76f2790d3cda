using UnityEngine;

/// <summary>
/// The pack of all trains: knows whether the player owns every paid train, through the pack itself
/// or through each train's own purchase.
/// </summary>
public class AllPackItem : MonoBehaviour
{
    public string IdPack = "AllTrainsPack";
    [Header("InApp ID каждого платного поезда:")]
    public string[] IdTrains;

    public bool EachTrainBuyed
    {
        get
        {
            if (PELLATORStoreManager.Instance == null)
                return false;
            if (IsBought(IdPack))
                return true;
            foreach (string id in IdTrains)
            {
                if (!IsBought(id))
                    return false;
            }
            return true;
        }
    }

    bool IsBought(string id)
    {
        PELLATORItemBase item = PELLATORStoreManager.Instance.FindItemByID(id);
        return item != null && item.bought;
    }
}
