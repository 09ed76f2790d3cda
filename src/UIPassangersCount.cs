using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows how many passengers ride in the train; the count blinks (its tween replays) on each change.
/// </summary>
public class UIPassangersCount : MonoBehaviour
{
    public static UIPassangersCount Instance;

    public Text Count;

    void Awake()
    {
        Instance = this;
    }

    public void SignalPassengers()
    {
        Count.text = GameController.Instance.passangersInTrain.ToString();
        UITweener tween = Count.GetComponent<UITweener>();
        if (tween)
        {
            tween.ResetToBeginning();
            tween.PlayForward();
        }
    }
}
