/*
 * Uses the inherited weather data to spawn that weather's location particle prefab under
 * spawnPoint at Start, doing nothing when the data or the prefab is missing.
 */
using UnityEngine;

public class ParticleLocation : DataWeather
{
	[SerializeField] private Transform				spawnPoint;
	private GameObject								particleObject;
	private void Start()
	{
		if (Data && Data.LocationParticle)
		{
			GameObject particle = Data.LocationParticle;
			particleObject = Instantiate(particle, spawnPoint);
			particleObject.transform.SetParent(spawnPoint);
		}
	}
}
