/*
 * Broadcasts true on CrashSimple and FireCrashStatus when this object is enabled and false when it
 * is disabled, so listeners can follow its active state.
 */
using UnityEngine;

public class CrashChecker : MonoBehaviour {

    private void OnEnable()
    {
        EventAgregator.Invoke("CrashSimple", true);
        EventAgregator.Invoke("FireCrashStatus", true);
    }

    private void OnDisable()
    {
        EventAgregator.Invoke("CrashSimple", false);
        EventAgregator.Invoke("FireCrashStatus", false);
    }
}
