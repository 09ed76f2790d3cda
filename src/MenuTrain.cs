/*
 * Keeps Lenses active exactly while this menu train is enabled.
 */
using UnityEngine;

public class MenuTrain : MonoBehaviour
{
    public int Index;
    public GameObject Lenses;

    void OnEnable()
    {
        Lenses.SetActive(true);
    }

    void OnDisable()
    {
        Lenses.SetActive(false);
    }
}
