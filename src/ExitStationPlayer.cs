/*
 * Raises PlayerExitStationGame when an object tagged CharacterMode enters this trigger.
 */
using UnityEngine;
public class ExitStationPlayer : MonoBehaviour
{
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("CharacterMode"))
        {
            EventAgregator.Invoke("PlayerExitStationGame");
        }
    }
}
