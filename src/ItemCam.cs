/*
 * Configures a camera on enable from GameController's skybox and occlusion settings, then follows
 * "CameraSetSkybox" events while enabled. True means open sky: skybox clear, far plane 800 and fog
 * fading to 0. False means solid color, far plane 200 and fog fading to 0.04. On enable it also
 * raises "CamInside" with whether this is an inside camera.
 */
using System.Collections;
using UnityEngine;

public class ItemCam : MonoBehaviour
{
    private Camera cam;
    public enum TypeCam { Inside, Outside};
    public TypeCam StateCam = TypeCam.Inside;

    private void OnEnable()
    {
        // The Camera has to be cached before the two calls below, because both write to it.
        cam = GetComponent<Camera>();
        ChangeEffect(GameController.Instance.SkyboxCamera);
        ChangeOcclusion(GameController.Instance.OcclusionCamera);
        EventAgregator.AddListener("CameraSetSkybox", ChangeEffect);
        //если камера внутри
        if (StateCam == TypeCam.Inside)
        {
            EventAgregator.Invoke("CamInside", true);
        }
        else//снаружи
        {
            EventAgregator.Invoke("CamInside", false);
        }
        
    }

    private void OnDisable()
    {
        EventAgregator.RemoveListener("CameraSetSkybox", ChangeEffect);
    }

    private void ChangeEffect(object param)
    {
        bool skybox = (bool)param;
        if(skybox)
        {
            cam.clearFlags = CameraClearFlags.Skybox;
            cam.farClipPlane = 800;
            // Stopping by name ends any fade still running, so two fades never fight over
            // fogDensity; stopping by name works only because the coroutine is started by its name
            // string.
            StopCoroutine("LerpLights");
            StartCoroutine("LerpLights",false);
        }else
        {
            cam.clearFlags = CameraClearFlags.SolidColor;
            cam.farClipPlane = 200;
            StopCoroutine("LerpLights");
            StartCoroutine("LerpLights",true);
        }
    }

    IEnumerator LerpLights(bool tunnel)
    {
        float duration = 0.15f;
        float startNum = RenderSettings.fogDensity;
        float target;
        if (tunnel) target = 0.04f;
        else target = 0;
        float end = Time.time + duration;

        while (Time.time < end)
        {
            // t rises from 0 to 1 over 0.15 s; for example, halfway through a fade from 0 toward
            // 0.04 the density is 0.02.
            float t = (end - Time.time) / duration;
            t = 1f - t;
            RenderSettings.fogDensity = Mathf.Lerp(startNum, target, t);
            yield return null;
        }
        // The loop can end before t reaches 1, so the target is assigned exactly here.
        RenderSettings.fogDensity = target;
    }

    private void ChangeOcclusion(object param)
    {
        cam.useOcclusionCulling = (bool)param;
    }
}
