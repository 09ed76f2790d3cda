/*
 * Shows stats for one of four metro lines, filled in Start with localized names and fixed
 * distance, station and traffic values. SetLineData sets the name, restarts its fade-in, and
 * animates the three numbers over two seconds from the last finished line's values to the chosen
 * line's.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LinesData : MonoBehaviour
{
    public static LinesData Instance;
    public Text NameLine;
    public Text NumStations;
	public Text Distance;
	public Text Peoples;

	float lastStations;
	float lastDistance;
	float lastPeoples;

    string pasText;
    string stationsText;

    public struct LineInfo
	{
		public string Name;
		public float Distance;
		public float Stations;
		public float PeopleTraffic;
	}

	/// <summary>
	/// Indexed by the number passed to SetLineData, which must be 0 to 3.
	/// </summary>
	LineInfo[] linesStat = new LineInfo[4];

	float duration = 2f;
	float durationText = 1f;

	void Start () 
	{
        Instance = this;
        linesStat[0].Name = Localizator.GetString("line_green");
		linesStat[0].Distance = 7;
		linesStat[0].Stations = 3;
		linesStat[0].PeopleTraffic = 60;

        linesStat[1].Name = Localizator.GetString("line_blue");
		linesStat[1].Distance = 8;
		linesStat[1].Stations = 3;
		linesStat[1].PeopleTraffic = 70;

        linesStat[2].Name = Localizator.GetString("line_red");
		linesStat[2].Distance = 9;
		linesStat[2].Stations = 3;
		linesStat[2].PeopleTraffic = 90;

        linesStat[3].Name = Localizator.GetString("line_purple");
		linesStat[3].Distance = 14;
		linesStat[3].Stations = 4;
		linesStat[3].PeopleTraffic = 130;

        pasText = Localizator.GetString("ss_pass");
        stationsText = Localizator.GetString("ss_stations");
	}
    public void SetLineData(int i)
    {
        NameLine.text = linesStat[i].Name;
        // Both coroutines are started by name, so stopping them by name cancels a running
        // animation before the new one begins.
        StopCoroutine("LerpText");
        StopCoroutine("Lerp");
        StartCoroutine("LerpText");
        StartCoroutine("Lerp" ,i);
    }

    IEnumerator LerpText()
    {
        float end = Time.time + durationText;
		NameLine.color = Color.clear;
        while (Time.time < end)
        {
            float t = (end - Time.time) / durationText;
            t = 1.0f - t;
            // Lerping from the current color rather than from clear makes the fade approach white
            // faster than a linear fade.
            NameLine.color = Color.Lerp (NameLine.color, Color.white, t);
            yield return null;
        }
    }

	IEnumerator Lerp( int i ) 
	{
	    float end = Time.time + duration;

	    while (Time.time < end)
	    {
		    float t = (end - Time.time) / duration;
		    t = 1.0f - t;
		 
		     // Casting to int truncates: halfway from 7 km to 14 km shows 10.
		     NumStations.text = "" + (int)Mathf.Lerp(lastStations, linesStat[i].Stations, t) + " " + stationsText;
		     Distance.text = "" + (int)Mathf.Lerp(lastDistance, linesStat[i].Distance, t) + " km";
		     Peoples.text = "" + (int)Mathf.Lerp(lastPeoples, linesStat[i].PeopleTraffic, t) + " " + pasText;
		    yield return null;
	    }
		// The last values are saved only when the animation finishes, so an interrupted one leaves
		// them at the line shown before it.
		lastDistance = linesStat[i].Distance;
		Distance.text = "" + lastDistance + " km";

		lastStations = linesStat[i].Stations;
		NumStations.text = "" + lastStations + " " + stationsText; 

		lastPeoples = linesStat[i].PeopleTraffic;
		Peoples.text = "" + lastPeoples + " " + pasText;
   }
}
