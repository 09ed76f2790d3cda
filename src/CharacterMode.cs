/*
 * Chooses passenger or driver mode from Stats.CharacterMode on Awake. In passenger mode it thins
 * the fog, spawns the passenger controller at a saved station spawn point and hands that
 * controller to the matching station. If the station manager is not there yet, the hand-over is
 * retried after a short delay. Every listed object in either group is then switched on or off to
 * match the mode.
 */
using UnityEngine;

public class CharacterMode : MonoBehaviour
{
    public static CharacterMode Instance;

    public GameObject[] MachinistComponents;

    public GameObject[] PassangerComponents;

    public GameObject PassangerFPS;

    public Transform[] SpawnPoints;

    private bool PassangerMode;

    public bool TestSelectSpawn;

    public int StationSpawnTest;

    private int StationSpawnNum;

    private GameObject FPSInstance;

    void Awake()
    {
        Instance = this; 

        if (Stats.CharacterMode == 1)
        {
            PassangerMode = true;

            RenderSettings.fogDensity = 0.00005f;


            StationSpawnNum = PlayerPrefsHelper.GetInt("SpawnStationPass");
            // A saved index past the last spawn point falls back to 0; for example, 5 with four
            // points becomes 0.
            if (StationSpawnNum > SpawnPoints.Length -1)
            {
                StationSpawnNum = 0;
            }

            if (Application.isEditor && TestSelectSpawn)
            {
                StationSpawnNum = StationSpawnTest;
            }

            FPSInstance = Instantiate(PassangerFPS, SpawnPoints[StationSpawnNum].position, SpawnPoints[StationSpawnNum].rotation);

            if (StationsManager.Instance != null)
            {
                StationsManager.Instance.stations[StationSpawnNum].playerPassanger = FPSInstance.GetComponent<FPSController>();
            }
            else
            {
                // Retried once, 0.35 s later, through DelayActivation.
                Invoke("DelayActivation", 0.35f);
            }

        }
        else
        {
            PassangerMode = false;
        }

        foreach (GameObject item in MachinistComponents)
        {
            if (item != null)
            {
                item.SetActive(!PassangerMode);
            }
        }
        foreach (GameObject item in PassangerComponents)
        {
            if (item != null)
            {
                item.SetActive(PassangerMode);
            }
        }

    }


    void DelayActivation()
    {
        StationsManager.Instance.stations[StationSpawnNum].playerPassanger = FPSInstance.GetComponent<FPSController>();
    }




    /// <summary>
    /// Editor context-menu commands that only change Stats.CharacterMode, which takes effect at the
    /// next Awake.
    /// </summary>
    [ContextMenu("SetPassMode")]
    void SetPassanger()
    {
        Stats.CharacterMode = 1;
        Debug.Log("Режим Пассажира Активирован.");
    }

    [ContextMenu("SetMachinistMode")]
    void SetMachinist()
    {
        Stats.CharacterMode = 0;
        Debug.Log("Режим Машиниста Активирован.");
    }
}
