using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The doors button of the HUD; it cannot be pressed while lockedDoors is set. The arrival at a
/// station unlocks it.
/// </summary>
[RequireComponent(typeof(Button))]
public class UIDoorsButton : MonoBehaviour
{
    public static bool lockedDoors;

    Button button;

    void Awake()
    {
        button = GetComponent<Button>();
    }

    void Update()
    {
        button.interactable = !lockedDoors;
    }
}
