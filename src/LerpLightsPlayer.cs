/*
 * Fades the global fog density when the train's state changes: thin fog on entering a station,
 * thicker fog in the tunnel. Each change stops the running fade and starts a new one from the
 * current density, so fades never stack.
 */
using UnityEngine;
using System.Collections;

public class LerpLightsPlayer : MonoBehaviour
{
    Train train;

    float duration = 0.15f;

    void Start()
    {
        train = GetComponent<Train>();
        train.trainState.onStateChange += OnStationEnterExit;
    }

    IEnumerator LerpLights(float target)
    {
        var end = Time.time + duration;
        var startAmbient = RenderSettings.ambientIntensity;
        var startFog = RenderSettings.fogDensity;

        while (Time.time < end)
        {

            // t rises from 0 to 1 over the 0.15 s, so halfway through, the fog sits midway between
            // the start and the target.
            var t = (end - Time.time) / duration;
            t = 1f - t;

            RenderSettings.fogDensity = Mathf.Lerp(startFog, target, t);
            yield return null;
        }

        RenderSettings.fogDensity = target;
    }

    void OnStationEnterExit(TrainState.State state)
    {
        if (state == TrainState.State.onStationEnter)
            LightsOn();

        if (state == TrainState.State.inTunnel)
            LightsOff();
    }

    void LightsOn()
    {
        StopAllCoroutines();
        StartCoroutine("LerpLights", 0.0001f);
    }

    void LightsOff()
    {
        StopAllCoroutines();
        StartCoroutine("LerpLights", 0.04f);
    }
}
