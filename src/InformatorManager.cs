/*
 * Drives the train's station announcer. ButtonInformator starts a run, and PlayInformator plays
 * one phrase per call for the current StatusInformator, sets the next state, and calls itself
 * again through PlaySoundWithCallback when the clip ends. A run from NextState announces the next
 * station and the door side; a run from EnterStationState announces the current station and the
 * door side. A run stops by clearing Working, either after the door side or after the end-station
 * phrase. SearchStation must set CurStation first, because the name and door steps read it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InformatorManager : MonoBehaviour
{
    public static InformatorManager Instance;

    [Header("Список фраз:")]
    public InformatorPhrase StationPhrase;
    public InformatorPhrase DoorsClose;
    public InformatorPhrase NextStation;
    public InformatorPhrase LeftDoors;
    public InformatorPhrase RightDoors;
    public InformatorPhrase EndStation;
    public InformatorPhrase MessageToPassangers;
    public AudioSource source;
    /// <summary>
    /// Id that SearchStation looks up: the player's current station name, or the first list entry's
    /// id.
    /// </summary>
    public string needIdStation;
    // НАхождение нужной станции
    public StationPhrase CurStation;

    [Header("Состояние информатора:")]
    public StateInfo StatusInformator;

    public List<StationPhrase> NameStations = new List<StationPhrase>();
    /// <summary>
    /// Gate for PlayInformator; once it is false, a pending clip callback does nothing.
    /// </summary>
    public bool Working;
    private void Awake()
    {
    }

    /// <summary>
    /// Ignored while a run is in progress, so repeated presses do not start overlapping chains.
    /// </summary>
    public void ButtonInformator()
    {
        if (!Working)
        {
            Working = true;
            PlayInformator();
        }
    }
    public void PlayInformator()
    {
        if (Working)
        {
            switch (StatusInformator)
            {
                case StateInfo.NextState:
                    //Если поезд стоит на остановке
                    PlaySoundWithCallback(NextStation.GetPhrase(), OnFinishedClip);
                    StatusInformator = StateInfo.NameNextStationState;
                    break;
                case StateInfo.NameNextStationState:
                    // Название следующей станции
                    if (Train.player.routeFollower.forward)
                    {
                        PlaySoundWithCallback(CurStation.NextStation.NameStation.GetPhrase(), OnFinishedClip);
                    }
                    else
                    {
                        PlaySoundWithCallback(CurStation.PrevStation.NameStation.GetPhrase(), OnFinishedClip);
                    }

                    StatusInformator = StateInfo.DoorsAxis;
                    break;
                case StateInfo.DoorsAxis:
                    //Выбор дверей

                    if (CurStation.LeftPlatform)
                    {
                        PlaySoundWithCallback(LeftDoors.GetPhrase(), OnFinishedClip);
                    }
                    else
                    {
                        PlaySoundWithCallback(RightDoors.GetPhrase(), OnFinishedClip);
                    }
                    //  Если оказались в последней станции
                    if ((Train.player.routeFollower.forward && CurStation.ForwardEnd) || (!Train.player.routeFollower.forward && CurStation.BackwardEnd))
                    {
                        StatusInformator = StateInfo.EndStation;
                    }
                    else
                    {
                        StatusInformator = StateInfo.NextState;
                        // The door clip still finishes, but its callback finds Working false and
                        // stops.
                        Working = false;
                    }
                    break;
                case StateInfo.EnterStationState:
                    //Если только приехали
                    // Название станции 
                    PlaySoundWithCallback(StationPhrase.GetPhrase(), OnFinishedClip);

                    StatusInformator = StateInfo.NameStationState;
                    break;
                case StateInfo.NameStationState:
                    //Если только приехали

                    PlaySoundWithCallback(CurStation.NameStation.GetPhrase(), OnFinishedClip);
                    StatusInformator = StateInfo.DoorsAxis;
                    break;
                case StateInfo.DoorsClose:
                    //Если поезд стоит на остановке
                    PlaySoundWithCallback(DoorsClose.GetPhrase(), OnFinishedClip);

                    StatusInformator = StateInfo.NextState;
                    break;
                case StateInfo.EndStation:
                    // Конечная станция
                    PlaySoundWithCallback(EndStation.GetPhrase(), OnFinishedClip);
                    StatusInformator = StateInfo.NextState;
                    Working = false;
                    break;
            }
        }
    }
    void OnFinishedClip()
    {
        PlayInformator();
    }
    public delegate void AudioCallback();
    /// <summary>
    /// Plays clip as a one-shot and starts a coroutine that calls callback after clip.length
    /// seconds, in scaled time.
    /// </summary>
    public void PlaySoundWithCallback(AudioClip clip, AudioCallback callback) {
        source.PlayOneShot(clip);
        StartCoroutine(DelayedCallback(clip.length, callback));
    }
    IEnumerator DelayedCallback(float time, AudioCallback callback){
        yield return new WaitForSeconds(time);
        callback();
    }
    /// <summary>
    /// States in the order they can be announced. NextState leads through NameNextStationState to
    /// DoorsAxis, EnterStationState through NameStationState to DoorsAxis, and DoorsClose into
    /// NextState.
    /// </summary>
    public enum StateInfo
    {
        NextState, //Следующая станция
        EnterStationState, //Войти на станцию
        NameStationState,
        NameNextStationState, //Название следующей станции
        DoorsAxis,
        DoorsClose, //Закрыть двери
        EndStation
    }
    // Поиск станции в справочнике
    public void SearchStation()
    {
        // Falls back to the first entry's id when there is no current station, so NameStations
        // must not be empty.
        if (Train.player.currentStation != null)
        {
            needIdStation = Train.player.currentStation.NameStation;
        }
        else
        {
            needIdStation = NameStations[0].idStation;
        }

        // CurStation defaults to the first entry, so an id with no match selects the first
        // station, and the first match wins when ids repeat.
        CurStation = NameStations[0];
        foreach (StationPhrase ns in NameStations)
        {
            if (ns.idStation == needIdStation)
            {
                CurStation = ns;
                break;
            }
        }
    }
}
