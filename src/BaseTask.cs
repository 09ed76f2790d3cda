/*
 * Base component for a daily mission that holds its text, its numeric goal Koef and its gold
 * reward, and keeps its state in PlayerPrefsHelper under keys built from "Mission" and the id.
 * SetMission marks the mission as assigned and SetMissionParams rolls Koef and saves it.
 * Subclasses read Koef back with GetMissionParams in Start, then call StartLoc to build the shown
 * text.
 */
using UnityEngine;

public abstract class BaseTask : MonoBehaviour {

    [Header("Описание задания:")]
    public string Description;
    public string KeyLoc;
    [Header("Если в описании указано число, пишем его сюда:")]
    public int Koef;
    [Header("Сколько золота дает выполнение задания:")]
    public int Gold;
    [Header("Номер задания в базе:")]
    public int id;

    [Header("Диапазон рандома чисел для задания:")]
    public int from;
    public int to;

    [Header("Заинитился ли элемент")]
    public bool Inited;

    public bool Done
    {
        get { return PlayerPrefsHelper.GetBool("Mission" + id.ToString() + "Done"); }
        set { PlayerPrefsHelper.SetBool("Mission" + id.ToString() + "Done", value); }
    }

    /// <summary>
    /// Description holds a localization key until this runs, and Inited stops a later call from
    /// looking up the already translated text as a key.
    /// </summary>
    public virtual void Localize()
    {
   
        if (!Inited)
        if (Koef != 0)
        {
            Description = string.Format(Localizator.GetString(Description), Koef);
            Inited = true;
        }
        else
        {
            Description = string.Format(Localizator.GetString(Description), Koef);
            Inited = true;
        }
    }

    void Awake() {
        // Awake runs before any Start, so the raw key is saved here before Localize overwrites
        // Description, and ResetMission restores it.
        KeyLoc = Description;
    }

    public virtual void StartLoc()
    {
        Localize();
    }

    public virtual void ResetMission(int id)
    {
        Done = false;
        Inited = false;
        PlayerPrefsHelper.DeleteKey("Mission" + id.ToString() + "Done");
        PlayerPrefsHelper.DeleteKey("Mission" + id.ToString() + "Koef");
        PlayerPrefsHelper.DeleteKey("Mission" + id.ToString());
                Description = KeyLoc;

    }

    public virtual void SetMissionParams()
    {
        // Integer Random.Range excludes the upper bound, so from 3 and to 6 give 3, 4 or 5.
        Koef = Random.Range(from, to);
        if(AMConfigsParser.AMBuildParamsInside.build_type == "screenshot"){
            Koef = 1;
        }
        PlayerPrefsHelper.SetInt("Mission" + id.ToString() + "Koef", Koef);
    }

    public virtual int GetMissionParams(int id)
    {
       return PlayerPrefsHelper.GetInt("Mission" + id.ToString() + "Koef", 0);
    }

    public virtual bool HasMission(int id)
    {
        if (PlayerPrefsHelper.HasKey("Mission" + id.ToString()))
        {
            return true;
        }
        else return false;

    }

    public virtual void SetMission(int id)
    {
        PlayerPrefsHelper.SetInt("Mission" + id.ToString(), id);
    }

    public virtual void SubscribeMission()
    {

    }
    public virtual void DisubscribeMission()
    {

    }

    public virtual void ResetNumber()
    {

    }


}
