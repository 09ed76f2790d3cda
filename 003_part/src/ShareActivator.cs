using UnityEngine;

/// <summary>
/// Shows the share button of the trips chart once the tab cursor has moved there, if that tab
/// is still the one chosen.
/// </summary>
public class ShareActivator : MonoBehaviour
{
    public static ShareActivator Instance;
    public float Delay = 0.5f;

    void Awake()
    {
        Instance = this;
    }

    public void LateActivate()
    {
        CancelInvoke("Activate");
        Invoke("Activate", Delay);
    }

    void Activate()
    {
        if (GraphsManager.Instance.numPage == 1)
            RepostManager.Instance.SetBtn(true);
    }
}
