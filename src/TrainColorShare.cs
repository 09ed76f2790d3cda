/*
 * Takes a shareable screenshot. Share hides the disabledObj objects, shows the enabledObj objects
 * and asks VSSHARE for a screenshot. When it arrives, the share button opens, the handler
 * unsubscribes and both lists are put back. Null list entries are skipped.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using AppAdvisory.SharingSystem;

public class TrainColorShare : MonoBehaviour {

    public List<GameObject> disabledObj = new List<GameObject>();
    public List<GameObject> enabledObj = new List<GameObject>();

    void OnEnable()
    {
        
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Share()
    {
        VSSHARE.OnScreenshotTaken += OnScreenShotTakenDelegate;

        foreach (var item in disabledObj)
        {
            if(item)item.SetActive(false);
        }

        foreach (var item in enabledObj)
        {
            if (item) item.SetActive(true);
        }

        VSSHARE.DOTakeScreenShot();
    }
   
    private void OnScreenShotTakenDelegate(Texture2D screen)
    {
        VSSHARE.DOOpenScreenshotButton();

        // Unsubscribing inside the handler means each Share call is answered by exactly one
        // callback.
        VSSHARE.OnScreenshotTaken -= OnScreenShotTakenDelegate;

        foreach (var item in disabledObj)
        {
            if (item) item.SetActive(true);
        }

        foreach (var item in enabledObj)
        {
            if (item) item.SetActive(false);
        }
    }
}
