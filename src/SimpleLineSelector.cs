/*
 * Stores the chosen scene name in Stats.LevelAsset, which DataWeather uses in its asset path, and
 * records the current train. When a MapController exists, it also passes the controller the line
 * data and the scene name.
 */
using UnityEngine;

public class SimpleLineSelector : MonoBehaviour 
{
	[SerializeField] private string nameScene;
	[SerializeField] private LineInfoMenu DataLine;
	
	public void SelectGame()
	{
		Stats.LevelAsset = nameScene;
		Stats.SetGameTrain(TrainsManagerInterface.Instance.NameTrain);

		if (MapController.Instance)
		{
			MapController.Instance.CurrentLine = DataLine;
			MapController.Instance.SetInAppLineStations();
			MapController.Instance.nameScene = nameScene;
		}
	}

}
