using UnityEngine;

/// <summary>
/// Follows the signal ahead of the player's train: curTarget is that signal and curDist the
/// distance to it, which TrainSpeedLimits reads. SemaphorPoint moves curTarget on as the player
/// passes a signal; Stop ends the following.
/// </summary>
public class SemaphoreController : MonoBehaviour
{
    public static SemaphoreController Instance;

    [HideInInspector]
    public SemItem curTarget;
    [HideInInspector]
    public float CurrentLimit;
    [HideInInspector]
    public int index;
    [HideInInspector]
    public float curDist = 100;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        if (curTarget && Train.player)
        {
            curDist = Vector3.Distance(Train.player.transform.position, curTarget.transform.position);
        }
    }

    /// <summary>
    /// Leaves the signals for the rest of the run, as on the way to the depot; curDist goes back
    /// out of the range where the next signal's limit applies.
    /// </summary>
    public void Stop()
    {
        curTarget = null;
        curDist = 100;
        enabled = false;
    }
}
