/*
 * Moves a car by copying the lead engine's speed and turn rate each physics step and steering
 * toward target through the Rigidbody. It does nothing until its VagonTrain has a trainController,
 * and runs only while the game menu is in the Play state.
 */
using UnityEngine;
using UnityEngine.UI;

public class VagonEngine : MonoBehaviour
{
    public float speed;
    public float angularSpeed;
    public float acceleration;
    public Transform target;
    public bool LerpTrain;

    private float fixedY;
    private VagonTrain train;
    Rigidbody rbTrain;
    Vector3 toTarget;
    Vector3 pos;
    Quaternion toRot;
    Quaternion rot;
    float lastSpeed;

    private bool canRotation = true;

    void Awake()
    {
        rbTrain = GetComponent<Rigidbody>();
        LerpTrain = false;
        train = GetComponent<VagonTrain>();
    }

    public void FixedUpdate()
    {
        if (!train.trainController)
        {
            return;
        }

        if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Play) {
            speed = train.trainController.speed;
            angularSpeed = train.trainController.angularSpeed;

            toTarget = target.position - transform.position;


            if (canRotation)
            {
                toRot = Quaternion.LookRotation(toTarget);
                // With LerpTrain, which Awake sets to false, the car eases toward the target
                // direction; otherwise it faces that direction at once.
                if (LerpTrain)
                    rot = Quaternion.Lerp(transform.rotation, toRot, Time.deltaTime * angularSpeed);
                else
                    rot = toRot;
            }

            
            pos = transform.position + transform.forward * speed * Time.deltaTime;

            rbTrain.MoveRotation(rot);
            rbTrain.MovePosition(pos);
        }
    }
}
