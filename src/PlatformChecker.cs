/*
 * Invokes the Android UnityEvent list set in the inspector once, when the object wakes.
 */
using UnityEngine;
using UnityEngine.Events;

public class PlatformChecker : MonoBehaviour
{
    [SerializeField] private UnityEvent androidEvents;
    [SerializeField] private UnityEvent iosEvents;

    void Awake()
    {
	    androidEvents.Invoke();
    }
}
