/*
 * Plays spoken driving prompts on one AudioSource, checked every frame while the menu is in Play
 * state. Every check shares lastSpeechTime, so a prompt just played blocks the checks after it for
 * at least 5 s, or 15 s for the overspeed prompt. The order in Update therefore sets priority
 * within a frame. Update also tracks arrival at a station so the open-doors prompt plays once per
 * arrival.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioClip startIdle;
    public AudioClip overSpeedAndStop;
    public AudioClip openDoors;
    public AudioClip stationIdle;
    public AudioClip slowDown;
    public AudioClip speedUp;

    private AudioSource source;

    private int startIdleCurCount;
    public bool checkStart = true;
    private int startIdleMaxCount = 2;
    
    private float lastSpeechTime;

    private float startIdleDelay = 10f;
    private float generalDelay = 5f;
    private float stopingTimeDelay = 10f;
    private float slowDownDelay = 15f;
    private float lastStationIdleTime;
    private float lastStopTime;

    private bool stoppedDoorsOpen;

    private bool anySoundPlayed;

    private bool onStation;
    private bool isFirstTimeOnStation;

	// Use this for initialization
    void Start()
    {
        source = GetComponent<AudioSource>();
        // No prompt reaches a given check until 5 s after load, since lastSpeechTime starts at 0.
        source.playOnAwake = false;
        source.volume = UserSettings.SoundVolume;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Play)
        {
            CheckStartIdle();
            CheckOverSpeedOnStation();
            CheckOnStationIdleDoorsClosed();
            CheckOnStationIdleDoorsOpen();

            CheckOverSpeed();
            CheckTooSlow();
        }


        // Чтобы голос произносил фразу при заезде на станцию
        if (!onStation)
        {
            if (Train.player.currentStation != null)
            {
                onStation = true;
                isFirstTimeOnStation = true;
            }
        }
        else
        {
            if (Train.player.currentStation == null)onStation = false;
        }
    }

    private bool CheckStartIdle()
    {
        // While checkStart is true and there is no throttle input, the start prompt plays at most
        // twice, 5 s apart, and only when currentSpawner is below 1. If there is input once the
        // gap has passed, checkStart becomes false for good, which enables CheckTooSlow.
        if (Time.timeSinceLevelLoad > lastSpeechTime + generalDelay)
        {
            if (checkStart && Train.player.trainUserController.vertical == 0)
            {
                if (startIdleCurCount < startIdleMaxCount && TrainSpawnManager.currentSpawner < 1)
                {
                    Play(startIdle);
                    lastSpeechTime = Time.timeSinceLevelLoad;
                    startIdleCurCount++;
                    return true;
                }
            }
            else
            {
                checkStart = false;
            }
        }

        return false;
    }

    private bool CheckOverSpeedOnStation()
    {
        // At a station while overspeeding, repeats every 5 s.
        if ((Time.timeSinceLevelLoad > lastSpeechTime + generalDelay)&& Train.player.currentStation != null && TrainSpeedControlManager.Instance.isOverSpeeding)
        {
            Play(overSpeedAndStop);
            lastSpeechTime = Time.timeSinceLevelLoad;
            return true;
        }

        return false;
    }

    private bool CheckOnStationIdleDoorsClosed()
    {
        // Needs the train stopped at a station with its doors closed and passengers waiting, and
        // plays only once per arrival.
        if ((Time.timeSinceLevelLoad > lastSpeechTime + generalDelay) && Train.player.currentStation != null && GameController.Instance.IsTrainStopped && !DoorsController.Instance.isOpenDoors() && Train.player.currentStation.HasAnyPassangersToGoToTrain() && isFirstTimeOnStation)
        {
            isFirstTimeOnStation = false;
            Debug.Log("open doors");
            Play(openDoors);
            lastSpeechTime = Time.timeSinceLevelLoad;
            return true;
        }

        return false;
    }

    /// <summary>
    /// stoppedDoorsOpen records when a stop with open doors began; lastStopTime is written here but not read
    /// in the code shown.
    /// </summary>
    private bool CheckOnStationIdleDoorsOpen()
    {
        if (GameController.Instance.IsTrainStopped && DoorsController.Instance.isOpenDoors())
        {
            if (!stoppedDoorsOpen)
            {
                stoppedDoorsOpen = true;
                lastStopTime = Time.timeSinceLevelLoad;
            }
        }
        else
        {
            stoppedDoorsOpen = false;
        }

        // Doors open with nobody left to board: repeats every 5 s while this lasts.
        if ((Time.timeSinceLevelLoad > lastSpeechTime + generalDelay) && Train.player.currentStation != null && GameController.Instance.IsTrainStopped && DoorsController.Instance.isOpenDoors() && !Train.player.currentStation.HasAnyPassangersToGoToTrain())
        {
            Play(stationIdle);
            lastSpeechTime = Time.timeSinceLevelLoad;
            return true;
        }

        return false;
    }

    private bool CheckOverSpeed()
    {
        // Between stations the overspeed prompt uses the longer 15 s gap.
        if ((Time.timeSinceLevelLoad > lastSpeechTime + slowDownDelay) && Train.player.currentStation == null && TrainSpeedControlManager.Instance.isOverSpeeding)
        {
            Play(slowDown);
            lastSpeechTime = Time.timeSinceLevelLoad;
            return true;
        }

        return false;
    }

    private bool CheckTooSlow()
    {
        // Between stations, below speed 1 and after the start phase, repeats every 5 s.
        if (!checkStart && (Time.timeSinceLevelLoad > lastSpeechTime + generalDelay) && Train.player.currentStation == null && Train.player.trainController.speed < 1)
        {
            Play(speedUp);
            lastSpeechTime = Time.timeSinceLevelLoad;
            return true;
        }

        return false;
    }

    private void Play(AudioClip clip)
    {
        // Prompts play at a fixed volume of 0.3, not the setting. With sound off nothing plays,
        // but callers still update lastSpeechTime, so the gaps keep running.
        if (UserSettings.SoundEnabled)
        {
            source.volume = 0.3f;
            source.clip = clip;
            source.Play();
        }
    }
}
