/*
 * A ScriptableObject asset, created from the editor's asset menu, that holds what one weather
 * needs: name, icon, skybox, outside and inside ambience clips, two particle prefabs and
 * per-category material sets, all exposed read-only. DataWeather loads these assets from Resources
 * by level and weather number.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(fileName = "New Weather Data", menuName = "ScriptableObject/Weather Data")]
public class ItemWeather : ScriptableObject
{
	[SerializeField] private string nameWeather;
	[SerializeField] private Sprite iconWeather;
	[SerializeField] private Material skyBox;
	[SerializeField] private AudioClip ambienceOutside;
	[SerializeField] private AudioClip ambienceInside;
	[SerializeField] private GameObject frontTrainParticle;
	[SerializeField] private GameObject locationParticle;
	[SerializeField] private List<MaterialsList> materialsWeather = new List<MaterialsList>();

	public List<MaterialsList> 		MaterialsWeather 	{ 	get { return materialsWeather;	} }
	public string 					NameWeather 		{ 	get { return nameWeather;		} }
	public Sprite					IconWeather			{ 	get { return iconWeather;		} }
	public Material 				SkyBox				{ 	get { return skyBox;			} }
	public AudioClip 				AmbienceOutside		{ 	get { return ambienceOutside;	} }
	public AudioClip 				AmbienceInside		{ 	get { return ambienceInside;	} }
	public GameObject 				FrontTrainParticle	{ 	get { return frontTrainParticle;} }
	public GameObject 				LocationParticle	{ 	get { return locationParticle;	} }
}

/// <summary>
/// One entry of the per-weather material list, pairing a category id string with the materials used
/// for that category.
/// </summary>
[System.Serializable]
public class MaterialsList
{
	public string IdCategory;
	public Material[] WeatherMaterials;
}
