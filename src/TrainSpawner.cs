using UnityEngine;

/// <summary>
/// A place on the line where a train is put: the lead car at this object's position and heading
/// with its cars behind it as they were coupled, running on firstRoute in the direction forward.
/// A train put here goes to nextSpawner when its run is over.
/// </summary>
public class TrainSpawner : MonoBehaviour
{
    public Route firstRoute;
    public bool forward = true;
    public TrainSpawner nextSpawner;

    /// <summary>
    /// Makes a train from prefab, a root that holds the lead car and its cars, and puts it here.
    /// </summary>
    public MainTrain SpawnTrain(GameObject prefab)
    {
        MainTrain train = Instantiate(prefab).GetComponentInChildren<MainTrain>();
        RespawnTrain(train);
        return train;
    }

    /// <summary>
    /// Puts train here again; without one, the player's train.
    /// </summary>
    public void RespawnTrain(MainTrain train = null)
    {
        if (train == null)
        {
            train = Train.player.mainTrain;
        }

        // Each car keeps its place relative to the lead car, turned with it to this heading.
        Quaternion turn = transform.rotation * Quaternion.Inverse(train.transform.rotation);
        foreach (Train vagon in train.vagons)
        {
            vagon.transform.position = transform.position + turn * (vagon.transform.position - train.transform.position);
            vagon.transform.rotation = turn * vagon.transform.rotation;
        }
        train.transform.position = transform.position;
        train.transform.rotation = transform.rotation;

        // The train leaves its signal zone and sets off as in a tunnel.
        SemaphorPoint.LeaveZone(train);
        train.trainState.SetState(TrainState.State.inTunnel);
        train.nextSpawner = nextSpawner;
        train.routeFollower.SetRoute(firstRoute, forward);
        foreach (Train vagon in train.vagons)
        {
            RouteFollower follower = vagon.GetComponent<RouteFollower>();
            if (follower)
            {
                follower.SetRoute(firstRoute, forward);
            }
        }
        if (train.isPlayer)
        {
            foreach (CheckpointManager checkpoints in FindObjectsOfType<CheckpointManager>())
            {
                if (checkpoints.SpawnerTrain == this)
                {
                    checkpoints.SetCheckpointsTrain();
                }
            }
        }
    }
}
