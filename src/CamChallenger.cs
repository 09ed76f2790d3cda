/*
 * Shows the forward or the backward camera group to match the player train's current route
 * direction, and hides both groups when disabled.
 */
using UnityEngine;

public class CamChallenger : MonoBehaviour
{
	public GameObject ForwardCams;
	public GameObject BackwardCams;

	void OnEnable()
	{
		ForwardCams.SetActive(Train.player.routeFollower.forward);
		BackwardCams.SetActive(!Train.player.routeFollower.forward);
	}

	void OnDisable()
	{
		ForwardCams.SetActive(false);
		BackwardCams.SetActive(false);
	}

}
