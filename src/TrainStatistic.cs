using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Bars comparing the selected train with the best figures of the depot: each bar fills by the
/// train's value over its Max.
/// </summary>
public class TrainStatistic : MonoBehaviour
{
    public static TrainStatistic Instance;
    public Text NameUI;
    public Image SpeedBar, OutPutBar, WeightBar, PeopleBar;
    public float MaxSpeed = 120f, MaxOutPut = 10f, MaxWeight = 60f, MaxPeople = 400f;

    void Awake()
    {
        Instance = this;
    }

    public void SetTrain(string nameTrain, float speed, float outPut, float weight, float people)
    {
        NameUI.text = nameTrain;
        SpeedBar.fillAmount = Mathf.Clamp01(speed / MaxSpeed);
        OutPutBar.fillAmount = Mathf.Clamp01(outPut / MaxOutPut);
        WeightBar.fillAmount = Mathf.Clamp01(weight / MaxWeight);
        PeopleBar.fillAmount = Mathf.Clamp01(people / MaxPeople);
    }
}
