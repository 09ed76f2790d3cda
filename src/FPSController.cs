using UnityEngine;

/// <summary>
/// First-person controller of the walking player in passenger mode: W and S walk, A and D step
/// aside, the left and right arrows turn. While the player rides a train, the player is a child of
/// the car, and stunX, the turn, is kept relative to the car.
/// </summary>
public class FPSController : MonoBehaviour
{
    public float walkSpeed = 2f;
    public float turnSpeed = 90f;

    /// <summary>
    /// The train the player rides; null on foot.
    /// </summary>
    [HideInInspector]
    public Train currentTrain;

    /// <summary>
    /// The turn of the view in degrees around the vertical axis, relative to the parent.
    /// </summary>
    [HideInInspector]
    public float stunX;

    /// <summary>
    /// The body of the car the player rides; null on foot.
    /// </summary>
    [HideInInspector]
    public Rigidbody parentRigidbody;

    void Update()
    {
        if (Input.GetKey(KeyCode.LeftArrow))
            stunX -= turnSpeed * Time.deltaTime;
        if (Input.GetKey(KeyCode.RightArrow))
            stunX += turnSpeed * Time.deltaTime;
        transform.localRotation = Quaternion.Euler(0, stunX, 0);

        Vector3 move = Vector3.zero;
        if (Input.GetKey(KeyCode.W))
            move += transform.forward;
        if (Input.GetKey(KeyCode.S))
            move -= transform.forward;
        if (Input.GetKey(KeyCode.D))
            move += transform.right;
        if (Input.GetKey(KeyCode.A))
            move -= transform.right;
        transform.position += move * walkSpeed * Time.deltaTime;
    }
}
