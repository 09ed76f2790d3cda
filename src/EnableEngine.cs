/*
 * Ramps the pitch of an AudioSource up when EndGameNextButton raises TrainStarted, subscribing
 * only while the component is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnableEngine : MonoBehaviour
{
    public AudioSource item;
    public float duration = 3f;

    void OnEnable()
    {
        EndGameNextButton.TrainStarted += StartEngine;
    }

    void OnDisable()
    {
        EndGameNextButton.TrainStarted -= StartEngine;
    }

    public void StartEngine()
    {
        StartCoroutine("LerpEngine");
    }

    IEnumerator LerpEngine()
    {
        float start = 0f;
        float target = 1f;
        // Uses unscaled time, so the ramp still runs while the time scale is zero.
        float end = Time.unscaledTime + duration;
        item.pitch = 0.1f;

        while (Time.unscaledTime < end)
        {
            // t grows from 0 to 1 over duration. For example, with duration 3, after 1.5 s t is
            // 0.5 and the pitch is 0.5.
            float t = (end - Time.unscaledTime) / duration;
            t = 1.0f - t;
            item.pitch = Mathf.Lerp(start, target, t);            
            yield return null;
        }
    }
}
