using UnityEngine;

/// <summary>
/// The crash mini-game: isPlaing is true while its controller is active.
/// </summary>
public class MiniGameCrashController : MonoBehaviour
{
    public static bool isPlaing;

    void OnEnable()
    {
        isPlaing = true;
    }

    void OnDisable()
    {
        isPlaing = false;
    }
}
