/*
 * Two-button pause dialog. Show freezes game time and opens it; Hide restores time and closes it.
 * Button clicks are forwarded to the public onDepoBtnClick and onNextRouteBtnClick actions, which
 * start as empty delegates so they can be invoked with no subscriber.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ChooseWayView : MonoBehaviour {

    [SerializeField]
    Button depoBtn;
    [SerializeField]
    Button nextRouteBtn;
    
    public Action onDepoBtnClick = delegate { };
    public Action onNextRouteBtnClick = delegate { };

    void OnEnable() {
        depoBtn.onClick.AddListener(DepoBtnClick);
        nextRouteBtn.onClick.AddListener(NextRouteBtnClick);
    }

    void DepoBtnClick() {
        onDepoBtnClick();
    }

    void NextRouteBtnClick() {
        onNextRouteBtnClick();
    }

    public void Show() {
        Time.timeScale = 0.0f;
        gameObject.SetActive(true);
    }

    public void Hide() {
        // Resets the scale to 1 whatever it was before.
        Time.timeScale = 1.0f;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The listeners added in OnEnable are removed here, and added again when it is shown again.
    /// </summary>
    void OnDisable() {
        depoBtn.onClick.RemoveListener(DepoBtnClick);
        nextRouteBtn.onClick.RemoveListener(NextRouteBtnClick);
    }
}
