/*
 * Owns the train selection index for the menu. Start instantiates each UI prefab, stamps its index
 * into MenuTrain and ParamsTrain, and selects train 0. ClickTrain, NextTrain, PrevTrain and
 * SelectTrain all set CurTrain and raise eventSelect, which ParamsTrain and TrainModelSpawner
 * listen to.
 */
using UnityEngine;
using UnityEngine.Events;

public class TrainUISpawner : MonoBehaviour
{
    [System.Serializable]
    public class SelectTrainEvent : UnityEvent<int> { }

    public SelectTrainEvent eventSelect;

    public static TrainUISpawner Instance;

    public GameObject[] TrainPrefabs;

    [Header("Куда спауним префабы UIX:")]
    public Transform Target;
    [Header("Стартовый поезд:")]
    public int StartTrain;

    [HideInInspector]
    public int CurTrain;

    void OnEnable()
    {
        Instance = this;
    }

    void Start()
    {
        for (int i = 0; i < TrainPrefabs.Length; i++)
        {
            SpawnItem(TrainPrefabs[i], i);
        }
        ClickTrain(0);
    }

    public void SpawnItem(GameObject Prefab, int i)
    {
        GameObject instnatiateObj;
        instnatiateObj = Instantiate(Prefab);

        if (instnatiateObj.GetComponent<MenuTrain>())
        {
            instnatiateObj.GetComponent<MenuTrain>().Index = i;
            // Only prefabs with a MenuTrain are parented under Target; the others stay at the
            // scene root.
            instnatiateObj.transform.SetParent(Target.transform, false);
        }

        if (instnatiateObj.GetComponent<ParamsTrain>())
        {
            instnatiateObj.GetComponent<ParamsTrain>().Index = i;
        }
    }

    public void ClickTrain(int i)
    {
        // CurTrain is set before the event is raised because listeners read it instead of the
        // argument.
        CurTrain = i;
        eventSelect.Invoke(i);
    }

    public void NextTrain()
    {
        // The index wraps: with 4 prefabs, Next from 3 gives 0 and Prev from 0 gives 3.
        if (CurTrain < TrainPrefabs.Length - 1)
        {
            CurTrain++;
            ClickTrain(CurTrain);
        }
        else
        {
            CurTrain = 0;
            ClickTrain(CurTrain);
        }
    }

    public void PrevTrain()
    {
        if (CurTrain > 0)
        {
            CurTrain--;
            ClickTrain(CurTrain);
        }
        else
        {
            CurTrain = TrainPrefabs.Length - 1;
            ClickTrain(CurTrain);
        }
    }

    public void SelectTrain()
    {
        ClickTrain(CurTrain);
    }
}
