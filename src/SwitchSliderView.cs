/*
 * Shows the lever index, from -2 to 2, as coloured text and moves it one step per button press.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwitchSliderView : MonoBehaviour {

  
	public UITweener tween;
	public Text CurrentSpeed;
	public int currentSwitch = 0;
	public Color32 AngularColor;
	public Color32 BreakingColor;

	public void Activate()
	{
		if (!gameObject.activeSelf)
			gameObject.SetActive(true);
		tween.PlayForward();
	   currentSwitch = 0;
	}

	public void Deactivate()
	{
		tween.PlayReverse();
	}

	public void CheckColor()
	{
		// A positive index shows "X1" or "X2" in AngularColor, zero shows a white "0", and a
		// negative index shows "B1" or "B2" in BreakingColor.
		if (currentSwitch > 0)
		{
			CurrentSpeed.color = AngularColor;
			CurrentSpeed.text = "X" + currentSwitch;
		}
		if (currentSwitch == 0)
		{
			CurrentSpeed.color = Color.white;
			CurrentSpeed.text = "0";
		}
		if (currentSwitch < 0)
		{
			CurrentSpeed.color = BreakingColor;
			CurrentSpeed.text = "B" + Mathf.Abs(currentSwitch);
		}
	}

	public void NextSpeed()
	{
		if (currentSwitch < 2)
		{
			currentSwitch++;
		}
		else { currentSwitch = 2; }

		CheckColor();
		// Raised even when the index is already at its end, so the lever handler and the sound run
		// on every press.
		EventAgregator.Invoke("ChangeSpeedSwitch");
		SoundPlayer.Instance.Play("Handle1");
	}

	public void PrevSpeed()
	{
		if (currentSwitch > -2)
		{
			currentSwitch--;
		}
		else currentSwitch = -2;

		CheckColor();
		EventAgregator.Invoke("ChangeSpeedSwitch");
		SoundPlayer.Instance.Play("Handle1");
	}
}
