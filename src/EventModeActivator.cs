/*
 * On enable, activates every object in ObjectSeter only when PassangerMode is set and
 * CharacterMode is 1. Otherwise it deactivates them all.
 */
using UnityEngine;

public class EventModeActivator : MonoBehaviour {

    public bool PassangerMode;

    public GameObject[] ObjectSeter;

    void OnEnable () {

        if (PassangerMode && (Stats.CharacterMode == 1))
        {
            foreach (GameObject item in ObjectSeter)
            {
                item.SetActive(true);
            }
        }
        else
        {
            foreach (GameObject item in ObjectSeter)
            {
                item.SetActive(false);
            }
        }
	}
}
