using UnityEngine;

/// <summary>
/// Shows one warning at a time (0: over the speed limit) for ShowTime seconds.
/// </summary>
public class WarningWindow : MonoBehaviour
{
    public static WarningWindow Instance;

    public GameObject[] Warnings;
    public float ShowTime = 3f;

    void Awake()
    {
        Instance = this;
    }

    public void SetWarning(int index)
    {
        for (int i = 0; i < Warnings.Length; i++)
        {
            Warnings[i].SetActive(i == index);
        }
        CancelInvoke("HideWarnings");
        Invoke("HideWarnings", ShowTime);
    }

    void HideWarnings()
    {
        foreach (GameObject warning in Warnings)
        {
            warning.SetActive(false);
        }
    }
}
