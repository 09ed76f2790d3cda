/*
 * One map entry for a line. On enable it shows the unlocked logo once Stats.Level has reached
 * DataLine.TargetLevel and the locked logo otherwise, and ScaleLogo replays its scale tween.
 */
using UnityEngine;

public class itemLineInterface : MonoBehaviour
{
    public GameObject LineMap;
    public GameObject UnlockLogoMap;
    public GameObject LockLogoMap;
    public TweenScale PointScaleMap;
    public RectTransform RectLineMap;
    public LineData DataLine;

    void OnEnable()
    {
        CheckLevel();
    }

    /// <summary>
    /// Both logos are optional, and a missing one is skipped.
    /// </summary>
    void CheckLevel()
    {
        if (UnlockLogoMap != null)
        {
            UnlockLogoMap.SetActive(Stats.Level >= DataLine.TargetLevel);
        }
        if (LockLogoMap != null)
        {
            LockLogoMap.SetActive(Stats.Level < DataLine.TargetLevel);
        }
    }

    public void ScaleLogo()
    {
        if (PointScaleMap != null)
        {
            PointScaleMap.ResetToBeginning();

            PointScaleMap.PlayForward();
        }
    }
}
