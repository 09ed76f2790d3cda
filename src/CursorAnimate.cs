/*
 * Switches the graph screen between three sub-pages: 0 is mood, 1 is trips and 2 is tickets.
 * ClickCursor recolours the labels, slides the cursor tween to that sub-page's anchor and passes
 * the index to GraphsManager.SelectPage. curCursor remembers the selection, so OpenPage can
 * restore it and Next/Prev can cycle through it. Start selects trips.
 */
using UnityEngine;
using UnityEngine.UI;

public class CursorAnimate : MonoBehaviour
{
    /// <summary>
    /// Cursor tween; each switch retargets it from its last target to the new anchor.
    /// </summary>
    public TweenTransform tweenItem;
    public Transform Trips, Mood, Ticket;
    public Color32 Active, NonActive;
    public Text[] Labels;
    /// <summary>
    /// Index of the selected sub-page; Next/Prev keep it in the range 0 to 2.
    /// </summary>
    private int curCursor = 1;
    public Text[] Pages;
    public Color32 TopColor;
	// Use this for initialization
	void Start ()
    {
        ClickCursor(1);
	}

    public void ClickCursor(int input)
    {
        SoundPlayer.Instance.PlayClick();
        AnalyticsGame.OpenShelude();
        // Every label is dimmed first, so only the chosen one stays Active; input must be a valid
        // index into Labels or this throws.
        for (int i = 0; i < Labels.Length; i++)
        {
            Labels[i].color = NonActive;
        }
        Labels[input].color = Active;
        if(input == 0)
        {
            // Starting from the previous 'to' makes the cursor slide from where it last stopped,
            // and ResetToBeginning restarts playback from that point.
            tweenItem.from = tweenItem.to;
            tweenItem.to = Mood;
            tweenItem.enabled = true;
            tweenItem.ResetToBeginning();
            tweenItem.PlayForward();
            curCursor = 0;
            RepostManager.Instance.SetBtn(false);
        }
        if (input == 1)
        {
            tweenItem.from = tweenItem.to;
            tweenItem.to = Trips;
            tweenItem.enabled = true;
            tweenItem.ResetToBeginning();
            tweenItem.PlayForward();
            tweenItem.PlayForward();
            curCursor = 1;
            // Only the trips sub-page calls LateActivate; mood and tickets hide the repost button
            // instead.
            ShareActivator.Instance.LateActivate();
        }
        if (input == 2)
        {
            tweenItem.from = tweenItem.to;
            tweenItem.to = Ticket;
            tweenItem.enabled = true;
            tweenItem.ResetToBeginning();
            tweenItem.PlayForward();
            tweenItem.PlayForward();
            curCursor = 2;
            RepostManager.Instance.SetBtn(false);
        }
        GraphsManager.Instance.SelectPage(input);
    }

    public void OpenPage(int page)
    {
        for (int i = 0; i < Pages.Length; i++)
        {
            Pages[i].color = NonActive;
        }

        Pages[page].color = TopColor;
        // Page 1 re-selects the remembered sub-page so its cursor and graph refresh; any other
        // page only logs the statistic opening.
        if(page == 1)
        {
            ClickCursor(curCursor);
        }
        else { AnalyticsGame.OpenStatistic(); }
    }
    

    public void NextSubPage()
    {
        // Wraps forward, so repeated calls go 1, 2, 0, 1.
        if(curCursor < 2)
        {
            curCursor++;
            ClickCursor(curCursor);
        }
        else
        {
            curCursor = 0;
            ClickCursor(curCursor);
        }
    }

    public void PrevSubPage()
    {
        // Wraps backward, so from 0 the previous sub-page is 2.
        if (curCursor > 0)
        {
            curCursor--;
            ClickCursor(curCursor);
        }
        else
        {
            curCursor = 2;
            ClickCursor(curCursor);
        }
    }
}
