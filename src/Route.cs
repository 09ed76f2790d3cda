using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A track route: its points in order, so running forward goes from the first point to the last.
/// </summary>
public class Route : MonoBehaviour
{
    static readonly List<Route> routes = new List<Route>();

    public List<itemRoute> points = new List<itemRoute>();

    void OnEnable()
    {
        routes.Add(this);
    }

    void OnDisable()
    {
        routes.Remove(this);
    }

    /// <summary>
    /// The active route that has the point closest to position, or null when there is none.
    /// </summary>
    public static Route GetNearestRoute(Vector3 position)
    {
        Route nearest = null;
        float best = float.MaxValue;
        foreach (Route route in routes)
        {
            foreach (itemRoute point in route.points)
            {
                float distance = Vector3.Distance(position, point.transform.position);
                if (distance < best)
                {
                    best = distance;
                    nearest = route;
                }
            }
        }
        return nearest;
    }
}
