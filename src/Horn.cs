/*
 * Runs the train horn. PlayClip starts a looping horn plus a one-shot SoundPlayer sound. Release
 * turns the loop off, fades the volume over duration and stops the source after 2 s. VRHorn is a
 * one-second press and release. Each press cancels a pending fade and stop, so a horn pressed
 * again during its fade goes back to full volume.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Horn : MonoBehaviour
{
    public static Horn Instance;
    public AudioSource hornSource;
    public AudioClip[] clip;
    private float firstTapTime;
    private bool isTaping;
    private float longTapTime = 0.5f;
    private float duration = 0.5f;

    void Start()
    {
        // Instance is set in Start, so other objects can only reach it after this Start has run.
        Instance = this;
    }

    public void PlayClip()
    {
        if (UserSettings.SoundEnabled)
        {
            hornSource.volume = UserSettings.SoundVolume;
            AnalyticsGame.ControlHorn();
            SoundPlayer.Instance.Play("horn", 0.3f);
            // Cancels the fade and the scheduled Stop left over from a previous Release before the
            // loop restarts.
            StopCoroutine("Lerp");
            CancelInvoke("Stop");
            hornSource.loop = true;
            hornSource.Play();
            EventAgregator.Invoke("Horn");
        }
    }

    public void Release()
    {
        hornSource.loop = false;
        StartCoroutine("Lerp");
        // Hard stop 2 s after release, in case the clip is still sounding after the fade.
        Invoke("Stop", 2f);
    }

    private void Stop()
    {
        if (hornSource.isPlaying)
            hornSource.Stop();
    }

    private IEnumerator Lerp()
    {
        float end = Time.time + duration;
        float startNum = UserSettings.SoundVolume;

        // Fades from the volume setting to 0 and exits early if the source stops. For example,
        // with duration 0.5 and volume 1, after 0.25 s the volume is 0.5.
        if (hornSource.isPlaying)
        {
            while (Time.time < end)
            {
                if (hornSource.isPlaying)
                {
                    float t = (end - Time.time) / duration;
                    t = 1.0f - t;
                    hornSource.volume = Mathf.Lerp(startNum, 0f, t);
                    yield return null;
                }
                else
                {
                    break;
                }
            }
        }
    }

    public void VRHorn()
    {
        CancelInvoke("Release");
        CancelInvoke("Stop");
        StopCoroutine("Lerp");
        PlayClip();
        // Release runs after 1 s, giving a one-second horn blast.
        Invoke("Release", 1f);
    }
}
