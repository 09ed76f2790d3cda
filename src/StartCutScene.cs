using System.Collections;
using UnityEngine;

/// <summary>
/// The cutscene that opens the game scene. It ends after its duration, or earlier through EndCut
/// (a skip button); then end1stCut is set and "EndCutScene" is raised, and the controls take over.
/// </summary>
public class StartCutScene : MonoBehaviour
{
    public static StartCutScene Instance;

    [Header("Длительность первой катсцены (сек):")]
    public float Duration = 5f;

    public bool end1stCut { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    IEnumerator Start()
    {
        yield return new WaitForSeconds(Duration);
        EndCut();
    }

    public void EndCut()
    {
        if (end1stCut)
            return;
        end1stCut = true;
        EventAgregator.Invoke("EndCutScene");
    }
}
