/*
 * Sets the Animator's "Dance" bool from the "PartyOn" and "PartyOff" events, and listens to them
 * only while enabled.
 */
using UnityEngine;

public class PartySubscriber : MonoBehaviour
{
    private Animator animC;

    void Awake()
    {
        // Cached in Awake, which runs before OnEnable subscribes, so the Animator reference is set
        // before any event can arrive.
        animC = GetComponent<Animator>();
    }

    void OnEnable()
    {
        EventAgregator.AddListener("PartyOn", PartyOn);
        EventAgregator.AddListener("PartyOff", PartyOff);
    }

    void OnDisable()
    {
        EventAgregator.RemoveListener("PartyOn",PartyOn);
        EventAgregator.RemoveListener("PartyOff",PartyOff);
    }

    void PartyOn()
    {
        animC.SetBool("Dance",true);
    }

    void PartyOff()
    {
        animC.SetBool("Dance",false);
    }
}
