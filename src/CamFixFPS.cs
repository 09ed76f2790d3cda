/*
 * Turns off the camera's automatic rendering and renders it by hand every `time` seconds, a value
 * read only when the component is enabled.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CamFixFPS : MonoBehaviour
{
    float elapsed;
    public float time = 1f;
    Camera cam;

    void OnEnable()
    {
        cam = GetComponent<Camera>();
        cam.enabled = false;
        InvokeRepeating("Snap", 0f, time);
    }

    void OnDisable()
    {
        CancelInvoke("Snap");
    }

    void Snap()
    {
        cam.Render();
    }
}
