/*
 * Destroys its own GameObject the first time any collider enters its trigger.
 */
using UnityEngine;

public class LightsTrain : MonoBehaviour
{
    public bool Depo;

    private void OnTriggerEnter()
    {
        Destroy(gameObject);
    }
}
