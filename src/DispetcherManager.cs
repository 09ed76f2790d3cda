/*
 * Simulates background radio chatter between a dispatcher and a train driver. Each "Radio" event
 * switches it on or off, and while it runs SetStatus walks the StatusRadio state machine one step
 * per call. A speaking step plays one clip through source, and PlaySoundWithCallback calls
 * SetStatus again once the clip's length has passed. A waiting step instead schedules SetStatus
 * with Invoke after a random pause. curName, curQuestion and curVoiceMach are picked in the
 * dispatcher branch and reused later, so the driver's clips come from the same indices. StopRadio
 * cancels both kinds of pending call.
 */
using UnityEngine;
using System.Collections;

public class DispetcherManager : MonoBehaviour
{
    [Header("Шипение рации до:")]
    public string PreRadioName;
    [Header("Шипение рации после:")]
    public string PostRadioName;
    [Header("Начало позывного *Голос диспетчера*:")]
    public PhraseSound DispRoute;
    [Header("Начало позывного *Голос диспетчера*:")]
    public MachinistPhrase MachRoute;
    [Header("Действующий позывной:")]
    public int curName; 
    /// <summary>
    /// Either 0 or 1, since the integer Random.Range excludes its upper bound, so every
    /// MachinistPhrase used here needs at least two entries in Machinists.
    /// </summary>
    public int curVoiceMach;
    public PhraseSound[] DispNames;
    public MachinistPhrase[] MachNames;
    [Header("Действующий вопрос:")]
    public int curQuestion;
    [Header("Команды машиниста:")]
    public PhraseSound[] Questions;
    [Header("Ответы машиниста:")]
    public MachinistPhrase[] MachAnswers;
    [Header("Команды машиниста:")]
    public MachinistPhrase[] MachSpeak;
    public AudioSource source;
    [Header("Ответы диспетчера:")]
    public PhraseSound[] DispSpeak;


    /// <summary>
    /// Step that the next SetStatus call will perform; each call plays that step and stores the one
    /// after it.
    /// </summary>
    public StatusRadio Radio = new StatusRadio();
    /// <summary>
    /// True while the radio is on; SetStatus does nothing while it is false, which ends any
    /// callback chain that is still running.
    /// </summary>
    public bool working = false;
    /// <summary>
    /// Applies the volume at once so source matches the setting before the first change event.
    /// </summary>
    void OnEnable()
    {
        EventAgregator.AddListener("Radio", Check);
        UserSettings.SoundVolumeChanged += ChangeVolume;
        ChangeVolume();

    }
    void OnDisable()
    {
        EventAgregator.RemoveListener("Radio", Check);
        UserSettings.SoundVolumeChanged -= ChangeVolume;
    }
    void ChangeVolume()
    {
        source.volume = UserSettings.SoundVolume;

    }
    /// <summary>
    /// Each "Radio" event flips the radio between on and off.
    /// </summary>
    void Check()
    {
        if (!working)
        {
            working = true;
            StartRadio();
        }
        else
        {
            // StopRadio drops the pending timer and clip callbacks before working is cleared.
            StopRadio();
            working = false;
        }
    }

    /// <summary>
    /// Resets to Waiting, so this first SetStatus call only schedules a random pause; the opening
    /// hiss plays immediately.
    /// </summary>
    public void StartRadio()
    {
        Radio = StatusRadio.Waiting;
        SetStatus();
        //Запустить звук перед началом общения

        SoundPlayer.Instance.Play(PreRadioName, 1);

    }
    public void StopRadio()
    {
        // Закончить речь если она идет 
        source.Stop();
        // Resetting to Waiting means the next start begins with a pause, not partway through a
        // talk.
        Radio = StatusRadio.Waiting;
        // Drops the pending timer and clip callbacks, so turning the radio on again starts one
        // fresh talk.
        CancelInvoke("SetStatus");
        StopAllCoroutines();
        //Запустить звук конца общения

        SoundPlayer.Instance.Play(PostRadioName, 1);
    }
    public delegate void AudioCallback();
    /// <summary>
    /// Plays clip as a one-shot and starts a coroutine that calls callback after clip.length
    /// seconds, so the next step starts when this clip ends.
    /// </summary>
    public void PlaySoundWithCallback(AudioClip clip, AudioCallback callback) {
        source.PlayOneShot(clip);
        StartCoroutine(DelayedCallback(clip.length, callback));
    }
    /// <summary>
    /// WaitForSeconds counts scaled time, so a timeScale of 0 also holds the chatter.
    /// </summary>
    IEnumerator DelayedCallback(float time, AudioCallback callback){
        yield return new WaitForSeconds(time);
        callback();
    }
    void OnFinishedClip()
    {
        SetStatus();
    }
    /// <summary>
    /// One step of the talk for the current Radio value. Speaking steps chain through
    /// OnFinishedClip and waiting steps through Invoke, so only one path is pending at a time.
    /// </summary>
    void SetStatus()
    {
        if (working)
            switch (Radio)
            {
                case StatusRadio.Waiting:
                    // Cancelling first keeps a single scheduled call; the pause is a float between
                    // 0 and 7 seconds.
                    CancelInvoke("SetStatus");
                    Invoke("SetStatus", Random.Range(0f, 7));
                    // per runs from 0 to 99: values 51–99 (49 values) start the dispatcher talk,
                    // and values 0–50 (51 values) start the driver's own talk.
                    int per = Random.Range(0, 100);
                    if (per > 50)
                        Radio = StatusRadio.DispSayRoute;
                    else
                        Radio = StatusRadio.MachSay;
                    break;
                case StatusRadio.DispSayRoute:
                    //начало общения диспетчером
                    SoundPlayer.Instance.Play(PreRadioName, 1);
                    
                    PlaySoundWithCallback(DispRoute.GetPhrase(), OnFinishedClip);
                    Radio = StatusRadio.DispSayName;
                    break;
                // Picks the question, call sign and driver voice once per talk, so the later
                // driver steps can reuse them.
                case StatusRadio.DispSayName:
                    curQuestion = Random.Range(0, Questions.Length);

                    curName = Random.Range(0, DispNames.Length);
                    curVoiceMach = Random.Range(0, 2);
                    //Выбор позывного диспетчера
                    PlaySoundWithCallback(DispNames[curName].GetPhrase(), OnFinishedClip);
                    Radio = StatusRadio.DispQuestion;
                    break;
                case StatusRadio.DispQuestion:
                    PlaySoundWithCallback(Questions[curQuestion].GetPhrase(), OnFinishedClip);
                    Radio = StatusRadio.WaitingAfterQuest;
                    break;
                // Pause of 0 to 3 seconds before the driver replies.
                case StatusRadio.WaitingAfterQuest:
                    CancelInvoke("SetStatus");
                    Invoke("SetStatus", Random.Range(0f, 3));
                    Radio = StatusRadio.MachSayRoute;
                    break;
                case StatusRadio.MachSayRoute:
                    //начало общения машиниста

                    PlaySoundWithCallback(MachRoute.GetPhrase(curVoiceMach), OnFinishedClip);
                    Radio = StatusRadio.MachSayNumber;
                    break;
                case StatusRadio.MachSayNumber:
                    //Позывной диспетчера
                    PlaySoundWithCallback(MachNames[curName].GetPhrase(curVoiceMach), OnFinishedClip);
                    Radio = StatusRadio.MachSayStatus;
                    break;
                // The closing hiss starts together with the answer clip, not after it.
                case StatusRadio.MachSayStatus:
                    PlaySoundWithCallback(MachAnswers[curQuestion].GetPhrase(curVoiceMach), OnFinishedClip);
                    Radio = StatusRadio.WaitingAfterMach;
                    //закончили говорить
                    SoundPlayer.Instance.Play(PostRadioName, 1);
                    break;
                // Pause of 0 to 10 seconds before End.
                case StatusRadio.WaitingAfterMach:
                    CancelInvoke("SetStatus");
                    Invoke("SetStatus", Random.Range(0f, 10));
                    Radio = StatusRadio.End;
                    break;
                // Reached only from MachSayN, and always plays the first DispSpeak entry.
                case StatusRadio.DispAnswer:
                    //Ответ диспетчера
                    PlaySoundWithCallback(DispSpeak[0].GetPhrase(), OnFinishedClip);
                    SoundPlayer.Instance.Play(PreRadioName, 1);
                    Radio = StatusRadio.End;
                    break;
                // Driver-initiated branch: a random voice and phrase, then MachSayR, MachSayN,
                // DispAnswer and End.
                case StatusRadio.MachSay:
                    curVoiceMach = Random.Range(0, 2);
                    PlaySoundWithCallback(MachSpeak[Random.Range(0, MachSpeak.Length)].GetPhrase(curVoiceMach), OnFinishedClip);
                    Radio = StatusRadio.MachSayR;
                    break;
                case StatusRadio.MachSayR:
                    PlaySoundWithCallback(MachRoute.GetPhrase(curVoiceMach), OnFinishedClip);
                    Radio = StatusRadio.MachSayN;
                    break;
                case StatusRadio.MachSayN:
                    // Here the call sign is picked at random, independently of curName.
                    PlaySoundWithCallback(MachNames[Random.Range(0, MachNames.Length)].GetPhrase(curVoiceMach), OnFinishedClip);
                    Radio = StatusRadio.DispAnswer;
                    SoundPlayer.Instance.Play(PreRadioName, 1);
                    break;
                // Plays the closing hiss and waits 0 to 15 seconds before Waiting starts the next
                // cycle.
                case StatusRadio.End:
                    SoundPlayer.Instance.Play(PostRadioName, 1);
                    Radio = StatusRadio.Waiting;
                    CancelInvoke("SetStatus");
                    Invoke("SetStatus", Random.Range(0f, 15));
                    break;
            }
    }
    /// <summary>
    /// Steps in talk order. The dispatcher branch runs from DispSayRoute to WaitingAfterMach, and
    /// the driver branch runs MachSay, MachSayR, MachSayN and DispAnswer; both branches finish at
    /// End.
    /// </summary>
    public enum StatusRadio
    {
        Waiting, //Просто помолчать некоторое время
        DispSayRoute, //Разговор диспетчера
        DispSayName,
        DispQuestion,
        WaitingAfterQuest,
        MachSayRoute, //Разговор машиниста
        MachSayNumber,
        MachSayStatus,
        WaitingAfterMach,
        DispAnswer,
        MachSay,
        MachSayR,
        MachSayN,
        End
    }
}
