/*
 * Plays the train's spoken station announcements, in Russian when the system language is Russian
 * and in English otherwise. OnTrainState turns the train's state events into a StatusInfo value
 * and moves CurStation through NextIndex, which also loads the platform side flags for the new
 * index. PlaySound then starts the phrase for that state on a single AudioSource and schedules the
 * rest by method name with Invoke. Unity later calls NameStation, NextStation, Platform,
 * WarningPassengers and LastStation in a fixed order, and each CancelInvoke before an Invoke keeps
 * a phrase from being queued twice.
 */
using UnityEngine;

public class AutoInformator : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the object that wakes last is the one reached here.
    /// </summary>
    public static AutoInformator Instance;

    public enum StatusInfo { BeforeStation, OnStation, AfterStation, LastStation, ToDepo}
    public StatusInfo State;

    public AudioClip[] StationsEN;
    public AudioClip[] StationsRU;
    public AudioClip NextStationEN;
    public AudioClip NextStationRU;
    public AudioClip WarningEN;
    public AudioClip WarningRU;
    public AudioClip LastStationEN;
    public AudioClip LastStationRU;
    public AudioClip AfterStationEN;
    public AudioClip AfterStationRU;
    public AudioClip DoorsCloseEN;
    public AudioClip DoorsCloseRU;
    public AudioClip StationEN;
    public AudioClip StationRU;

    /// <summary>
    /// Index into CurStations, PlatformsLeft and PlatformsRight. Awake resets it to 0 and only
    /// NextIndex moves it.
    /// </summary>
    public int CurStation = 0;
    public bool LeftPlatform;
    public bool RightPlatform;
    /// <summary>
    /// Per-station flags that NextIndex reads at CurStation. Each array needs an entry for every
    /// index CurStation can reach.
    /// </summary>
    public bool[] PlatformsLeft;
    public bool[] PlatformsRight;

    public bool isCircleRoute = false;

    [HideInInspector]
    public bool firstStationEnd;

    /// <summary>
    /// One clip for each of StationsEN, sized in Awake.
    /// </summary>
    private AudioClip[] CurStations;
    
    private AudioSource source;
    private string lang = string.Empty;

    /// <summary>
    /// Step that NextIndex adds on a route that is not a circle; for example, -1 walks the stations
    /// backwards. The circle route ignores it.
    /// </summary>
    public int Koef = 1; 

    public bool isPlaying;

    /// <summary>
    /// While set, each change of the train's state is announced at once, as for a rider on board.
    /// </summary>
    public bool AutoPlay;
    /// <summary>
    /// The train announced for; without one the train this object sits in is used.
    /// </summary>
    [HideInInspector]
    public MainTrain train;
    /// <summary>
    /// Previous state from onStateChange, compared in OnTrainState to tell a pass-through from a
    /// departure.
    /// </summary>
    private TrainState.State lastState;
    
    private void Awake()
    {
        Instance = this;
        CurStation = 0;
        source = gameObject.AddComponent<AudioSource>();
        // CurStations takes StationsEN's length, so with a Russian system language StationsRU
        // needs at least as many clips.
        CurStations = new AudioClip[StationsEN.Length];
        for (int i = 0; i < StationsEN.Length; i++)
        {
            if (Application.systemLanguage == SystemLanguage.Russian)
            {
                CurStations[i] = StationsRU[i];
                // lang is set only inside this loop, so it stays empty when StationsEN has no
                // clips; Platform appends it to a clip name.
                lang = "RU";
            }
            else
            {
                CurStations[i] = StationsEN[i];
                lang = "EN";
            }
        }
    }

    /// <summary>
    /// State follows the train: OnStation on coming into a station, AfterStation with the next
    /// station's index on leaving it, BeforeStation with the next station's index on passing one
    /// without a stop (into the tunnel straight from entering it), ToDepo on entering the depot.
    /// </summary>
    private void Start()
    {
        if (!train)
        {
            train = GetComponentInParent<MainTrain>();
        }
        if (train)
        {
            // Subscribed here and removed in OnDestroy, both against the same train reference.
            train.trainState.onStateChange += OnTrainState;
        }
    }

    private void OnDestroy()
    {
        if (train)
        {
            train.trainState.onStateChange -= OnTrainState;
        }
    }

    void OnTrainState(TrainState.State trainState)
    {
        // Saved before it is overwritten, so the inTunnel case can see the state that came just
        // before it.
        TrainState.State before = lastState;
        lastState = trainState;
        switch (trainState)
        {
            case TrainState.State.onStationEnter:
                State = StatusInfo.OnStation;
                break;
            case TrainState.State.onStationExit:
                NextIndex();
                State = StatusInfo.AfterStation;
                break;
            case TrainState.State.inTunnel:
                // Only onStationEnter followed directly by inTunnel counts, meaning the train ran
                // through without an onStationExit. For example, onStationEnter, onStationExit,
                // inTunnel advances the index once, at the exit, and this return keeps the tunnel
                // event from advancing it again.
                if (before != TrainState.State.onStationEnter)
                {
                    return;
                }
                NextIndex();
                State = StatusInfo.BeforeStation;
                break;
            case TrainState.State.onDepoEnter:
                State = StatusInfo.ToDepo;
                break;
            default:
                // Any other state changes nothing and announces nothing.
                return;
        }
        if (AutoPlay)
        {
            PlaySound();
        }
    }

    public void PlaySound()
    {
        // While a clip is still playing the call is ignored, so a state change that arrives
        // mid-phrase is not spoken until PlaySound is called again.
        if ((source.isPlaying) == false)
        {
            isPlaying = true;
            switch (State)
            {
                case StatusInfo.BeforeStation:
                    source.Stop();
                    NextStation();
                    CancelInvoke("NameStation");
                    CancelInvoke("Platform");
                    // BeforeStation sequence: "next station" now, the station name at 1.5 s and
                    // the platform side at 3.5 s.
                    Invoke("NameStation", 1.5f);                        
                    Invoke("Platform", 3.5f);
                    break;
                case StatusInfo.OnStation:
                    source.Stop();
                    Station();
                    break;
                case StatusInfo.AfterStation:
                    source.Stop();
                    DoorsClose();
                    CancelInvoke("NameStation");
                    CancelInvoke("NextStation");
                    CancelInvoke("Platform");
                    // AfterStation sequence: doors-closing now, "next station" at 2.2 s, the name
                    // at 4.0 s and the platform side at 5.5 s.
                    Invoke("NextStation", 2.2f);
                    Invoke("NameStation", 4.0f);
                    Invoke("Platform", 5.5f);
                    break;
                case StatusInfo.LastStation:
                    source.Stop();
                    // Station() schedules its own NameStation and WarningPassengers, and the
                    // cancels below replace them. In Russian the order is: station clip now, name
                    // at 1.2 s, last-station clip at 4.0 s, warning at 9.5 s. In English Station()
                    // speaks the name at once and queues a warning at 3 s; that warning is
                    // cancelled, and the name plays again at 1.2 s.
                    Station();
                    CancelInvoke("NameStation");
                    CancelInvoke("LastStation");
                    CancelInvoke("WarningPassengers");
                    Invoke("NameStation", 1.2f);
                    Invoke("LastStation", 4.0f);                    
                    Invoke("WarningPassengers", 9.5f);
                    break;
            }
        }
    }

    public void Station()
    {
        // Russian plays a lead-in clip before the name, so the name and the warning come at 1.2 s
        // and 4 s. English speaks the name at once and the warning at 3 s.
        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            source.clip = StationRU;
            source.volume = UserSettings.SoundVolume;
            source.Play();
            CancelInvoke("NameStation");
            CancelInvoke("WarningPassengers");
            Invoke("NameStation", 1.2f);
            Invoke("WarningPassengers", 4.0f);
        }
        else
        {
            CancelInvoke("WarningPassengers");
            NameStation();
            Invoke("WarningPassengers", 3f);
        }        
    }

    public void DoorsClose()
    {
        if (Application.systemLanguage == SystemLanguage.Russian)
            source.clip = DoorsCloseRU;
        else
            source.clip = DoorsCloseEN;
        source.volume = UserSettings.SoundVolume;
        source.Play();      
    }

    public void NameStation()
    {
        // CurStation must lie within CurStations, which has StationsEN's length.
        source.clip = CurStations[CurStation];
        source.volume = UserSettings.SoundVolume;
        source.Play();        
    }

    public void NextStation()
    {
        if (Application.systemLanguage == SystemLanguage.Russian)
            source.clip = NextStationRU;
        else
            source.clip = NextStationEN;
        source.volume = UserSettings.SoundVolume;
        source.Play();       
    }

    public void Platform()
    {
        // A side is announced only when exactly one flag is set; both or neither say nothing. The
        // clip is looked up by name, for example "Left" plus "EN".
        if (LeftPlatform && !RightPlatform)
        {
            SoundPlayer.Instance.Play("Left" + lang, 1f);
        }
        if (!LeftPlatform && RightPlatform)
        {
            SoundPlayer.Instance.Play("Right" + lang, 1f);
        }
    }

    public void WarningPassengers()
    {
        if (Application.systemLanguage == SystemLanguage.Russian)
            source.clip = WarningRU;
        else
            source.clip = WarningEN;
        source.volume = UserSettings.SoundVolume;
        source.Play();
    }

    public void LastStation()
    {
        if (Application.systemLanguage == SystemLanguage.Russian)
            source.clip = LastStationRU;
        else
            source.clip = LastStationEN;
        source.volume = UserSettings.SoundVolume;
        source.Play();
    }  

    public void NextIndex()
    {
        // Not a circle: adds Koef with no wrap, so CurStation 2 with Koef 1 gives 3. Circle, with
        // 5 stations: indices 0 to 3 step up by one and 4 goes back to 0.
        if (!isCircleRoute)
            CurStation += Koef;
        else
            if (CurStation < StationsEN.Length - 1)
                CurStation++;
            else
                CurStation = 0;
        // The platform flags are refreshed here, so Platform always speaks for the station just
        // moved to.
        LeftPlatform = PlatformsLeft[CurStation];
        RightPlatform = PlatformsRight[CurStation];
    }    
}
