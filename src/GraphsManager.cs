/*
 * Shows one of three weekly graphs by toggling the mood, trips and tickets containers. It gives
 * every slider item the week's maximum, a unit and the data key. CursorAnimate calls SelectPage
 * with the sub-page index. On Start, ReadDates compares the stored first graph day with today. Out
 * of range, it resets the graph data through DataGraphManager and writes the date labels from
 * today. Otherwise DataGraphManager fills the labels from the stored date.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GraphsManager : MonoBehaviour
{
	public UnityEngine.UI.Text MaxGraph;
	public UnityEngine.UI.Text[] Dates;
	public GameObject[] MoodContainer, TripsContainer, TicketsContainer;
	public GameObject[] Sliders;
	public int numPage = 1;
	public static GraphsManager Instance;

    const string FirstDayGraph = "FIRSTGRAPHDAY";

	private void OnEnable()
	{
		// Instance is overwritten on every enable, so the most recently enabled manager is the one
		// ItemData and DataGraphManager reach.
		Instance = this;
	}

	DateTime Now ()  
	{
		// The time of day is dropped, so subtracting gives whole calendar days.
		return new DateTime (DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
	}

	// Use this for initialization
	void Start ()
	{
		ReadDates();
	}

	public void SelectPage(int page)
	{		
		numPage = page;
		// Only the trips page (1) leaves the repost button as it is; every other page hides it.
		if(numPage != 1) { RepostManager.Instance.SetBtn(false);}
		if (page == 0)
		{
			foreach (var item in MoodContainer) { item.SetActive(true); }
			foreach (var item in TripsContainer) { item.SetActive(false); }
			foreach (var item in TicketsContainer) {item.SetActive(false);}
			LoadMood();
		}
		if (page == 1)
		{
			foreach (var item in MoodContainer) { item.SetActive(false); }
			foreach (var item in TripsContainer) { item.SetActive(true); }
			foreach (var item in TicketsContainer) { item.SetActive(false); }
			LoadTrips();
		}
		if (page == 2)
		{
			foreach (var item in MoodContainer) { item.SetActive(false); }
			foreach (var item in TripsContainer) { item.SetActive(false); }
			foreach (var item in TicketsContainer) { item.SetActive(true); }
			LoadTickets();
		}
	}


	public void LoadTrips()
	{
		// MaxWeek takes 0 for mood, 1 for trips and 2 for tickets in these loaders; each ItemData
		// then rewrites MaxGraph with the unit appended.
		float max = Stats.MaxWeek(1);
		MaxGraph.text = string.Empty + max;
		foreach (var item in Sliders)
		{
			item.GetComponent<ItemData>().SetData(max, string.Empty, "DayTrips");
		}
	}
	public void LoadMood()
	{
		float max = Stats.MaxWeek(0);
		MaxGraph.text = string.Empty + max;
		foreach (var item in Sliders)
		{
			// Mood values carry a "%" unit on both the bar labels and the max label.
			item.GetComponent<ItemData>().SetData(max, "%", "DayMood");
		}
	}
	public void LoadTickets ()
	{
		float max = Stats.MaxWeek(2);
		MaxGraph.text = string.Empty + max;
		foreach (var item in Sliders)
		{
			item.GetComponent<ItemData>().SetData(max, string.Empty, "DayTickets");
		}
	}

	public void ReadDates()
	{
		DateTime tempDate;
		if (PlayerPrefsHelper.HasKey(FirstDayGraph))
		{
			tempDate = DateTime.Parse(PlayerPrefsHelper.GetString(FirstDayGraph, string.Empty));
			// The difference is truncated to whole days; for example, a first day stored 10 days
			// ago gives 10, which is within range.
			double diff = (int)(Now().Subtract(DateTime.Parse(PlayerPrefsHelper.GetString(FirstDayGraph, string.Empty)))).TotalDays;
			// A first day in the future or more than 12 days back resets all graph data and
			// relabels the dates starting from today.
			if (diff < 0 || diff > 12)
			{
				CDebug.Log("diff = " +diff);
				DataGraphManager.Instance.Reset("Trips", 0);
				tempDate = DateTime.Now;
				foreach (var item in Dates)
				{
					item.text = string.Empty + tempDate.Day.ToString("00") + "." + tempDate.Month.ToString("00");
					tempDate = tempDate.AddDays(1);
				}
			}
			else { DataGraphManager.Instance.SetDates(false); }
		} else
		{
			// On first run, the current date and time are stored as the first graph day, and the
			// graph data is then reset.
			tempDate = DateTime.Now;
			PlayerPrefsHelper.SetString(FirstDayGraph, tempDate.ToString());
			DataGraphManager.Instance.Reset("Trips", 0);
		}
	}

}
