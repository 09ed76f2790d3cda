/// <summary>
/// Tells whether this build sells subscriptions, that is whether the store holds any.
/// </summary>
public static class WithSubscription
{
    public static bool CheckSubscriptions()
    {
        return PELLATORStoreManager.Instance != null && PELLATORStoreManager.Instance.subscriptions.Length > 0;
    }
}
