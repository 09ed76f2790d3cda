/*
 * Runs one platform while a train stands at it. OnStationEnter and OnStationExit bracket a stop,
 * and the trainEnter flag makes repeated calls count once. The door listeners exist only between
 * those two calls, so only the occupied station reacts to OpenDoors and CloseDoors. Opening the
 * doors rebuilds the local nav mesh, lets riders in the scanned cars get off by chance and sends
 * platform riders to board. Leaving destroys everyone still on the platform. The EnterStation and
 * LeaveStation coroutines set and clear the train's currentStation, which decides whether sounds,
 * camera and stop markers are handled again.
 */
using System.Collections.Generic;
using UnityEngine;
using Utilities;
using System.Collections;

public class Station : MonoBehaviour
{
    private const float STATION_CORUTINE_DELAY = 0.05f;

    public string NameStation;

    /// <summary>
    /// Marks the end of the route for each direction; CheckTryEndRoute raises tryEndRoute when a
    /// flag matches the current direction.
    /// </summary>
    public bool stopForward;
    public bool stopBackward;
    private bool stopped;

    public AudioSource arrived;
    public AudioSource ambience;

    public Transform stopPositionForward;
    public Transform stopPositionBackward;

    /// <summary>
    /// Area where riders spawn and wander, and where they leave to when there are no exit points.
    /// </summary>
    public Collider passangerSpawnCollder;
    public bool leftDoors;
    public bool rightDoors;

    /// <summary>
    /// Riders on the platform, including arrivals added by GoAway; LeaveStation destroys all of
    /// them, so the car scan removes riders who board before that happens.
    /// </summary>
    public List<PassangerController> passangers;

    public GameObject LookAtCamera;
    public GameObject stationCamera;

    public Transform TargetFor;
    public Transform TargetBack;

    public TrainScanCollider trainScanCollider;

    public LocalNavMeshBuilder navMeshBuilder;

    /// <summary>
    /// Set by OnStationEnter and cleared by OnStationExit, so each of them acts once per stop.
    /// </summary>
    private bool trainEnter;

    public bool LastStation = false;
    /// <summary>
    /// With OneShotStation the first entry sets LastStation, so DoubleCam fires on that entry only.
    /// </summary>
    public bool OneShotStation = false;

    /// <summary>
    /// Each leaving rider sorts this list in place, so its order changes over time.
    /// </summary>
    public List<Transform> exitPoint = new List<Transform>();

    /// <summary>
    /// Cars found at the last door opening; cleared and refilled each time.
    /// </summary>
    List<Train> trainVagons = new List<Train>();

    /// <summary>
    /// The walking player while on this station's platform; null when the player is elsewhere.
    /// </summary>
    [HideInInspector]
    public FPSController playerPassanger;

    private void Start()
    {
        // Markers start hidden and are shown only by EnterStation for the player's train.
        this.stopPositionForward.gameObject.SetActive(false);
        this.stopPositionBackward.gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        // Only the stop listener lasts for the whole enabled period; the door listeners are added
        // per stop.
        EventAgregator.AddListener("TrainStoped", DeactivateStopPoint);
    }

    private void OnDisable()
    {
        EventAgregator.RemoveListener("OpenDoors", InvokeTrainOpenDoors);
        EventAgregator.RemoveListener("CloseDoors", TrainCloseDoors);
        EventAgregator.RemoveListener("TrainStoped", DeactivateStopPoint);
    }

    private void DeactivateStopPoint()
    {
        this.stopPositionForward.gameObject.SetActive(false);
        this.stopPositionBackward.gameObject.SetActive(false);
    }

    public void SpawnPassangers()
    {
        int density = PassangersManager.Instance.GetPassangerDencity();
        if (density > 0)
        {
            // A fresh list replaces the old one; earlier riders are not destroyed here, and with
            // density 0 the old list stays.
            passangers = new List<PassangerController>();

            for (int i = 0; i < density; i++)
            {
                Vector3 rndPosition = Utils.GetRandomPositionInsideCollider(passangerSpawnCollder);
                PassangerController passanger = PassangersManager.Instance.GetNewPassanger(rndPosition, Quaternion.identity);
                passanger.station = this;
                passangers.Add(passanger);
            }
            foreach (PassangerController passanger in passangers)
            {
                // Reparenting happens after all riders are created, putting them under the station
                // in the hierarchy.
                passanger.transform.parent = transform;
            }
        }
    }

    private void KillAllPassangers()
    {
        for (int i = 0; i < passangers.Count; i++)
        {
			passangers[i].canGoToTrain = true;
            // Destroy is deferred to the end of the frame, so the list entries stay usable through
            // the loop.
            PassangersManager.Instance.ReturnPassanger(passangers[i]);
        }
        passangers.Clear();
    }

    void CheckTryEndRoute()
    {
        Debug.Log(TrainUserControls.tryEndRoute);
        if (stopForward && GameController.Instance.forwardDirection)
        {
            TrainUserControls.tryEndRoute = true;
        }
        if (stopBackward && !GameController.Instance.forwardDirection)
        {
            TrainUserControls.tryEndRoute = true;
        }
    }
    public void OnStationEnter(Train train)
    {
        if (!trainEnter)
        {
            trainEnter = true;

            CheckTryEndRoute();

            ambience.gameObject.SetActive(true);
            if(!LastStation)
            {
                if(OneShotStation) LastStation = true;
				EventAgregator.Invoke("DoubleCam");
            }
				EventAgregator.AddListener("OpenDoors", InvokeTrainOpenDoors);
            EventAgregator.AddListener("CloseDoors", TrainCloseDoors);

            EventAgregator.Invoke("EnterStation");

            TrainSpeedControlManager.Instance.ticketForOut = true;

            // Event trains skip the arrival handling, and currentStation equal to this means
            // EnterStation already ran for this stop, so sound and markers are not repeated.
            if (!train.trainController.isEventTrain && train.currentStation != this)
            {
                if (UserSettings.SoundVolume > 0.1f)
                {
                    arrived.enabled = true;
                    arrived.volume = UserSettings.SoundVolume;

                    arrived.Play();
                }
                UIDoorsButton.lockedDoors = false;

                // Stopping both coroutines by name first cancels a pending LeaveStation, so a
                // quick exit and re-entry cannot clear currentStation afterwards.
                StopCoroutine("LeaveStation");
                StopCoroutine("EnterStation");
                StartCoroutine("EnterStation", train);

                HelpSpeedUI.Instance.visibleHelp = false;
                TrainUserControls.evtCam(false);
                if (VRTrainHelper.Instance != null)
                {
                    VRTrainHelper.Instance.ComingInStation();
                }
            }
        }
    }

    void InvokeTrainOpenDoors()
    {
        // The nav mesh is rebuilt with true at 1 second; the exchange runs at 2 seconds and first
        // rebuilds with false.
        this.Invoke("TrainOpenDoors", 2);
        this.Invoke("NavMeshInvokeKostil", 1);
    }

    void NavMeshInvokeKostil()
    {
        navMeshBuilder.UpdateNavMesh(true);
    }

    void TrainOpenDoors()
    {
        navMeshBuilder.UpdateNavMesh(false);
        trainVagons.Clear();
        foreach (Train vagon in trainScanCollider.ScanTrain())
        {
            trainVagons.Add(vagon);
        }

        foreach (var trainVagon in trainVagons)
        {
            // Riders are copied because GoAway and Remove change passangersInTrain, which would
            // break a foreach over that list.
            List<PassangerController> tempTrainPassangers = new List<PassangerController>(); //КОСТЫЛЬ
            foreach (var item in trainVagon.passangersInTrain)
            {
                tempTrainPassangers.Add(item);
            }

            foreach (PassangerController passanger in tempTrainPassangers)
            {
                var exitTrainChance = PassangersManager.Instance.GetExitTrainChance();
                var exitRnd = UnityEngine.Random.Range(0, 100);
                // Range(0, 100) gives 0 to 99 and the test is <=, so a chance of 75 lets 76 of the
                // 100 values pass and a chance of 100 lets every rider off.
                if (exitRnd <= exitTrainChance)
                {
                    passanger.GoAway(this);
                    trainVagon.passangersInTrain.Remove(passanger);
                }
            }
        }

        var goingTrainChance = PassangersManager.Instance.GetGoingTrainChance();
        // Riders who just got off were added with canGoToTrain false, so only the platform's own
        // riders try to board; each GoInside sorts trainVagons again for its rider.
        foreach (PassangerController passanger in passangers)
        {
            var rnd = UnityEngine.Random.Range(0, 100);
            if (passanger.canGoToTrain && rnd <= goingTrainChance)
            {
                passanger.GoInside(trainVagons);
            }
        }
    }


    void TrainCloseDoors()
    {
        // The nav mesh is rebuilt 2 seconds after the close event.
        this.Invoke("InvokeCloseDoors", 2);
    }

    void InvokeCloseDoors()
    {
        navMeshBuilder.UpdateNavMesh(false);
    }

    public void OnStationExit(Train train)
    {
        if (trainEnter)
        {
            ambience.gameObject.SetActive(false);
            trainEnter = false;
            EventAgregator.Invoke("StandartCam");

            TrainSpeedControlManager.Instance.TicketForOutStation();
            TrainSpeedControlManager.Instance.ticketForOut = false;

            EventAgregator.Invoke("ExitStation");

            EventAgregator.RemoveListener("OpenDoors", InvokeTrainOpenDoors);
            EventAgregator.RemoveListener("CloseDoors", TrainCloseDoors);

            // Leave actions run only when EnterStation set this station, and never for event
            // trains.
            if (!train.trainController.isEventTrain && train.currentStation == this)
            {
                arrived.enabled = false;
                HelpSpeedUI.Instance.visibleHelp = true;
                TrainUserControls.evtCam(true);
                StopCoroutine("EnterStation");
                StopCoroutine("LeaveStation");
                StartCoroutine("LeaveStation", train);
                if (VRTrainHelper.Instance != null)
                {
                    VRTrainHelper.Instance.OnTunnel();
                }
            }
        }
    }

    IEnumerator LeaveStation(Train train)
    {
        // Both coroutines wait STATION_CORUTINE_DELAY, so a StopCoroutine from the other handler
        // within that window cancels this one before it touches currentStation.
        yield return new WaitForSeconds(STATION_CORUTINE_DELAY);
        // Only this train is cleared, while EnterStation sets both trains.
        train.currentStation = null;
        if (Train.player == train)
        {
            TrainSpeedControlManager.Instance.StopRecomendation();
            stopPositionForward.gameObject.SetActive(false);
            stopPositionBackward.gameObject.SetActive(false);
        }
        stationCamera.SetActive(false);
		
        // Riders who boarded were removed from the list by the car scan, so this destroys only
        // those still on the platform or leaving it.
        KillAllPassangers();
    }

    IEnumerator EnterStation(Train train)
    {
        yield return new WaitForSeconds(STATION_CORUTINE_DELAY);
        // Both entries of trains are set, so the list must hold at least two trains.
        GameController.Instance.trains[0].currentStation = this;
        GameController.Instance.trains[1].currentStation = this;
        if (Train.player == train)
        {
            // The stop marker and speed guidance follow the train's direction of travel.
            if (train.trainController.follower.forward)
            {
                stopPositionForward.gameObject.SetActive(true);
                TrainSpeedControlManager.Instance.StartRecomendation(stopPositionForward.position);
            }
            else
            {
                stopPositionBackward.gameObject.SetActive(true);
                TrainSpeedControlManager.Instance.StartRecomendation(stopPositionBackward.position);
            }
        }
    }

    public void DeletePassanger(PassangerController passanger)
    {
        passangers.Remove(passanger);
    }

    public bool HasAnyPassangersToGoToTrain()
    {
        foreach (PassangerController passanger in passangers)
        {
            // Unity's bool test is false for destroyed riders, so this returns true at the first
            // entry that still exists; canGoToTrain is not checked.
            if (passanger)
            {
                return true;
            }
        }
        return false;
    }
}
