/*
 * Drives the player's train automatically through tunnel, station approach, stop, departure and
 * depot phases. Events from EventAgregator and the phase coroutines set state. Its setter stops
 * every coroutine on this behaviour, types a localized message into the console and starts that
 * phase's coroutine. Each phase coroutine waits while enable is false, then writes a throttle in
 * 0..1 to speed, which the slider mirrors. The on/off choice is stored under the "Autopilot" key
 * and applied a second after Start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AutopilotV1 : MonoBehaviour {
	#region Var
	public static AutopilotV1 Instance;

	//ui
	public GameObject ChooseWindow;

	public GameObject PilotController;
	public GameObject ManualController;

	public GameObject CommandText;
	public TweenAlphaCanvas Lamp;

	public GameObject AutoPilotBtn;
	public Slider userSlider;
	public Button autopilotBtn;

	public Sprite autopilotEnable;
	public Sprite autopilotDisable;
	public Sprite autopilotEnableRu;
	public Sprite autopilotDisableRu;

	Text MainTextConsole;

	// Что на табличке отображать
	public enum State {
		inTunnel,
		onStationEnter,
		onStationStay,
		onStationExit,
		onDepoEnter,
		/// <summary>
		/// empty has no case in the state setter, so assigning it only stores the value and leaves
		/// running coroutines untouched.
		/// </summary>
		empty
	};

	public bool enable;

	public State publicState;

	float _speed;

	/// <summary>
	/// The throttle is stored clamped, so adding 0.01 at 1.0 keeps 1.0. Each assignment also moves
	/// userSlider.
	/// </summary>
	public float speed{
		get { return _speed; }
		set { _speed = Mathf.Clamp01 (value); 
				  userSlider.value = value;
			  }
	}

	/// <summary>
	/// Lets the inspector's publicState drive the state while playing.
	/// </summary>
	void OnValidate(){
		if (Application.isPlaying)
			state = publicState;
	}

	public State state {
		get {	
			return _state;
		}

		set {


			_state = value;

			// Every case restarts from scratch, so re-assigning the current state restarts that
			// phase's coroutine. The stop also cuts off any message still being typed.
			switch (_state) {
			case State.inTunnel: 
				{
					StopAllCoroutines ();
					SetTextConsole (Localizator.GetString ("pilot_calibration"));
					StartCoroutine (InTunnel ());
					break;
				}
			case State.onStationEnter: 
				{
					StopAllCoroutines ();
					SetTextConsole (Localizator.GetString ("pilot_stop"));
					StartCoroutine (OnStationEnter ());

					break;
				}
			case State.onStationStay: 
				{
					StopAllCoroutines ();
					SetTextConsole (Localizator.GetString ("pilot_load"));
					StartCoroutine (OnStationStay ());
					break;
				}
			case State.onStationExit: 
				{
					StopAllCoroutines ();
					SetTextConsole (Localizator.GetString ("pilot_start"));
					StartCoroutine (OnStationExit ());
					break;
				}
			case State.onDepoEnter: 
				{
					StopAllCoroutines ();
					SetTextConsole (Localizator.GetString ("pilot_route"));
					StartCoroutine (OnDepoEnter ());
					break;
				}
			}
		}
	}

	State _state;
	#endregion

	// Подключить обработчики событий
	void OnEnable(){
		EventAgregator.AddListener ("EnterStation", EnterStation);
		EventAgregator.AddListener ("OpenDoors", StayOnStation);
		EventAgregator.AddListener ("CloseDoors", Tunnel);
		EventAgregator.AddListener ("EnterDepo", EnterDepo);
		
		EventAgregator.AddListener("ExitStation",SetBtnAuto);
		// MainTextConsole is cached here, so SetTextConsole depends on this having run.
		MainTextConsole = CommandText.GetComponent<Text>();
	}

	// Отключить обработчики событий
	void OnDisable(){
		EventAgregator.RemoveListener ("EnterStation", EnterStation);
		EventAgregator.RemoveListener ("OpenDoors", StayOnStation);
		EventAgregator.RemoveListener ("CloseDoors", Tunnel);
		EventAgregator.RemoveListener ("EnterDepo", EnterDepo);
		EventAgregator.RemoveListener("EndCutScene",AutopilotEnable);
		EventAgregator.RemoveListener("ExitStation",SetBtnAuto);
	}
		
	void Awake(){		
		Instance = this;
	}

	// Use this for initialization
	void Start () {
		// Invoke finds the method by its name string, so renaming StartInvokeCostil breaks this
		// call without a compile error.
		Invoke ("StartInvokeCostil", 1f);
	}
		
	void StartInvokeCostil()
	{
		// With a tutorial present the saved choice is forced off. Otherwise, a run with no
		// passengers and no saved key defaults it on.
		if (TutorialController.Instance !=null)
		{
			PlayerPrefs.SetInt ("Autopilot", 0);
		}
		else if (Stats.Passangers <= 0 && !PlayerPrefsHelper.HasKey("Autopilot"))
		{
			PlayerPrefsHelper.SetInt ("Autopilot", 1);
		}
		
		autopilotBtn.onClick.AddListener(AutoPilotClick);
		
		// If a start cut scene exists, enabling waits for its EndCutScene event. Every branch then
		// enters the tunnel phase, whose coroutine idles until enable is true.
		if (PlayerPrefsHelper.GetInt ("Autopilot", 0) == 1)
		{
			if (StartCutScene.Instance == null)
			{				
				AutopilotEnable ();
				Tunnel();
			}
			else
			{
				EventAgregator.AddListener("EndCutScene",AutopilotEnable);
				Tunnel();
			}
		} else 
		{
			AutopilotDisable ();			
			Tunnel();
		}
	}

	// Когда поезд уезжает со станции
	void Tunnel() {
		state = State.inTunnel;
		publicState = State.inTunnel;
	}

	/// <summary>
	/// Runs until the state changes, waiting first for enable and then each frame for a player
	/// train.
	/// </summary>
	IEnumerator InTunnel() {
		while (!enable) {
			yield return null;
		}
			while (true) {			 	
				while (Train.player == null) {
					yield return null;
				}
	
					var trainEngine = Train.player.trainController;

				// Above the recommended speed the throttle drops 0.01 a frame while it is above
				// 0.1. Within 2 below the recommendation it eases toward the next branch's target.
				// At 2 or more below, it rises 0.01 a frame.
				if (trainEngine.speed > TrainSpeedControlManager.Instance.speedRecomendation) {
					if (speed > 0.1f) {
						speed -= 0.01f;
					}
				} else if (Mathf.Abs(trainEngine.speed - TrainSpeedControlManager.Instance.speedRecomendation) < 2) {
					// The target throttle is recommendation over maxSpeed: a recommendation of 40
					// with a max of 80 gives 0.5, approached with a Lerp factor of deltaTime.
					var clampSpeed = Mathf.InverseLerp(0, trainEngine.maxSpeed, TrainSpeedControlManager.Instance.speedRecomendation);
					speed = Mathf.Lerp (speed, clampSpeed, Time.deltaTime);	
				} else if (trainEngine.speed < TrainSpeedControlManager.Instance.speedRecomendation) {
					speed += 0.01f;
				} 
    		    yield return null;					
			}

	}

	public void AutopilotDisable()
	{	
		// Stopping the coroutines leaves speed at whatever value the phase last wrote.
		StopAllCoroutines ();

		// The button is hidden during station approach and stay; the ExitStation event shows it
		// again through SetBtnAuto.
		if (state == State.onStationEnter || state == State.onStationStay)
		{
			AutoPilotBtn.SetActive(false);
		}
		PilotController.GetComponent<TweenTransform>().PlayReverse ();
		ManualController.GetComponent<TweenTransform>().PlayForward ();
		enable = false;
		PlayerPrefs.SetInt ("Autopilot", 0);

		if (Application.systemLanguage == SystemLanguage.Russian)
		{
			autopilotBtn.image.sprite = autopilotDisableRu;
		}
		else
		{
			autopilotBtn.image.sprite = autopilotDisable;
		}

		
	}

	public void SoundAuto(){
		if (enable)
		{
			SoundPlayer.Instance.Play("OpenAuto");
		} else 
		{
			SoundPlayer.Instance.Play("CloseAuto");
		}
	}

	public void AutopilotEnable()
	{
		PilotController.GetComponent<TweenTransform>().PlayReverse ();
			ManualController.GetComponent<TweenTransform>().PlayForward ();

		PilotController.GetComponent<TweenTransform>().PlayForward ();
			ManualController.GetComponent<TweenTransform>().PlayReverse ();
		
		StopAllCoroutines ();

		enable = true;

		// Re-assigning the current state restarts its phase coroutine, which AutopilotDisable had
		// stopped.
		state = this.state;

		PlayerPrefs.SetInt ("Autopilot", 1);

		if (Application.systemLanguage == SystemLanguage.Russian)
		{
			autopilotBtn.image.sprite = autopilotEnableRu;
		}
		else
		{
			autopilotBtn.image.sprite = autopilotEnable;
		}
	}

	public void AutoPilotClick(){
		if (enable) {
			AutopilotDisable ();

		} else {
			AutopilotEnable ();
		}
	}
		
	void Update(){
	}

	IEnumerator StopWayTest(){
		if (!stop) {
			stop = true;
			Vector3 startPos = Train.player.transform.position;
			float startSpeed = Train.player.trainController.speed;
			float stopingWay = 1.98f * startSpeed - 0.46f;

			speed = 0;

			while(Train.player.trainController.speed > 0){
				yield return null;
			}

			Vector3 endPos = Train.player.transform.position;

			stop = false;
		}
	}

	// Контроль скорости при входе на станцию
	void EnterStation() {
		state = State.onStationEnter;
		publicState = State.onStationEnter;
	}

	IEnumerator OnStationEnter() {
		while(!enable){
			yield return null;
		}
			// A zero throttle is nudged to 0.01 so the pacing branch below can act.
			if (speed == 0) {
				speed = 0.01f;
						}

				TrainEngine trainEngine = Train.player.trainController;

				while (StationStopTrain_MiniGame.Instance.stopPoint == null) {
					yield return null;
				}

				float startDistance = Distance (trainEngine.transform.position, StationStopTrain_MiniGame.Instance.stopPoint.position);
				float startSpeed = trainEngine.speed;

				// Each frame the stopping distance is estimated as 1.98 × speed − 0.4. Once that
				// reaches the XZ distance to the stop point minus half the summed green zones, the
				// throttle is cut to 0. It stays there, because pacing needs a nonzero throttle.
				// Example: speed 10 gives 19.4, while a point 30 away with zones summing to 4
				// gives 28, so pacing continues.
				while (Train.player.trainController.speed > 0) {
					float stopingWay = 1.98f * trainEngine.speed - 0.4f;

					if (stopingWay >= Distance (trainEngine.transform.position, StationStopTrain_MiniGame.Instance.stopPoint.position) - (StationStopTrain_MiniGame.Instance.GreenZone1 + StationStopTrain_MiniGame.Instance.GreenZone2) / 2) {
						speed = 0;
					} else if (speed != 0) {
						if (Train.player.trainController.speed > TrainSpeedControlManager.Instance.speedRecomendation) {
							if (speed > 0.1f) {
								speed -= 0.01f;
							}
						} else if (Mathf.Abs (Train.player.trainController.speed - TrainSpeedControlManager.Instance.speedRecomendation) < 2) {
							var clampSpeed = Mathf.InverseLerp (0, Train.player.trainController.maxSpeed, TrainSpeedControlManager.Instance.speedRecomendation);
							speed = Mathf.Lerp (speed, clampSpeed, Time.deltaTime);			
						} else if (Train.player.trainController.speed < TrainSpeedControlManager.Instance.speedRecomendation) {
							speed += 0.01f;
						}
					}
					yield return null;
				}

				// After the train halts, the coroutine waits a second, switches the doors and
				// moves to the stay phase.
				yield return new WaitForSeconds (1);

				Train.player.trainUserController.SwitchDoors ();

				publicState = State.onStationStay;
				state = State.onStationStay;
	}
	// При входе на станцию
	void StayOnStation() {
		state = State.onStationStay;
		publicState = State.onStationStay;
	}

	public float stationTime = 15;

	float timeOnStation = 15;

	/// <summary>
	/// Counts stationTime down in one-second ticks, for example 15 ticks for 15. The countdown
	/// comes before the enable check, so a stay entered while disabled still runs out. Only the
	/// move to departure waits for enable.
	/// </summary>
	IEnumerator OnStationStay() {
		timeOnStation = stationTime;
		while (timeOnStation > 0) {

			// The stop timer only counts down while the game menu is in the Play state and the choose
			// window is hidden.
			if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Play && !ChooseWindow.activeSelf)
			{ 
				timeOnStation --;
			}
				yield return new WaitForSeconds(1);
		}

		while(!enable){
			yield return null;
		}

		timeOnStation = stationTime;

		publicState = State.onStationExit;
		state = State.onStationExit;
	}

	IEnumerator OnStationExit() {

		while (!enable) {
			yield return null;
		}

		// Switches the doors a second time in the station cycle, then hands over to the tunnel
		// phase after a second.
		Train.player.trainUserController.SwitchDoors ();
		yield return new WaitForSeconds (1);
			
		publicState = State.inTunnel;
		state = State.inTunnel;
			timeOnStation = stationTime;
	}

	// Заезд в депо
	void EnterDepo() {
		state = State.onDepoEnter;
		publicState = State.onDepoEnter;
	}

	/// <summary>
	/// Holds the throttle at 0 every frame until the state changes.
	/// </summary>
	IEnumerator OnDepoEnter() {
		while (!enable) {
			yield return null;
		}

		while (true) {
			speed = 0;
			yield return null;
		}
	}

	bool stop;

	/// <summary>
	/// Horizontal distance that ignores height; for example, (0,5,0) to (3,0,4) gives 5.
	/// </summary>
	private float Distance(Vector3 v1, Vector3 v2){
		var x = v1.x - v2.x;
		var z = v1.z - v2.z;

		return Mathf.Sqrt (x * x + z * z);
	}

	void SetBtnAuto(){
		AutoPilotBtn.SetActive(true);
	}

	#region AutoPilot

	/// <summary>
	/// Restarts the console colour tween and the lamp, then resets the text to the "&gt;_" prompt
	/// before typing.
	/// </summary>
	void SetTextConsole(string inputText)
	{
		CommandText.GetComponent<TweenColorCanvas>().ResetToBeginning ();
		CommandText.GetComponent<TweenColorCanvas>().PlayForward ();

		Lamp.ResetToBeginning ();
		Lamp.PlayForward ();

		MainTextConsole.text = ">_";
			
		StartCoroutine(TextCoroutine(inputText));
	}

	/// <summary>
	/// Выстукивание текста в окне консоли
	/// </summary>
	/// <param name="text">Текст который нужно вывести</param>
	IEnumerator TextCoroutine(string text)
	{
		
		// Types one character every 0.05 s, so a 20-character message takes about a second.
		foreach (char letter in text)
		{
			MainTextConsole.text += letter;
			yield return new WaitForSeconds(0.05f);
		}
		
	}
	#endregion
}
