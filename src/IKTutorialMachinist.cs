using UnityEngine;

/// <summary>
/// The driver figure of the tutorial cab. While isIKActive is set, its hand is placed on Target
/// (the control the tutorial points at) after the animation has posed it each frame.
/// </summary>
public class IKTutorialMachinist : MonoBehaviour
{
    public Transform Hand;
    public Transform Target;
    public bool isIKActive;

    void LateUpdate()
    {
        if (isIKActive)
        {
            Hand.position = Target.position;
            Hand.rotation = Target.rotation;
        }
    }
}
