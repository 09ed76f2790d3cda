/*
 * Blinks a group of objects while enabled: after StartDelay and then every TimeBetween seconds, it
 * sets all Objects to the opposite of the first object's state, so they switch together. Objects
 * must have at least one entry.
 */
using UnityEngine;

public class IntervalActivator : MonoBehaviour
{
    public GameObject[] Objects;
    public float TimeBetween;
    public float StartDelay;

    void OnEnable()
    {
        InvokeRepeating("Check",StartDelay,TimeBetween);
    }
    void OnDisable()
    {
        CancelInvoke("Check");
    }
    void Check()
    {
        if (Objects[0].activeSelf)
        {
            foreach (GameObject Item in Objects)
            {
                Item.SetActive(false);
            }
        }
        else
        {
            foreach (GameObject Item in Objects)
            {
                Item.SetActive(true);
            }
        }
    }
}
