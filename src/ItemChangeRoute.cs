/*
 * Moves a train onto another route at a given point and direction. Activate redirects the train's
 * own follower, and Deactivate makes the same switch on its last wagon. For the player's train a
 * "ResetRouteLine" event is also raised.
 */
using UnityEngine;


public class ItemChangeRoute :  IRouteActivate
{
    public Route newRoute;
    public itemRoute newItemPoint;
    public bool forward; 

	public override void Activate(MainTrain train)
	{
		train.routeFollower.currentPoint = newItemPoint;
		train.routeFollower.currentRoute = newRoute;
		train.routeFollower.forward = forward;
		// The target is moved one unit in front of the follower along its forward axis, instead of
		// being left where the old route had put it.
		train.routeFollower.target.position = train.routeFollower.transform.position + train.routeFollower.transform.forward;

		if (train.isPlayer)
		{
			EventAgregator.Invoke("ResetRouteLine");
		}
	}

    public override void Deactivate(MainTrain train)
	{
		// The last element of vagons is used as the last wagon, so the array must not be empty and
		// that wagon needs a RouteFollower.
		RouteFollower lastWagonRouteFollower = train.vagons[(train.vagons.Length - 1)].GetComponent<RouteFollower>();
		lastWagonRouteFollower.currentPoint = newItemPoint;
        lastWagonRouteFollower.currentRoute = newRoute;
        lastWagonRouteFollower.forward = forward;
        lastWagonRouteFollower.target.position = lastWagonRouteFollower.transform.position + lastWagonRouteFollower.transform.forward;
    }
}
