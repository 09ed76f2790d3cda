/*
 * Holds per-level train state and runs the stop, choose and resume flow. Instance finds the
 * scene's controller or creates one, and the counter properties push each change into the lifetime
 * Stats. A stop at the end of a route or circle (StopTrainChoose or StopCircle) raises the static
 * events and starts LerpSpeed, which brakes the player's train to zero; BlocTrainMove then freezes
 * every train. EnableSpeed, StartTrain, ResumeGame or GoDepo let the trains run again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class GameController : MonoBehaviour
{
	public bool isCircleLevel;
    /// <summary>
    /// Each event starts with an empty delegate, so it can be raised without a null check even when
    /// nothing subscribes.
    /// </summary>
    public delegate void ChooseWindow();
    // ReSharper disable once EmptyEventHandler
    public static event ChooseWindow openWindow = delegate { };
    public delegate void ReverseTrain();
    // ReSharper disable once EmptyEventHandler
    public static event ReverseTrain reverseEvent = delegate { };
    public delegate void TestDamage();
    // ReSharper disable once EmptyEventHandler
    public static event TestDamage damageEvent = delegate { };
    
    public static GameController Instance
    {
        get
        {
            // Unity's bool test makes a destroyed controller count as missing, so the lookup runs
            // again.
            if (_instance) return _instance;

            GameController controller = FindObjectOfType<GameController>();
            if (controller)
            {
                _instance = controller;
            }
            else
            {
                _instance = Utils.CreateEmpty().gameObject.AddComponent<GameController>();
                _instance.name = "_GameController";
            }

            return _instance;
        }
    }
    private static GameController _instance;
    
    public Text passangersCountLabel;
    [Header("Список точек на которых активируем события станции:")]
    public Transform[] stationsPoint;
	[Header("Список точек на которых активируем доступ к открытию дверей")]
    public Transform[] openDoor;
    public Transform[] depoPoint;
    public int tickets
    {
        get { return _tickets; }
        set
        {
            // Only increases reach Stats.Tickets: going from 5 to 8 adds 3, but resetting to 0
            // leaves the stats unchanged.
            if (value - _tickets > 0)
            {
                Stats.Tickets += value - _tickets;
            }
	    _tickets = value;
        }
    }
    private int _tickets;
    public int maxTickets;

    public int tripsNow
    {
        get { return _tripsNow; }
        set
        {
            // Unlike tickets, any change is added here, so lowering tripsNow also lowers
            // Stats.Trips.
            Stats.Trips += value - _tripsNow;
            _tripsNow = value;
        }
    }

    private int _tripsNow;

    public int passangersInTrain;

    public int passangersTransfered
    {
        get { return _passangersTransfered; }
        set
        {
            Stats.Passangers += value - _passangersTransfered;
            _passangersTransfered = value;
        }
    }
    private int _passangersTransfered;

    public int currentpassangersTransferedToWin
    {
        // TrainSpawnManager.currentPrefab must be a valid index into passangersTransferedToWin.
        get { return passangersTransferedToWin[TrainSpawnManager.currentPrefab]; }
    }
    public int[] passangersTransferedToWin;

    public int vagonCount;

    [Header("Сигналы к окончанию уровня:")]
    public bool FinishStatus = false;
    public bool endLevel;

    public GameObject Handle;

    public bool LerpTrains = false;
    public bool EndSection = false;
    [Header("Направление движения поезда:")]
    public bool forwardDirection = false;
    public bool SkyboxCamera;
    public bool OcclusionCamera = true;


    public Train[] trains;

    private float lastMoney;

    void Awake()
    {
        endLevel = false;
        forwardDirection = true;
	LerpTrains = true;
       
	// Records the level start time in GetRemove's TimeForAd when that instance exists.
	if(GetRemove.Instance != null)
	{
	    GetRemove.Instance.TimeForAd =Time.time;
	    }

    }

    public bool speedHelp = true;
    public bool activateHelp = true;
    public bool IsTrainStopped
    {
        get
        {
            // With no player train this reports stopped; otherwise any speed below 0.01 counts as
            // stopped.
            if (Train.player)
            {
                return Train.player.trainController.speed < 0.01f;
            }
            return true;
        }
    }

    public void SetHelpSpeed()
    {
        speedHelp = activateHelp;
    }

    public void StopTrain()
    {
        forwardDirection = false;
        reverseEvent();
	SoundPlayer.Instance.Play("metroarrive",0.4f);
    }
  

        public void StopTrainChoose()
        {
		// Runs only when the route may end or the level is circular, and never during the crash
		// mini-game.
		if(TrainUserControls.tryEndRoute || Instance.isCircleLevel)
        {
		if(!MiniGameCrashController.isPlaing)
		{
			CDebug.Log("StopTRAINCHOOSE");
	        Handle.SetActive(false);
		
	        reverseEvent();
                tripsNow++;
                CDebug.Log($"trips now = {tripsNow}");
                damageEvent();
	        SoundPlayer.Instance.Play("metroarrive", 0.4f);
	        StartCoroutine(LerpSpeed());
		 TrainUserControls.Instance.OpenChoose=true;
		}
		}
	}
	
	
	
	/// <summary>
	/// Shows the handle, stops every train in trains and zeroes the player's throttle input, so the
	/// train stays still until EnableSpeed or StartTrain sets canMove again.
	/// </summary>
	public void BlocTrainMove()
	{
	 
	        Handle.SetActive(true);
	        foreach (var train in trains)
	        {
	            train.canMove = false;
	        }
	        moveTrain = false;
	        Train.player.trainUserController.vertical = 0;
	}
	
	
	
	public void StopCircle()
        {
 Debug.LogError("StopCircle");
       
		
	        Handle.SetActive(false);
               damageEvent();
             Train.player.trainUserController.OpenChoose=true;
	        SoundPlayer.Instance.Play("metroarrive", 0.4f);
	        // Starts the same braking coroutine as StopTrainChoose, so the circle stop also ends
	        // in BlocTrainMove, but this path does not count a trip.
	        StartCoroutine("LerpSpeed");
		
	}

    public void StartTrain()
    {
        foreach (var train in trains)
        {
            train.canMove = true;
        }
    }

    public void GoToDepo()
    {
        SceneManager.LoadScene("menu");
    }


    private float duration = 0.1f;
    [HideInInspector]
    public bool lerpWork;
    IEnumerator LerpSpeed()
    {
        lerpWork = true;
        float end = Time.time + duration;
        float startNum = Train.player.trainUserController.vertical;
        // The loop runs at least duration seconds and then keeps going while speed is above 0.1;
        // Mathf.Lerp clamps t, so after 0.1 s the throttle stays at 0. Example: with throttle 0.8,
        // at 0.05 s in t is 0.5 and vertical becomes 0.4.
        while (Time.time < end||Train.player.trainController.speed>0.1f)
        {
            float t = (end - Time.time) / duration;
            t = 1.0f - t;
            Train.player.trainUserController.vertical = Mathf.Lerp(startNum, 0, t);
            Train.player.trainUserController.verticalGrad = Mathf.Lerp(startNum, 0, t);
            yield return null;
        }
        // Speed is forced to exactly 0 before the brake UI is reset and the trains are locked.
        Train.player.trainController.speed = 0;
        lerpWork = false;
        FixedSlider.Instance.BrakeStop();
        BlocTrainMove();
    }
    
    /// <summary>
    /// Brakes the same way as LerpSpeed but leaves the trains free to move afterwards.
    /// </summary>
    IEnumerator LerpSpeedCircle()
    {
        lerpWork = true;
        float end = Time.time + duration;
        float startNum = Train.player.trainUserController.vertical;
        while (Time.time < end||Train.player.trainController.speed>0.1f)
        {
            float t = (end - Time.time) / duration;
            t = 1.0f - t;
            Train.player.trainUserController.vertical = Mathf.Lerp(startNum, 0, t);
            Train.player.trainUserController.verticalGrad = Mathf.Lerp(startNum, 0, t);
            yield return null;
        }
        lerpWork = false;
        Train.player.trainController.speed = 0;
        FixedSlider.Instance.BrakeStop();
    }

    [HideInInspector]
    public bool moveTrain = true;

    public void EnableSpeed()
    {
        moveTrain = true;
        foreach (var train in trains)
            {
                train.canMove = true;
            }
        moveTrain = true;
        }
    

    public void EnableHandle()
    {
        Handle.SetActive(true);
    }

    public void FinishGame()
    {
        forwardDirection = true;
        FinishStatus = true;

	EventAgregator.Invoke("MoreTrips");
    }
    public void ResumeGame()
    {
	UICoinCounter.Instance.CloseChoose();
        // Circle levels keep the current train, while other levels respawn it at the next spawner.
        if(!isCircleLevel)
        Train.player.nextSpawner.RespawnTrain();
        Train.player.trainUserController.OpenDoors();
        EndGameNextButton.Instance.OnResume();
        UICoinCounter.Instance.ContinueWork();
        EventAgregator.Invoke("ActivateCam");
    }
    public void GoDepo()
    {
        // Stops the semaphore and respawns the train at the depot spawner, then reopens the doors
        // and re-enables movement.
        SemaphoreController.Instance.Stop();
        TrainSpawnManager.Instance.toDepoSpawner.RespawnTrain();
        UICoinCounter.Instance.CloseChoose();
        EventAgregator.Invoke("TrainGoDepo");
        EndGameNextButton.Instance.OnResume();
	 Train.player.trainUserController.OpenDoors();
        Instance.EnableSpeed();
    }

}
