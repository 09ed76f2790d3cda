using UnityEngine;

/// <summary>
/// The speed hint shown while driving between stations; it stays hidden when the speed help is
/// switched off (GameController.speedHelp).
/// </summary>
public class HelpSpeedUI : MonoBehaviour
{
    public static HelpSpeedUI Instance;

    public GameObject HelpPanel;

    bool visible = true;

    public bool visibleHelp
    {
        get { return visible; }
        set
        {
            visible = value;
            HelpPanel.SetActive(value && GameController.Instance.speedHelp);
        }
    }

    void Awake()
    {
        Instance = this;
    }
}
