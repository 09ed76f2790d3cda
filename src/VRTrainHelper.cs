using UnityEngine;

/// <summary>
/// In VR the view stays in the cabin, so this shows stationObjects while the player's train is in
/// a station and hides them in the tunnel.
/// </summary>
public class VRTrainHelper : MonoBehaviour
{
    public static VRTrainHelper Instance;

    public GameObject[] stationObjects;

    void Awake()
    {
        Instance = this;
    }

    public void ComingInStation()
    {
        foreach (GameObject item in stationObjects)
        {
            item.SetActive(true);
        }
    }

    public void OnTunnel()
    {
        foreach (GameObject item in stationObjects)
        {
            item.SetActive(false);
        }
    }
}
