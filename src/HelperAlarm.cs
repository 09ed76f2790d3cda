using UnityEngine;

/// <summary>
/// The alarm window that tells the player a purchase could not be made (no store, no connection
/// or a failed refresh).
/// </summary>
public class HelperAlarm : MonoBehaviour
{
    public static HelperAlarm Instance;
    public GameObject AlarmWindow;

    void Awake()
    {
        Instance = this;
    }

    public void CrossAlarm()
    {
        // Off and on again, so the window's tweens replay when it is already open.
        AlarmWindow.SetActive(false);
        AlarmWindow.SetActive(true);
    }
}
