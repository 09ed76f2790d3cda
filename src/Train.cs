/*
 * Holds one car's references to its engine, controls, stations, doors, passengers and lead car.
 * Awake makes the car flagged isPlayer the static player and caches its engine and mood; only the
 * player also caches its user controls. While the car is enabled, OpenDoors adds or enables a
 * NavMeshSourceTag on each nav model, and PassangersScan disables those tags again. The player's
 * car loses the game when its trigger touches a car whose engine is an event train.
 */
using System.Collections.Generic;
using UnityEngine;

public class Train : MonoBehaviour
{
    /// <summary>
    /// Set in Awake by any car with isPlayer; if several have it, the last one to wake wins.
    /// </summary>
    public static Train player;

    public string NameTrain;
    public bool isPlayer;
    public bool canMove;
    public TrainSpawner nextSpawner;
    
    [HideInInspector]
    public TrainUserControls trainUserController;
    [HideInInspector]
    public TrainEngine trainController;
    [HideInInspector]
    public TrainPassangerMood mood;
    [HideInInspector]
    public ControlManager controlManager;
    [HideInInspector]
    public TrainState trainState;
    [HideInInspector]
    public TrainSpeedLimits trainSpeedLimits;
    [HideInInspector]
    public CrashTrain crashTrain;
    [HideInInspector]
    public DoorsController doorsController;
    [HideInInspector]
    public RouteFollower routeFollower;
    [HideInInspector]
    public AutoInformator InformatorTrain;
    /// <summary>
    /// The walking player while riding this train; null when nobody rides it.
    /// </summary>
    [HideInInspector]
    public FPSController PlayerPassanger;
    /// <summary>
    /// Set on cars whose model the ReverseVagon event turns around.
    /// </summary>
    public bool ReverseVagon;

    public Station currentStation;
    public Doors[] leftDoors;
    public Doors[] rightDoors;
    public Collider stayCollider;
    public List<PassangerController> passangersInTrain;

    public int vagonCapacity;

    public Transform vagonLink;
    
    /// <summary>
    /// The lead car of this train's consist; on the lead car it is the car itself.
    /// </summary>
    [HideInInspector]
    public MainTrain mainTrain;
    public List<Transform> sitPoints = new List<Transform>();
    public List<GameObject> trainNavModels = new List<GameObject>();

    public List<Transform> doorsPosition = new List<Transform>();

    private void Awake()
    {
        if (isPlayer)
            player = this;

        // GetComponentInChildren also checks this object itself, so the engine and mood may sit on
        // the car or on a child.
        trainController = GetComponentInChildren<TrainEngine>();
        mood = GetComponentInChildren<TrainPassangerMood>();
        if (isPlayer)
            trainUserController = GetComponentInChildren<TrainUserControls>();
        
    }

    private void OnEnable()
    {
        // Subscribed here and removed in OnDisable, so a disabled car ignores both global events.
        EventAgregator.AddListener("OpenDoors", EnableNavMesh);
        EventAgregator.AddListener("PassangersScan", DisableNavMesh);
    }

    private void OnDisable()
    {
        EventAgregator.RemoveListener("OpenDoors", EnableNavMesh);
        EventAgregator.RemoveListener("PassangersScan", DisableNavMesh);
    }

    void EnableNavMesh()
    {
        foreach (var model in trainNavModels)
        {
            // A model without a tag gets one added, which starts enabled; later calls only toggle
            // it.
            var sourceTag = model.GetComponent<NavMeshSourceTag>();
            if (sourceTag != null)
                sourceTag.enabled = true;
            else
                model.AddComponent<NavMeshSourceTag>();
        }
    }
    void DisableNavMesh()
    {
        foreach (var model in trainNavModels)
        {
            // Models that never got a tag are left untouched.
            var sourceTag = model.GetComponent<NavMeshSourceTag>();
            if (sourceTag != null)
                sourceTag.enabled = false;
        }
    }

    private void Start()
    {
        // Only logs the name; a train missing from GameController's list keeps running.
        bool inList = false;
        foreach (var train in GameController.Instance.trains)
        {
            if (train == this)
            {
                inList = true;
            }
        }
        if (!inList)
            Debug.Log("Unspawned train spoted: " + gameObject.name);
    }

    private void Update()
    {
        
    }

    private void OnTriggerEnter(Collider col)
    {
        if (isPlayer)
        {
            // GetComponentInParent also matches the hit object itself, so a collider on any child
            // of another car counts as that car.
            var train = col.transform.GetComponentInParent<Train>();
            if (train)
            {
                if (train.trainController.isEventTrain)
                    NGameMenu.Instance.OnLost();
            }
        }
    }
    
}
