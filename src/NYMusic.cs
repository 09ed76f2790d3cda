/*
 * Plays special music on an object kept across scene loads, with only the first instance
 * surviving. The SpecialMusicOn and SpecialMusicOff events start a LerpMusic fade in or out.
 * Whenever an NGameMenu exists, Update sets the volume to the music setting every frame, which
 * takes over from any fade.
 */
using System.Collections;
using UnityEngine;

public class NYMusic : MonoBehaviour
{
    public static NYMusic Instance;
    public AudioSource Music;
    public float duration;
    private bool mute;    
    public bool playing;
    public bool stoping;
    public bool game;

    private void Start()
    {
        if (Instance)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    private void Update()
    {
        if (NGameMenu.Instance != null)
        {
            Music.volume = UserSettings.MusicVolume;
        }
    }

    private void OnEnable()
    {
        EventAgregator.AddListener("SpecialMusicOn", StartMusic);
        EventAgregator.AddListener("SpecialMusicOff", StopMusic);
    }

    private void OnDisable()
    {
        EventAgregator.RemoveListener("SpecialMusicOn", StartMusic);
        EventAgregator.RemoveListener("SpecialMusicOff", StopMusic);
    }

    public void StartMusic()
    {
        mute = false;
        playing = true;
        // Stopping the running fade first means only one LerpMusic runs, and the new fade starts
        // from whatever volume the old one reached.
        StopCoroutine("LerpMusic");
        StartCoroutine("LerpMusic");
    }

    public void StopMusic()
    {
        mute = true;
        stoping = true;        
        StopCoroutine("LerpMusic");
        StartCoroutine("LerpMusic");       
    }

    /// <summary>
    /// Called as a game starts. In the game the volume follows the music setting every frame, so
    /// the special music goes on only if the chosen train has turned it on; otherwise it stops.
    /// </summary>
    public void CheckTrainBeforeStart()
    {
        if (mute || Music.volume <= 0f)
        {
            Music.Stop();
        }
    }

    private IEnumerator LerpMusic()
    {
        // Fades linearly from the current volume to the target over duration. For example, from 0
        // to 0.8 over 2 s, the volume is 0.4 after 1 s. With a duration of 0 the loop is skipped
        // and the final volume is set at once.
        float end = Time.time + duration;
        float endVolume;
        if (mute)
            endVolume = 0;
        else
            endVolume = UserSettings.MusicVolume;

        float startNum = Music.volume;
        while (Time.time < end)
        {
            float t = (end - Time.time) / duration;
            t = 1.0f - t;
            Music.volume = Mathf.Lerp(startNum, endVolume, t);
            yield return null;
        }
        // Sets the exact end volume, since the last frame of the loop can stop short of it.
        if (mute)
        {
            Music.volume = 0f;
        }
        else
            Music.volume = UserSettings.MusicVolume;
        playing = false;
        stoping = false;
    }
}
