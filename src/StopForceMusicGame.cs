using UnityEngine;

/// <summary>
/// In game, an interstitial or the pause menu hides both music objects; they come back in Play
/// state, also when the menu's interstitial hid only the music.
/// </summary>
public class StopForceMusicGame : MonoBehaviour
{
    private GameObject cacheMusic;
    private GameObject cacheSounds;

    void Awake()
    {
        cacheMusic = MusicPlayer.Instance.gameObject;
        cacheSounds = MenuMusic.Instance.gameObject;
        AMEvents.Ad.Interstitial.Impression += OnBannerSoundsGame;        
    }

    void OnDestroy()
    {
        AMEvents.Ad.Interstitial.Impression -= OnBannerSoundsGame;
    }

    void Update()
    {
        if ((!cacheMusic.activeSelf || !cacheSounds.activeSelf) && NGameMenu.Instance.State == NGameMenu.NGameMenuState.Play)
        {
            cacheMusic.SetActive(true);
            cacheSounds.SetActive(true);
        }
        // Runs every frame while paused, so the music stays hidden for the whole pause.
        if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Pause)
        {
            OnBannerSoundsGame();
        }
    }

    void OnBannerSoundsGame()
    {
        cacheMusic.SetActive(false);
        cacheSounds.SetActive(false);
    }
}
