/// <summary>
/// Handles the game's in-game notifications by id; each one handled is logged.
/// </summary>
public static class NotificationManager
{
    public static string LastNotification { get; private set; }

    public static void NotificationHandler(string id)
    {
        LastNotification = id;
        CDebug.Log("Notification: " + id);
    }
}
