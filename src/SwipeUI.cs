using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Detects swipes by recording the pointer position on down and up. When the movement along an axis
/// exceeds LenghtSwipe, it runs that direction's EventDelegate lists.
/// </summary>
public class SwipeUI : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public bool horizontal;
	public bool vertical;
	public float LenghtSwipe;
	Vector2 Start, End;
	public List<EventDelegate> onFinishedRight = new List<EventDelegate>();
	public List<EventDelegate> onFinishedLeft = new List<EventDelegate>();
	public List<EventDelegate> onFinishedUp = new List<EventDelegate>();
	public List<EventDelegate> onFinishedDown = new List<EventDelegate>();

	public void OnPointerDown(PointerEventData eventData)
	{
		Start = eventData.position;
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		End = eventData.position;
		CheckSwipe(Start, End);
	}

	private void CheckSwipe(Vector2 aPoint, Vector2 bPoint)
	{
		// The offset is start minus end; for example, down at x=500 and up at x=300 with
		// LenghtSwipe 100 gives 200 and fires onFinishedRight. A diagonal swipe can fire one x
		// list and one y list.
		Vector2 offset = aPoint - bPoint;

		if (offset.x > LenghtSwipe)
		{
			if (onFinishedRight != null)
				EventDelegate.Execute(this.onFinishedRight);
		}

		if (offset.x < -LenghtSwipe)
		{
			if (onFinishedLeft != null)
				EventDelegate.Execute(this.onFinishedLeft);
		}

		if (offset.y > LenghtSwipe)
		{
			if (onFinishedUp != null)
				EventDelegate.Execute(this.onFinishedUp);
		}

		if (offset.y < -LenghtSwipe)
		{
			if (onFinishedDown != null)
				EventDelegate.Execute(this.onFinishedDown);
		}
	}
}
