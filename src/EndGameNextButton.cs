using System;
using UnityEngine;

/// <summary>
/// Holds the game's HUD canvas, on which the control views are placed. OnPause hides the HUD while
/// something is shown over the game (an ad, the end-of-route window); OnResume shows it again and
/// tells the engine sounds, through TrainStarted, that the train sets off again.
/// </summary>
public class EndGameNextButton : MonoBehaviour
{
    public static EndGameNextButton Instance;

    public static event Action TrainStarted = delegate { };

    public Canvas GameCanvas;

    void Awake()
    {
        Instance = this;
    }

    public void OnPause()
    {
        GameCanvas.gameObject.SetActive(false);
    }

    public void OnResume()
    {
        GameCanvas.gameObject.SetActive(true);
        TrainStarted();
    }
}
