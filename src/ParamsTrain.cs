/*
 * Holds one train's stats for the train menu. When TrainUISpawner selects the index this instance
 * was given, it sends them to InfoTrainsData and TrainStatistic, with the top speed reduced by
 * stored damage.
 */
using UnityEngine;

public class ParamsTrain : MonoBehaviour
{
    [Header("Наименование модели:")]
    public string NameTrain;
    [Header("Если имя нужно локализовать то ставим галку и выше пишем ключ:")]
    public bool NameNeedLocalize;
    [Header("МAX Скорость:")]
    public float MaxSpeed;
    [Header("MAX Мощность:")]
    public float MaxOutPut;
    [Header("Вес:")]
    public float Weight;
    [Header("Пассажировместимость:")]
    public float PeopleCapacity;
    [HideInInspector]
    public int Index;

    private float CurMaxSpeed;

    void Start()
    {
        if (NameNeedLocalize)
        {
            // The key in NameTrain is replaced by its localized text, so the key itself is no
            // longer available afterwards.
            NameTrain = Localizator.GetString(NameTrain);
        }
    }

    void OnEnable()
    {
        TrainUISpawner.Instance.eventSelect.AddListener(OnClickResult);
    }

    void OnDisable()
    {
        TrainUISpawner.Instance.eventSelect.RemoveListener(OnClickResult);
    }

    public void OnClickResult(int i)
    {
        // Example: MaxSpeed 120 with damage 15 gives 105. Every instance computes this on each
        // selection, though only the one with the matching Index publishes it.
        CurMaxSpeed = MaxSpeed - Stats.GetDamageTrain(NameTrain);
        if (i == Index)
        {
            if (InfoTrainsData.Instance != null)
            {
                InfoTrainsData.Instance.SetInfo(NameTrain, CurMaxSpeed, MaxOutPut, Weight, PeopleCapacity);
            }
            else
                Debug.LogError("InfoTrainsData Not Found");

            if (TrainStatistic.Instance != null)
            {
                TrainStatistic.Instance.SetTrain(NameTrain, CurMaxSpeed, MaxOutPut, Weight, PeopleCapacity);
            }
            else
                Debug.LogError("InfoTrainsData Not Found");

        }
    }
}
