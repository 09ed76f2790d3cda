using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A point of a Route. components are the actions a train runs as it passes the point: the lead
/// car's follower activates them and the last car's follower deactivates them.
/// </summary>
public class itemRoute : MonoBehaviour
{
    public List<IRouteActivate> components = new List<IRouteActivate>();
}
