/*
 * Turns the listed NavMesh links on while the parent train stands at a station and off once it is
 * back in the tunnel. Start polls once a second until the parent Train has its TrainState, then
 * subscribes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.AI;


public class TrainNavMeshLinks : MonoBehaviour
{
    public List<NavMeshLink> links = new List<NavMeshLink>();

    IEnumerator Start()
    {
        while (GetComponentInParent<Train>().trainState == null)
        {
            yield return new WaitForSeconds(1f);
        }

        GetComponentInParent<Train>().trainState.onStateChange += UpdateLinks;
    }

    void UpdateLinks(TrainState.State state)
    {
        if (state == TrainState.State.onStationStay)
        {
            links.ForEach(link =>
            {
                link.enabled = true;
                // Refreshed at each stop so the link matches where the train now is.
                link.UpdateLink();
            });
        }

        if (state == TrainState.State.inTunnel)
        {
            links.ForEach(link =>
            {
                link.enabled = false;
            });
        }
    }
}
