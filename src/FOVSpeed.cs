/*
 * Widens the camera's field of view with train speed, from 50 at rest to 60 at maxSpeed; after
 * AutoStop it eases back toward 50 each frame.
 */
using UnityEngine;

public class FOVSpeed : MonoBehaviour
{
    private Camera cam;
    private bool autoStopped;

    private void Start()
    {
        cam = gameObject.GetComponent<Camera>();
    }

    private void Update()
    {
        if (!autoStopped)
            cam.fieldOfView = 50 + TrainEngine.Instance.speed / TrainEngine.Instance.maxSpeed * 10 ;
        else
            cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, 50, Time.deltaTime);

    }

    public void AutoStop()
    {
        autoStopped = true;
    }

}
