/*
 * Restarts every assigned tween from its beginning each time the object is enabled, skipping empty
 * entries.
 */
using UnityEngine;

public class PauseAnimation : MonoBehaviour
{
    public UITweener[] tweenAnim;

    void OnEnable()
    {
        foreach (var item in tweenAnim)
        {
            if (item)
            {
                item.enabled = false;
                item.enabled = true;
                item.ResetToBeginning();
                item.PlayForward();
            }
        }
    }
    
}
