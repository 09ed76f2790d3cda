/*
 * Switches between the main camera and a front camera that tweens into place, and registers the
 * component as the static Instance in Start. SetFrontCam turns off the cutscene cameras, tweens to
 * frontCamPos[0], plays a click and sends view 0 to analytics. Reset restores the main camera and
 * sends view 1.
 */
using UnityEngine;

public class FrontCamera : MonoBehaviour {

	public static FrontCamera Instance;
	public GameObject MainCam;
	public GameObject FrontCam;
	public Transform[] frontCamPos;
	TweenPosition FrontCamT;
	void Start()
	{
		Instance = this;

		FrontCamT = FrontCam.GetComponent<TweenPosition>();
	}

	public void ChangePosFront()
	{
		int num = 0;
	}


	public void SetFrontCam()
	{
		CutScenesMenu.Instance.OffCams();
		int numCam = 0;

		// The tween starts from wherever the camera is now, so repeated calls do not jump.
		FrontCamT.from = new Vector3(FrontCam.transform.localPosition.x, FrontCam.transform.localPosition.y, FrontCam.transform.localPosition.z);
		FrontCamT.to = new Vector3(frontCamPos[numCam].localPosition.x, frontCamPos[numCam].localPosition.y, frontCamPos[numCam].localPosition.z);

		// Rewinding before PlayForward restarts the tween at its new start point.
		FrontCamT.ResetToBeginning();
		FrontCamT.PlayForward();

		FrontCam.SetActive(true);
		MainCam.SetActive(false);
		SoundPlayer.Instance.PlayClick();
		AnalyticsGame.SelectViewMenu(0);

	}
	public void Reset()
	{
		AnalyticsGame.SelectViewMenu(1);
		FrontCam.SetActive(false);
		MainCam.SetActive(true);
		CutScenesMenu.Instance.OffCams();

		SoundPlayer.Instance.PlayClick();
	}
}
