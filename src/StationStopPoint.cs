/// <summary>
/// Marks the route point in a station where a train's stop comes up, which closes a timetable
/// checkpoint (CheckpointManager). Passing it hands the station's stop point on to the train's
/// autopilot, so an autopilot switched on inside the station stops there too.
/// </summary>
public class StationStopPoint : IRouteActivate
{
    public override void Activate(MainTrain train)
    {
        AutopilotController autopilot = train.GetComponent<AutopilotController>();
        if (autopilot && train.currentStation)
        {
            autopilot.stationStopPoint = train.routeFollower.forward ? train.currentStation.stopPositionForward : train.currentStation.stopPositionBackward;
        }
    }
}
