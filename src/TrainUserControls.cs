using System;
using UnityEngine;

/// <summary>
/// The player's hands in the cabin: the throttle, the doors and the inside camera. It sits in the
/// player's train, and the throttle it reads and writes is that train's engine's.
/// </summary>
public class TrainUserControls : MonoBehaviour
{
    public static TrainUserControls Instance;

    /// <summary>
    /// Set when the player's train comes into a station where its route may end.
    /// </summary>
    public static bool tryEndRoute;

    /// <summary>
    /// Raised with false when the player's train comes into a station and with true when it leaves,
    /// for the cameras that change views there.
    /// </summary>
    public static Action<bool> evtCam = delegate { };

    public Camera camInside;

    /// <summary>
    /// Set while the end-of-route choice is open.
    /// </summary>
    [HideInInspector]
    public bool OpenChoose;

    Train train;

    void Awake()
    {
        Instance = this;
        train = GetComponentInParent<Train>();
    }

    public float vertical
    {
        get { return train.trainController.vertical; }
        set { train.trainController.vertical = value; }
    }

    /// <summary>
    /// The notched control drives the same throttle.
    /// </summary>
    public float verticalGrad
    {
        get { return train.trainController.vertical; }
        set { train.trainController.vertical = value; }
    }

    public void OpenDoors()
    {
        train.doorsController.OpenDoors();
    }

    public void SwitchDoors()
    {
        if (train.doorsController.isOpenDoors())
        {
            train.doorsController.CloseDoors();
        }
        else
        {
            train.doorsController.OpenDoors();
        }
    }
}
