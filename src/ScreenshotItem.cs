/*
 * Only in builds whose build_type is "screenshot", forces Vip shown and BlockVip hidden every
 * frame. In other builds Start disables the component, so Update never runs. OnDisable clears the
 * flag, and Start runs only once, so re-enabling the component does not resume the override.
 */
using UnityEngine;

public class ScreenshotItem : MonoBehaviour
{
    public GameObject BlockVip;
    public GameObject Vip;
    private bool screenshot;
    void Start()
    {
        if (AMConfigsParser.AMBuildParamsInside.build_type != "screenshot")
            this.enabled =false;
        else
            screenshot = true;
    }

    void OnDisable()
    {
        screenshot = false;
    }

    void Update()
    {
        if (screenshot)
        {
            BlockVip.SetActive(false);
            Vip.SetActive(true);
        }
    }
}
