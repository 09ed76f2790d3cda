using UnityEngine;


/// <summary>
/// Lead car of a consist; it collects the shared components that the cars copy in VagonTrain.Init.
/// </summary>
public class MainTrain : Train
{
    public bool isPlayer = false;
    public Train[] vagons;
    public Transform PointFront;
    void Awake()
    {
        if (isPlayer)
        { 
            // isPlayer is read here in Awake, so it has to be set before the object wakes.
            Train.player = this;
        }
        
        // Cars wait for mainTrain to be set, and it is set on the lead car as well.
        mainTrain = this;
        trainController = GetComponent<TrainEngine>();
        controlManager = GetComponent<ControlManager>();
        // Missing ControlManager, TrainState, DoorsController and TrainSpeedLimits are added, so
        // these fields are never null after Awake; the other fields can stay null.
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

        trainSpeedLimits = GetComponent<TrainSpeedLimits>();
        if (trainSpeedLimits == null)
        {
            trainSpeedLimits = gameObject.AddComponent<TrainSpeedLimits>();
        }

        if (isPlayer)
        {
            trainUserController = GetComponentInChildren<TrainUserControls>();
        }
    }

}
