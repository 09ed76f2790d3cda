/*
 * Seat that takes the first passenger who is inside and can sit when they touch its trigger, seats
 * them, and stays taken until that same passenger's collider leaves.
 */
using UnityEngine;

public class SitPoint : MonoBehaviour
{
    public PassangerController sitPassanger;
    /// <summary>
    /// True while the seat is free.
    /// </summary>
    public bool awable = true;

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    private void OnTriggerEnter(Collider col)
    {
        if (awable)
        {
            var passanger = col.GetComponentInParent<PassangerController>();
            if (passanger != null)
            {
                if (passanger.state == PassangerController.PState.inside)
                {
                    if (passanger.canSit)
                    {
                        passanger.Sit(transform);
                        // Marked taken at once, so a second passenger entering before this one
                        // leaves is not seated here.
                        awable = false;
                        sitPassanger = passanger;
                    }
                }
            }
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (!awable)
        {
            var passanger = col.GetComponentInParent<PassangerController>();
            // Only the seated passenger frees the seat; others leaving are ignored.
            if (passanger == sitPassanger)
            {
                awable = true;
                sitPassanger = null;
            }
        }
    }

    private void ExitPassangers()
    {
    }
}
