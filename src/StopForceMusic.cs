/*
 * In the menu, makes sure the MusicPlayer and MenuMusic objects are active at Start and hides the
 * music player when an interstitial impression is raised. The first left mouse press after that
 * shows it again and plays its AudioSource.
 */
using UnityEngine;

public class StopForceMusic : MonoBehaviour
{
    private GameObject cacheMusicPlayer;
    private GameObject cacheSoundsPlayer;

    void Awake()
    {
        // Subscribed in Awake and removed in OnDestroy, so the handler lives exactly as long as
        // the object.
        AMEvents.Ad.Interstitial.Impression += OnBannerSounds;
    }

    void OnDestroy()
    {
        AMEvents.Ad.Interstitial.Impression -= OnBannerSounds;
    }

    void Start()
    {
        cacheMusicPlayer = MusicPlayer.Instance.gameObject;
        cacheSoundsPlayer = MenuMusic.Instance.gameObject;
        if (!cacheMusicPlayer.activeSelf)
            cacheMusicPlayer.SetActive(true);
        if (!cacheSoundsPlayer.activeSelf)
            cacheSoundsPlayer.SetActive(true);
    }

    void OnBannerSounds()
    {
        cacheMusicPlayer.SetActive(false);
    }

    void Update()
    {
        if(Input.GetMouseButtonDown(0) && !cacheMusicPlayer.activeSelf)
        {
            cacheMusicPlayer.SetActive(true);
            // Reactivating alone does not restart the music, so Play is called on the first
            // AudioSource found on the object or its children.
            cacheMusicPlayer.GetComponentInChildren<AudioSource>().Play();
        }
    }
}
