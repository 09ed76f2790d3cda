/*
 * Waits DelayLevel seconds after the first scene starts, then clears CustomLevelLoader.firstTime
 * and calls loader.Do(). If firstTime is already false, Awake removes this component.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DelayLoad : MonoBehaviour
{
    public int DelayLevel = 3;

    public static bool isFirstLoad = true;

    public CustomLevelLoader loader;

    void Awake()
    {
        if (CustomLevelLoader.firstTime == false)
        {
            Destroy(this);
        }
    }

    void Update()
    {
        if (isFirstLoad && Time.timeSinceLevelLoad > DelayLevel)
        {
            CustomLevelLoader.firstTime = false;
            loader.Do();
        }
    }
}
