/*
 * Handles one bar of the weekly graph. SetData reads that Day's stored value for a graph type and
 * scales it against the week's maximum. It then restarts the Lerp coroutine, which animates the
 * number, slider fill and handle colour from zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemData : MonoBehaviour
{
	public Text HandleData;
	public Slider SliderData;
	public Image HandleColor;
	public Color32 TicketColor, TripsColor, MoodColor;
	public int Day;
	private float targetData, targetSlider, maxData;
	private Color32 targetColor;

	public float Duration = 1;
	private string koef = "%";
	IEnumerator Lerp()
	{
		float end = Time.unscaledTime + Duration;

		HandleData.enabled = true;
		float targetLerp = targetData;

		while (Time.unscaledTime < end)
		{
			// t rises from 0 to 1 over Duration using unscaled time, so the animation still runs
			// when the time scale is 0.
			float t = (end - Time.unscaledTime) / Duration;
			t = 1f - t;
			HandleData.text = string.Empty + (int)Mathf.Lerp(0, targetLerp, t) + koef;
			SliderData.value = Mathf.Lerp(0, targetSlider, t);
			HandleColor.color = Color.Lerp(HandleColor.color, targetColor, t);
			yield return null;
		}
		HandleData.text = string.Empty + (int)targetLerp + koef;
		SliderData.value = targetSlider;
		// A value below 1 hides the number after the animation and leaves only the empty bar.
		if (targetData < 1) { HandleData.enabled = false; }

        if (gameObject.activeSelf)
        {
            EventAgregator.Invoke("EnableRepost");
        }
	}

	public void SetData(float max, string inputKoef, string type)
	{
		GraphsManager.Instance.MaxGraph.text = string.Empty + max+ string.Empty+ inputKoef;
		targetData = Stats.GetDayGraph(type, Day);
		koef = inputKoef;
		// A maximum of 0 becomes 1 to avoid dividing by zero; for example, a value of 3 with a max
		// of 6 gives a slider value of 0.5.
		if (max == 0) { max = 1; }
		maxData = max;
		targetSlider = ((targetData) / (max));

		switch (type)
		{
			case  "DayMood":targetColor = MoodColor; break;
			case  "DayTrips": targetColor = TripsColor; break;
			case  "DayTickets": targetColor = TicketColor; break;
			default: break;
		}
		// Stopping the coroutine by name first makes a repeated SetData restart the animation
		// instead of running two at once.
		StopCoroutine("Lerp");
		StartCoroutine("Lerp");
	}
}
