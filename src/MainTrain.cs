/*
 * Lead car of a train. On Awake it registers itself as Train.player when isPlayer is set, makes
 * itself mainTrain for itself and every car in vagons, and gathers the shared components.
 * ControlManager, TrainState, DoorsController and TrainSpeedLimits are added when absent, so the
 * cars that copy them later get non-null references. The other lookups stay null if the component
 * is missing.
 */
using UnityEngine;


public class MainTrain : Train
{
    public Train[] vagons;
    public Transform PointFront;
    [HideInInspector]
    public DoorSound soundDoors;
    void Awake()
    {
        if (isPlayer)
        { 
            Train.player = this;
        }
        
        // The lead car is its own mainTrain and gives it to its cars, which wait for it in Init.
        mainTrain = this;
        foreach (Train vagon in vagons)
        {
            vagon.mainTrain = this;
        }
        trainController = GetComponent<TrainEngine>();
        controlManager = GetComponent<ControlManager>();
        if (!controlManager)
        {
            controlManager = gameObject.AddComponent<ControlManager>();
        }

        trainState = GetComponent<TrainState>();
        crashTrain = GetComponentInChildren<CrashTrain>();

       
        if (trainState == null)
        {
            trainState = gameObject.AddComponent<TrainState>();
        }

        doorsController = GetComponent<DoorsController>();
        if (!doorsController)
        {
            doorsController = gameObject.AddComponent<DoorsController>();
        }

        mood = GetComponentInChildren<TrainPassangerMood>();

        routeFollower = GetComponent<RouteFollower>();
        soundDoors = GetComponentInChildren<DoorSound>();

        trainSpeedLimits = GetComponent<TrainSpeedLimits>();
        if (trainSpeedLimits == null)
        {
            trainSpeedLimits = gameObject.AddComponent<TrainSpeedLimits>();
        }

        // Looked up only for the player train; otherwise it stays null.
        if (isPlayer)
        {
            trainUserController = GetComponentInChildren<TrainUserControls>();
        }
    }

}
