using UnityEngine;

/// <summary>
/// Leads a car along its Route. target, the point the car steers at, eases toward currentPoint,
/// the route point ahead; once the car is within damper of that point, or has passed it, the next
/// point in the travel direction is taken. The lead car's follower runs the actions of each point
/// it passes, and the last car's follower ends them.
/// </summary>
public class RouteFollower : MonoBehaviour
{
    public Route currentRoute;
    public itemRoute currentPoint;
    public bool forward = true;
    public float damper = 1f;

    Transform _target;
    Train train;

    /// <summary>
    /// Made on first use as a free object 10 units in front of the car, so it does not move with
    /// the car that steers toward it.
    /// </summary>
    public Transform target
    {
        get
        {
            if (!_target)
            {
                _target = Utils.CreateEmpty();
                _target.position = transform.position + transform.forward * 10;
            }
            return _target;
        }
    }

    /// <summary>
    /// True on the lead car, whose engine drives the train.
    /// </summary>
    public bool Main
    {
        get { return GetComponent<MainTrain>() != null; }
    }

    void Awake()
    {
        train = GetComponent<Train>();
    }

    void Start()
    {
        if (!currentRoute)
        {
            currentRoute = Route.GetNearestRoute(transform.position);
        }
        if (!currentPoint && currentRoute)
        {
            SetRoute(currentRoute, forward);
        }
    }

    /// <summary>
    /// Puts the car on route in the given direction: the next point is the one nearest to the car,
    /// or the one after it when that lies behind the car.
    /// </summary>
    public void SetRoute(Route route, bool forward)
    {
        currentRoute = route;
        this.forward = forward;
        int nearest = 0;
        for (int i = 1; i < route.points.Count; i++)
        {
            if (Vector3.Distance(transform.position, route.points[i].transform.position) <
                Vector3.Distance(transform.position, route.points[nearest].transform.position))
            {
                nearest = i;
            }
        }
        if (Vector3.Dot(route.points[nearest].transform.position - transform.position, transform.forward) < 0)
        {
            nearest = Mathf.Clamp(nearest + (forward ? 1 : -1), 0, route.points.Count - 1);
        }
        currentPoint = route.points[nearest];
        target.position = transform.position + transform.forward;
    }

    void FixedUpdate()
    {
        if (currentPoint)
        {
            // The target eases toward the point instead of jumping, which smooths the steering.
            target.position = Vector3.Lerp(target.position, currentPoint.transform.position, 5 * Time.deltaTime);

            Vector3 toPoint = currentPoint.transform.position - transform.position;
            if (toPoint.magnitude < damper || Vector3.Dot(toPoint, transform.forward) < 0)
            {
                NextPoint();
            }
        }
    }

    /// <summary>
    /// The point after the end of a route is its first one again, as on a circle line; running
    /// back past the first point breaks the route.
    /// </summary>
    void NextPoint()
    {
        itemRoute passed = currentPoint;
        int ind = currentRoute.points.IndexOf(currentPoint);

        if (forward)
        {
            currentPoint = ind + 1 < currentRoute.points.Count ? currentRoute.points[ind + 1] : currentRoute.points[0];
        }
        else if (ind - 1 >= 0)
        {
            currentPoint = currentRoute.points[ind - 1];
        }
        else
        {
            Debug.LogError("CrashBack!");
            currentPoint = null;
            EventAgregator.Invoke("BreakRoute");
        }

        // The point's actions run after the step, so one that changes the route is not undone.
        Pass(passed);
    }

    void Pass(itemRoute point)
    {
        MainTrain mainTrain = train.mainTrain;
        if (Main)
        {
            foreach (IRouteActivate item in point.components)
            {
                item.Activate(mainTrain);
            }
            SemaphorPoint semaphor = point.GetComponent<SemaphorPoint>();
            if (semaphor)
            {
                semaphor.Pass(mainTrain);
            }
            // Station and depot triggers follow the player's direction, so only the player runs them.
            if (mainTrain.isPlayer)
            {
                itemStation station = point.GetComponent<itemStation>();
                if (station)
                {
                    station.Activate();
                }
                ItemDepo depo = point.GetComponent<ItemDepo>();
                if (depo)
                {
                    depo.Activate();
                }
            }
        }
        else if (mainTrain.vagons[mainTrain.vagons.Length - 1] == train)
        {
            foreach (IRouteActivate item in point.components)
            {
                item.Deactivate(mainTrain);
            }
        }
    }
}
