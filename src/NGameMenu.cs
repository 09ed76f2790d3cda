using UnityEngine;

/// <summary>
/// The game scene's state and its pause and lost windows. Pausing or losing stops game time;
/// playing on or leaving the scene starts it again.
/// </summary>
public class NGameMenu : MonoBehaviour
{
    public enum NGameMenuState
    {
        Play,
        Pause,
        Win,
        Loss
    }

    public static NGameMenu Instance;

    public GameObject PauseWindow;
    public GameObject LostWindow;

    public NGameMenuState State { get; private set; }

    void Awake()
    {
        Instance = this;
        State = NGameMenuState.Play;
        Time.timeScale = 1f;
    }

    public void OnPauseButton_Click()
    {
        State = NGameMenuState.Pause;
        Time.timeScale = 0f;
        if (PauseWindow)
            PauseWindow.SetActive(true);
    }

    public void OnPlayBackButton_Click()
    {
        State = NGameMenuState.Play;
        Time.timeScale = 1f;
        if (PauseWindow)
            PauseWindow.SetActive(false);
    }

    void OnDestroy()
    {
        Time.timeScale = 1f;
    }

    public void OnLost()
    {
        if (State == NGameMenuState.Loss)
            return;
        State = NGameMenuState.Loss;
        Time.timeScale = 0f;
        if (LostWindow)
            LostWindow.SetActive(true);
    }
}
