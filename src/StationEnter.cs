using UnityEngine;

/// <summary>
/// One end of a station's platform. enter is the travel direction (true: forward) in which this end
/// is the way in: a train passing it that way comes into station, a train passing it the other way
/// leaves it. Coming in sets the train's stop point and onStationEnter, leaving sets inTunnel; for
/// the player's train the station runs its own arrival and departure.
/// </summary>
public class StationEnter : IRouteActivate
{
    public bool enter;
    public Station station;

    public override void Activate(MainTrain train)
    {
        if (enter == train.routeFollower.forward)
        {
            Transform stopPoint = train.routeFollower.forward ? station.stopPositionForward : station.stopPositionBackward;
            AutopilotController autopilot = train.GetComponent<AutopilotController>();
            if (autopilot)
            {
                autopilot.stationStopPoint = stopPoint;
            }
            if (train.isPlayer)
            {
                StationStopTrain_MiniGame.Instance.stopPoint = stopPoint;
                station.OnStationEnter(train);
            }
            else
            {
                train.currentStation = station;
            }
            train.trainState.SetState(TrainState.State.onStationEnter);
        }
        else
        {
            if (train.isPlayer)
            {
                station.OnStationExit(train);
            }
            else
            {
                train.currentStation = null;
            }
            train.trainState.SetState(TrainState.State.inTunnel);
        }
    }

    /// <summary>
    /// The same for the player's train, for the station's route point trigger (itemStation).
    /// </summary>
    public void StationFunction()
    {
        Activate(Train.player.mainTrain);
    }
}
