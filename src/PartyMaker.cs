/*
 * Raises "PartyOn" when enabled and "PartyOff" when disabled.
 */
using UnityEngine;

public class PartyMaker : MonoBehaviour
{
    void OnEnable()
    {
        EventAgregator.Invoke("PartyOn");
    }

    void OnDisable()
    {
        EventAgregator.Invoke("PartyOff");
    }

}
