using UnityEngine;

/// <summary>
/// Which menu screen is open: the train choice first, the line choice after the "PlayBtn" event.
/// </summary>
public class MenuController : MonoBehaviour
{
    public enum statusMenu
    {
        selectTrains,
        selectLine
    }

    public static MenuController Instance;

    public statusMenu StatusMenu { get; private set; }

    void Awake()
    {
        Instance = this;
        StatusMenu = statusMenu.selectTrains;
    }

    void OnEnable()
    {
        EventAgregator.AddListener("PlayBtn", SelectLine);
    }

    void OnDisable()
    {
        EventAgregator.RemoveListener("PlayBtn", SelectLine);
    }

    void SelectLine()
    {
        StatusMenu = statusMenu.selectLine;
    }
}
