using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the game's notifications on the HUD: NotificationHandler(id) shows the text of the id for
/// ShowSeconds.
/// </summary>
public class NotificationManager : MonoBehaviour
{
    public static Action<string> NotificationHandler = delegate { };

    public Text NotificationText;
    public float ShowSeconds = 3f;

    void OnEnable()
    {
        NotificationHandler += Show;
    }

    void OnDisable()
    {
        NotificationHandler -= Show;
    }

    void Show(string id)
    {
        NotificationText.text = Localizator.GetString(id);
        NotificationText.gameObject.SetActive(true);
        CancelInvoke("Hide");
        Invoke("Hide", ShowSeconds);
    }

    void Hide()
    {
        NotificationText.gameObject.SetActive(false);
    }
}
