/*
 * Slider panel that is shown by activating it and tweening forward, and hidden by tweening back
 * while it stays active.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrainSliderView : MonoBehaviour
{
    
    public Slider slider;
    public UITweener tween;
    
    void Start()
    {

    }

    public void Activate() {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        tween.PlayForward();
    }
    public void Deactivate() {
        tween.PlayReverse();
    }
}
