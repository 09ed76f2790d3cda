/*
 * Route item that shows the fire workers when the crash mini-game is running and the train moves
 * in the configured direction.
 */
using UnityEngine;

public class fireDepo :IRouteActivate
{
    public GameObject FireWorkers;
	public bool forwardRoute;

	public override void Activate(MainTrain train)
	{
		if(MiniGameCrashController.isPlaing && forwardRoute == train.routeFollower.forward )
		{
			FireWorkers.SetActive(true);
		}
	}
}
