/*
 * Steers this body toward the follower's target. Each fixed step it turns toward the target and
 * moves forward speed × deltaTime through Rigidbody.MovePosition. Speed also sets the follower's
 * arrival radius and this body's turn rate.
 */
using UnityEngine;

public class TestTrain : MonoBehaviour
{
	public static TestTrain Instance;

	public TestRouteFollower follower;
	public Transform target;
	public float acceleration;
	public float angularSpeed;
	public float speed;
	float fixedY;
	Rigidbody rbTrain;
	Vector3 toTarget;
	Vector3 pos;
	Quaternion toRot;
	Quaternion rot;
	float lastSpeed;

	UnityEngine.UI.Slider SpeedSlider;

	void OnEnable()
	{
		EventAgregator.AddListener ("ChangeDirection", OnChangeMovement);
	}

	void Start(){
		Instance = this;

		if(follower){
			// Read in Start, which runs after the follower's Awake has created the target.
			target = follower.target;

		}

		fixedY = transform.position.y;
		rbTrain = GetComponent<Rigidbody>();
	}

	void Awake()
	{
	}

	void OnDisable()
	{
		EventAgregator.RemoveListener ("ChangeDirection", OnChangeMovement);		
	}

	public void FixedUpdate ()
	{
		// Both values scale with speed and floor at 1, so speed 20 gives a damper of 4 and a turn
		// rate of 2.
		follower.damper = speed / 5;

		if(follower.damper < 1){
			follower.damper = 1;
		}

		angularSpeed = speed / 10;

		if (angularSpeed < 1) {
			angularSpeed = 1;	
		}

		toTarget = target.position - transform.position;
		
		toRot = Quaternion.LookRotation(toTarget);
		
		rot = Quaternion.Lerp(transform.rotation, toRot, Time.deltaTime * angularSpeed);
		
		transform.rotation = rot;
		
		pos = transform.position + transform.forward * speed * Time.deltaTime;
		
		rbTrain.MovePosition(pos);
	}

	public void OnChangeMovement(object forward)
	{
	}	
}
