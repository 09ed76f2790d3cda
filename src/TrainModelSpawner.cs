/*
 * Keeps one 3D model per train prefab under PointSpawn. Whenever a train is selected, it shows
 * only the model for TrainUISpawner.CurTrain and announces it with a "SetTrain" event. The prefab
 * at index i gets MenuTrain.Index i, and TrainUISpawner.Instance must already exist when this
 * component enables.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;

public class TrainModelSpawner : MonoBehaviour
{
    [Header("Порядок префабов должен совпадать с порядком префабов в TrainUISpawner.")]
    public GameObject[] PrefabTrains;

    public Transform PointSpawn;

    public List<GameObject> MenuTrains = new List<GameObject>();

    public static TrainModelSpawner Instance;

    void OnEnable()
    {

        Instance = this;

        // Spawning runs on every enable, but only for models not yet in MenuTrains.
        for (int i = MenuTrains.Count; i < PrefabTrains.Length; i++)
        {
            SpawnItem(PrefabTrains[i], i);
        }

        TrainUISpawner.Instance.eventSelect.AddListener(OnClickedResult);
    }

    void OnDisable()
    {
        TrainUISpawner.Instance.eventSelect.RemoveListener(OnClickedResult);
    }

    public void SpawnItem(GameObject Prefab, int i)
    {
        GameObject instnatiateObj;

        instnatiateObj = Instantiate(Prefab);
        instnatiateObj.GetComponent<MenuTrain>().Index = i;
        instnatiateObj.transform.SetParent(PointSpawn.transform, false);
        MenuTrains.Add(instnatiateObj);
    }

    public void OnClickedResult(int i)
    {
        foreach (var item in MenuTrains)
        {
            item.SetActive(false);
        }

            // The argument is ignored; the model shown is chosen by CurTrain, which ClickTrain
            // sets before raising the event.
            MenuTrains[TrainUISpawner.Instance.CurTrain].SetActive(true);

            EventAgregator.Invoke("SetTrain", MenuTrains[TrainUISpawner.Instance.CurTrain]);
    }

    public void InvokeResult()
    {
        // One second later, DelayResult shows the current model again without raising "SetTrain".
        Invoke("DelayResult", 1f);
    }

    void DelayResult()
    {
        foreach (var item in MenuTrains)
        {
            item.SetActive(false);
        }
        MenuTrains[TrainUISpawner.Instance.CurTrain].SetActive(true);
    }

}
