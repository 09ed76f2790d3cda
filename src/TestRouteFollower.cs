/*
 * Moves a detached target along a Route's points for another body to chase. FixedUpdate eases the
 * target toward currentPoint. Once this object comes within damper of that point, NextPoint picks
 * the next point and reports an index through onNextPointMain. Nothing moves while currentPoint is
 * null.
 */
using UnityEngine;

public class TestRouteFollower : MonoBehaviour
{
	public Transform target;
	public Route currentRoute;
	public Transform currentPoint;
	public Route prevRoute;
	public float damper = 1f;
	public int cur;
	bool forward;

	public System.Action<int> onNextPointMain = index => { };

	void Awake ()
	{
		forward = true;

		// In both branches a fresh empty is placed 10 units ahead, and it is unparented below so
		// it stops following this transform.
		if (!target) {
			target = Utils.CreateEmpty (transform).transform;
			target.position = transform.position + transform.forward * 10;
		} else { 

            Destroy(target.gameObject);
            target = Utils.CreateEmpty(transform).transform;
            target.position = transform.position + transform.forward * 10;
        }

        target.parent = null;

		if(!currentRoute)
		{
			currentRoute = Route.GetNearestRoute (transform.position);
		}
		
	}

    

	void FixedUpdate ()
	{
		if (currentPoint) {
			// A Lerp factor of 5 × deltaTime is 0.1 at a 0.02 s step, closing a tenth of the gap
			// each step.
			target.position = Vector3.Lerp(target.position, currentPoint.position, 5 * Time.deltaTime);

				if (Vector3.Distance (transform.position, currentPoint.position) < damper) {
				NextPoint ();
				// This runs after NextPoint, so cur ends one past the index just reported.
				cur++;
				}
		}
	}

	void NextPoint ()
	{
		var ind = currentRoute.points.FindIndex (p => p.transform == currentPoint);

		if (ind == 0)
		{
			cur = 0;
			EventAgregator.Invoke ("RespawnTrain");
		}

		if (forward) {
			cur = currentRoute.points.FindIndex (p => p.transform == currentPoint);
		} else {
			// The backward index counts from the end: 10 points with ind 7 gives 3.
			cur = currentRoute.points.Count - currentRoute.points.FindIndex (p => p.transform == currentPoint);
		} 

		onNextPointMain (cur);

		if (forward) {
		
				if (ind + 1 < currentRoute.points.Count) {
						currentPoint = currentRoute.points [ind + 1].transform;
				} else {
						NextRoute ();
				}
		} else {
			if(ind-1 >= 0)
			{
				currentPoint = currentRoute.points[ind-1].transform;
			}else
			{

				Debug.LogError("CrashBack!");
				currentPoint = null;
				EventAgregator.Invoke("BreakRoute");
			}
		}
	}

	void PrevRoute ()
	{
		if (prevRoute) {
			currentRoute = prevRoute;

			if (currentRoute) {
				if (forward) {
					currentPoint = currentRoute.points [0].transform;
				} else {
					currentPoint = currentRoute.points [currentRoute.points.Count - 1].transform;
				}
			}
		}
	}

	/// <summary>
	/// Keeps currentRoute and starts again at its first point when moving forward, so the route
	/// loops and reaching index 0 raises RespawnTrain.
	/// </summary>
	void NextRoute ()
	{		

		if (currentRoute == null) {
			EventAgregator.Invoke ("BreakRoute");
			currentPoint = null;

			return;
		}

		if (currentRoute) {

			if (forward) {
				currentPoint = currentRoute.points [0].transform;
			} else {
				currentPoint = currentRoute.points [currentRoute.points.Count - 1].transform;
			}

		} else {
			currentPoint = null;
		}

		cur = 0;

	}
}
