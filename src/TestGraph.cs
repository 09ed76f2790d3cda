/*
 * Inspector helper for graph data: Reset zeroes all seven days of mood, trips and tickets, and Set
 * writes the three seven-element arrays into the same day slots.
 */
using UnityEngine;

public class TestGraph : MonoBehaviour
{
	public float[] AddTripsDay = new float[7];
	public float[] AddMoodDay = new float[7];
	public float[] AddTicketsDay = new float[7];
	// Use this for initialization
	void Start()
	{

	}

	public void Reset()
	{
		CDebug.Log("Обнуляем все данные всех дней");
		for (int i = 0; i < 7; i++)
		{
			Stats.ResetDayGraph("DayMood", i, 0);
			Stats.ResetDayGraph("DayTrips", i, 0);
			Stats.ResetDayGraph("DayTickets", i, 0);
		}
	}

	public void Set()
	{

		CDebug.Log("Set");
		// The arrays must each hold at least seven values, or Set throws.
		for (int i = 0; i < 7; i++)
		{
			Stats.SetDayGraph("DayMood",  i, AddMoodDay[i]);
			Stats.SetDayGraph("DayTrips", i, AddTripsDay[i]);
			Stats.SetDayGraph("DayTickets", i, AddTicketsDay[i]);
		}
	}
}
