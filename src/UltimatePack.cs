/// <summary>
/// The ultimate pack, the in-app offer shown at start: bought or not, as the store knows it.
/// </summary>
public static class UltimatePack
{
    public const string IdInApp = "UltimatePack";

    /// <summary>
    /// False while there is no store or it has no such item.
    /// </summary>
    public static bool IsBought()
    {
        if (PELLATORStoreManager.Instance == null)
            return false;
        PELLATORItemBase item = PELLATORStoreManager.Instance.FindItemByID(IdInApp);
        return item != null && item.bought;
    }
}
