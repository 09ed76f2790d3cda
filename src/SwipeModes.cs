/*
 * Turns a horizontal drag on this UI element into a page switch in ParamsGameWindow. The press
 * position is stored on pointer down and compared with the release position on pointer up.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SwipeModes : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public ParamsGameWindow pgs;
    private Vector2 Start;
    private Vector2 End;

    public void OnPointerDown(PointerEventData eventData)
    {
        Start = eventData.position;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        End = eventData.position;
        CheckSwipe(Start,End);
    }

    void CheckSwipe(Vector2 aPoint,Vector2 bPoint)
    {
        // The difference is press minus release. Releasing 120 pixels to the left of the press
        // (for example 500 to 380) gives +120 and opens the pass page. Dragging right by more than
        // 80 pixels opens the single page. Vertical movement is ignored, and the threshold is in
        // raw pixels.
        Vector2 NeedSwipe = aPoint - bPoint;
        float result_x = NeedSwipe.x / Screen.width;
        float result_y = NeedSwipe.y / Screen.height;

        if(NeedSwipe.x >80)
        {
            pgs.OpenPass();
            SoundPlayer.Instance.PlayClick();
        }
        if (NeedSwipe.x < -80)
        {
            pgs.OpenSingle();
            SoundPlayer.Instance.PlayClick();
        }


    }
}
