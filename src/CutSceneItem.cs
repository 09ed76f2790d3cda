using UnityEngine;

/// <summary>
/// The cameras around one train's cut scene; one of them, picked at random, is on at a time.
/// </summary>
public class CutSceneItem : MonoBehaviour
{
    public GameObject[] Cams;

    public void SelectRandomCam()
    {
        int selected = Random.Range(0, Cams.Length);
        for (int i = 0; i < Cams.Length; i++)
        {
            Cams[i].SetActive(i == selected);
        }
    }
}
