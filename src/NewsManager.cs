/*
 * Shows the notification badge while at least one item in Items has Rated false. UpdateInfo runs
 * once at Start and has to be called again after a rating for the badge to clear.
 */
using UnityEngine;

public class NewsManager : MonoBehaviour
{
    public NewsItem[] Items;
    public GameObject Notification;
    public bool Unrated;
    // Use this for initialization
    void Start()
    {
        UpdateInfo();
    }

    public void UpdateInfo()
    {
        Unrated = false;

        foreach (NewsItem ni in Items)
        {
            if (!ni.Rated)
                Unrated = true;
        }
        Notification.SetActive(Unrated);
    }

}
