/*
 * Holds the dead flag of the passenger-mode player and exposes the latest awakened instance
 * statically, cleared on disable. DeadPlayer acts only once. It sets isDead, unlocks the rigidbody
 * for gravity when kill is true, and disables the FPSController and HeadBob.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class PlayerPassanger : MonoBehaviour
{
    public static PlayerPassanger Instance;

    private Rigidbody rb;
    public bool isDead = false;

    void Awake()
    {
        rb = this.GetComponent<Rigidbody>();
        Instance = this;
    }

    void OnDisable()
    {
        Instance = null;
    }

    public void DeadPlayer(bool kill)
    {
        if (!isDead)
        {
            isDead = true;
            if (kill)
            {
                rb.freezeRotation = false;
                rb.isKinematic = false;
                rb.useGravity = true;
            }
            gameObject.GetComponent<FPSController>().enabled = false;
            gameObject.GetComponentInChildren<HeadBob>().enabled = false;
        }
    }
}
