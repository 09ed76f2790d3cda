using UnityEngine;

/// <summary>
/// Shows the share button of the trips chart once the tab cursor has moved there and its bars
/// have filled (ItemData raises "EnableRepost"), if that tab is still the one chosen.
/// </summary>
public class ShareActivator : MonoBehaviour
{
    public static ShareActivator Instance;
    bool waiting;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        EventAgregator.AddListener("EnableRepost", Activate);
    }

    void OnDisable()
    {
        EventAgregator.RemoveListener("EnableRepost", Activate);
    }

    public void LateActivate()
    {
        waiting = true;
    }

    void Activate()
    {
        if (waiting && GraphsManager.Instance.numPage == 1)
        {
            waiting = false;
            RepostManager.Instance.SetButton();
        }
    }
}
