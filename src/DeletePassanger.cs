/*
 * When a Passanger-tagged collider that has a PassangerController enters this trigger while in the
 * goExit state, it is removed from the station and handed back to the passenger pool.
 */
using UnityEngine;

public class DeletePassanger : MonoBehaviour
{
    public Station StationManager;

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Passanger"))
        {
            PassangerController pass = col.GetComponent<PassangerController>();
            if (pass != null)
            {
                if (pass.state == PassangerController.PState.goExit)
                {
                    StationManager.DeletePassanger(pass);
                    PassangersManager.Instance.ReturnPassanger(pass);
                }
            }
            else
            {
                return;
            }
        }
    }
}
