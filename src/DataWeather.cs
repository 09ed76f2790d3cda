/*
 * Loads the ItemWeather asset for the current level from Resources. The asset comes either from
 * the level and weather type held in Stats or, in the Unity editor with editorWeather set, from a
 * weather picked in the inspector. OnEnable loads it, and Data loads again whenever nothing has
 * been loaded yet, so subclasses can read Data at any point.
 */
using UnityEngine;

public class DataWeather : MonoBehaviour
{
	public enum WeatherCustom
	{
		Sun,
		Cloud,
		Rain,
		Night,
		Snow
	}

	[SerializeField] private WeatherCustom CustomSettings = WeatherCustom.Cloud;
	[SerializeField] public bool editorWeather = false;

	private ItemWeather				dataField = null;
	public ItemWeather 				Data { 
		get { 
			if(dataField==null)
				LoadData();
			return dataField; 
		} 
	}
	private const string address = "ScriptableObjects/Weather/";

	private void OnEnable() 
	{
		LoadData();
	}

	public void LoadData()
	{
		// Application.isEditor is false in player builds, so the inspector choice never reaches a
		// built game.
		if(Application.isEditor && editorWeather)
		{
			EditorSelect();
			return;
		}
		
		dataField = Resources.Load<ItemWeather>(address + Stats.LevelAsset+ "/" + Stats.WeatherType);
		
		if(dataField == null)
			Debug.LogError("Error load file - "+ address + Stats.LevelAsset+ "/" + Stats.WeatherType);
	}

	private void EditorSelect()
	{
		// The file name is a digit whose order differs from the enum order, so the enum's own
		// numeric value can't be used; for example Rain loads
		// ScriptableObjects/Weather/<LevelAsset>/3.
		string finalWeatherOnLevel = "0";
		switch (CustomSettings)
		{
			case WeatherCustom.Cloud:
				finalWeatherOnLevel = "0";
				break;
			case WeatherCustom.Sun:
				finalWeatherOnLevel = "1";
				break;
			case WeatherCustom.Night:
				finalWeatherOnLevel = "2";
				break;
			case WeatherCustom.Rain:
				finalWeatherOnLevel = "3";
				break;
			case WeatherCustom.Snow:
				finalWeatherOnLevel = "4";
				break;
			default:
				finalWeatherOnLevel = "0";
				break;
		}
		
		dataField = Resources.Load<ItemWeather>(address + Stats.LevelAsset+ "/" + finalWeatherOnLevel);
		
	}
}
