/*
 * Drives one platform rider through a small state machine on a NavMeshAgent. While outside it
 * wanders the station's spawn area; GoInside sends it to a random spot in the nearest car (goSit),
 * other code marks it inside once aboard, and GoAway sends it to an exit (goExit). EventAgregator
 * events turn riders back when doors close, stop boarding when the train heads to the depot, and
 * start panic. Speed runs in a loop: ChangeSpeed sets the Animator's Forward value, and
 * OnAnimatorMove turns the resulting root motion back into the agent's speed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class PassangerController : MonoBehaviour
{
    private Animator animControl;
    private NavMeshAgent worker;
    private Transform transform_this;

    public GameObject mesh;

    public Transform[] walkPoints;
	public Transform[] targetPoints;
    /// <summary>
    /// Only outside lets GoInside start boarding, and FixedUpdate picks new wander targets only in
    /// outside and dontGoingTrain.
    /// </summary>
    public enum PState
    {
        outside,
        goExit,
        goSit,
        inside,
        dontGoingTrain
    }

    public PState state = PState.outside;

    public GameObject checkTicketIcon;

    public Transform destination;
    public bool taken = false;

    public Station station;

    public Collider col;
    public bool pathPending;
    public bool canSit;

    public float minSpeed = 0.3f;

	public float maxSpeed = 5f;

    public bool canGoToTrain = true;

    /// <summary>
    /// Animation speed ceiling used by ChangeSpeed; reset to minSpeed on enable, raised by GoInside
    /// and set to maxSpeed by panic.
    /// </summary>
    float speed = 0.3f;

    private void OnEnable()
    {
        worker = GetComponent<NavMeshAgent>();
        animControl = GetComponent<Animator>();
        transform_this = transform;
        if (checkTicketIcon)
        {
            checkTicketIcon.SetActive(false);
        }

        // Int Range excludes the max, so priorities are 1 to 99, which spreads avoidance between
        // crowded riders; GoAway later sets 1.
        worker.avoidancePriority = UnityEngine.Random.Range(1, 100);
        speed = minSpeed;
        EventAgregator.AddListener("CloseDoors", IsDoorsClosed);

        InvokeRepeating("ChangeSpeed", 0f, 0.3f);
        EventAgregator.AddListener("PassangersPanic", CrashPanic);

        EventAgregator.AddListener("TrainGoDepo", DontGoingTrain);
        // A rider enabled while the crash mini game is already running panics at once, since it
        // missed the event.
        if (MiniGameCrashController.isPlaing)
        {
            CrashPanic();
        }
    }

    private void OnDisable()
    {
        // Resetting to outside lets a re-enabled rider wander and board again.
        this.state = PState.outside;
        CancelInvoke("ChangeSpeed");
        EventAgregator.RemoveListener("CloseDoors", IsDoorsClosed);
        EventAgregator.RemoveListener("PassangersPanic", CrashPanic);
        EventAgregator.RemoveListener("TrainGoDepo", DontGoingTrain);
    }

    void DontGoingTrain()
    {
        // Every state but inside, including goSit and goExit, becomes dontGoingTrain, which
        // wanders like outside but is never accepted by GoInside.
        if (this.state != PState.inside)
        {
            state = PState.dontGoingTrain;
        }
    }
    private void IsDoorsClosed()
    {
        // A rider still walking to a car when doors close has not been marked inside by the car
        // trigger, so it turns back to a random platform point.
        if (state == PState.goSit && worker.isActiveAndEnabled)
        {
            worker.SetDestination(GetTargetPosition());
            state = PState.outside;
        }
    }

    public void Disable()
    {
        worker.enabled = false;
    }

    public void Sit(Transform sitPoint)
    {
        worker.enabled = false;
        transform_this.position = sitPoint.position;
        transform_this.rotation = sitPoint.rotation;
        animControl.SetBool("sit", true);
    }

    private void FixedUpdate()
    {
        if (state == PState.outside || state == PState.dontGoingTrain)
        {
            // Coming within 0.5 of the destination picks the next random wander point; goSit and
            // goExit riders keep their targets.
            float distanceToTarget = Vector3.Distance(transform_this.position, worker.destination);
            if (distanceToTarget < 0.5f)
            {
                worker.SetDestination(GetTargetPosition());
            }
        }
    }

    public void GoInside(List<Train> trains)
    {
        if (state == PState.outside)
        {
            // Sorts the caller's list in place by distance to each car's stay collider, so
            // trains[0] is the nearest car.
            trains.Sort((t1, t2) => { return Vector3.Distance(t1.stayCollider.transform.position, transform_this.position).CompareTo(Vector3.Distance(t2.stayCollider.transform.position, transform_this.position)); });
            Vector3 rndPosition = Utils.GetRandomPositionInsideCollider(trains[0].stayCollider);

            float maxDistance = 50;
            // Example: a point 25 away gives 0.5, so with the defaults speed = 0.3 + 0.5 * 4.7 =
            // 2.65; a point 50 or more away gets maxSpeed.
            float currentDistance = Mathf.InverseLerp(0, maxDistance, Vector3.Distance(transform.position, rndPosition));
            speed = Mathf.Lerp(minSpeed, maxSpeed, currentDistance);
            // Turning the agent off and on resets it before the new destination is set.
            worker.enabled = false;
            worker.enabled = true;

            worker.SetDestination(rndPosition);

            state = PState.goSit;
            taken = true;
        }
    }
    void ChangeSpeed()
    {
        // Forward is speed scaled by the agent's velocity as a share of its speed: velocity 1 with
        // agent speed 2 and speed 2.65 gives 1.325.
        animControl.SetFloat("Forward", Mathf.Lerp(0, speed, Mathf.InverseLerp(0, worker.speed, worker.velocity.magnitude)));
    }

    void CrashPanic()
    {
        StartCoroutine(CrashRoutine(3));
    }
    IEnumerator CrashRoutine(float time)
    {
        yield return new WaitForSeconds(time);
        // Panic runs after a 3 second delay; riders already inside stay where they are but still
        // start the sound loop.
        canSit = false;
        speed = maxSpeed;
        if (state != PState.inside)
        {
            GoAway(station);
        }
        StartCoroutine(PanikaSound());
    }

    IEnumerator PanikaSound()
    {
        // Loops until the rider is disabled or destroyed, restarting the shared panic sound once a
        // second if it has stopped.
        while (true)
        {
            if (!PassangersManager.Instance.panikaSound.isPlaying)
            {
                PassangersManager.Instance.panikaSound.Play();
            }
            yield return new WaitForSeconds(1);
        }
    }

    public void GoAway(Station _station)
    {
        state = PState.goExit;
        // Priority 1 ranks the leaving rider above the others' 1 to 99 in avoidance.
        worker.avoidancePriority = 1;
        station = _station;
        transform.SetParent(station.transform);
        station.passangers.Add(this);
        worker.enabled = true;
        animControl.SetBool("sit", false);
        // Sorting the station's shared exit list puts the nearest exit first; with no exits, the
        // rider heads to a random platform point.
        if (station.exitPoint.Count > 0 )
        {
            station.exitPoint.Sort((p1, p2) => { return Vector3.Distance(p1.position, transform_this.position).CompareTo(Vector3.Distance(p2.position, transform_this.position)); });
            worker.SetDestination(station.exitPoint[0].position);
        }
        else
        {
            Vector3 rndPosition = Utils.GetRandomPositionInsideCollider(station.passangerSpawnCollder);
            worker.SetDestination(rndPosition);
        }
        // Keeps the rider from boarding again at the stop where it got off.
        canGoToTrain = false;
    }

    Vector3 GetTargetPosition()
    {
        Vector3 rndPosition = new Vector3();

		rndPosition = Utils.GetRandomPositionInsideCollider(station.passangerSpawnCollder);
		// The random point's height is replaced with the rider's own.
		rndPosition.y = transform.position.y;

		return rndPosition;
    }

    void OnAnimatorMove()
    {
        // The agent's speed follows the animation's root motion per second, and the extra 0.01
        // keeps it above zero so ChangeSpeed always has a range to scale against.
        worker.speed = (animControl.deltaPosition / Time.deltaTime).magnitude + 0.01f;
    }
}
