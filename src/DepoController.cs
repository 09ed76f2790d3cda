/*
 * Holds the depot's chosen train and level, charges Stats.Exp to unlock them, and shows a preview.
 * The preview is either a texture or a frozen, instantiated train with an optional wagon.
 * ChooseTrain and ChooseLevel always update the index and the preview, but they pass the choice to
 * TrainSpawnManager's static fields only when Stats reports it as available.
 */
using UnityEngine;
using System.Collections.Generic;

public class DepoController : MonoBehaviour {

	public bool textureMode;
	public bool spawnVagons;
	public int currentLevelNum;
	public int currentTrainNum;
	public int currentPassangersCapacity;
	public int[] trainPrices;
	public int[] levelPrices;
	public List<Train> trainPrefabs;
	public List<Train> vagonPrefabs;
	public Texture2D[] levelTextures;
	public UITexture levelImageHolder;
	public Texture2D[] trainTextures;
	public UITexture trainTextureHolder;
	public Train currentTrain;
	public Train currentVagon;
	
	public void ChooseTrain (int i)
	{
		currentTrainNum = i;
		SpawnTrain (i);
		// A locked train can be previewed but is not made the spawn prefab.
		if (Stats.IsTrainAvailable (i))
			TrainSpawnManager.currentPrefab = i;
	}
	public void ChooseLevel (int i)
	{
		currentLevelNum = i;
		ShowLevelImage (i);
		if (Stats.IsLevelAvailable (i))
			TrainSpawnManager.currentSpawner = i;
	}
	
	public void BuyTrain (int i)
	{
		Debug.Log (string.Format ("Buying train: money={0}; price={1}; diff={2}", Stats.Exp, trainPrices [currentTrainNum], Stats.Exp - trainPrices [currentTrainNum]));
		// The purchase goes through only when Exp covers the price, and an exact match leaves 0;
		// Exp 500 with price 300 leaves 200.
		if (Stats.Exp - trainPrices [currentTrainNum] >= 0) {
			Stats.Exp -= trainPrices [currentTrainNum];
			Stats.MakeTrainAvailable (i);
			ChooseTrain (i);
		}
	}
	public void BuyLevel (int i)
	{
		if (Stats.Exp - levelPrices [currentLevelNum] >= 0) {
			Stats.Exp -= levelPrices [currentLevelNum];
			Stats.MakeLevelAvailable (i);
			ChooseLevel (i);
		}
	}

	void SpawnTrain (int i)
	{
		if (textureMode) {
			trainTextureHolder.mainTexture = trainTextures [i];
		} else {
			// The previous preview is removed at once before the new one is built, so two trains
			// never overlap.
			if (currentTrain)
				DestroyImmediate (currentTrain.gameObject);
			if (currentVagon)
				DestroyImmediate (currentVagon.gameObject);
			
			// The train is placed 0.38 units above this object, using its rotation.
			currentTrain = Instantiate (trainPrefabs [i], new Vector3 (transform.position.x, transform.position.y + 0.38f, transform.position.z), transform.rotation);
			// Movement, controls and engine are disabled and the camera and lights are turned off,
			// so the preview stands still and does not take over the view.
			currentTrain.enabled = false;
			currentTrain.GetComponent<RouteFollower> ().enabled = false;
			currentTrain.GetComponentInChildren<TrainUserControls> ().enabled = false;
			currentTrain.GetComponentInChildren<TrainEngine> ().enabled = false;
			currentTrain.GetComponentInChildren<Camera> ().gameObject.SetActive (false);
			currentTrain.GetComponentInChildren<TrainLights> ().gameObject.SetActive (false);
			

			if (spawnVagons) {
				// The wagon uses the same index i and is attached at the new train's vagonLink.
				currentVagon = Instantiate (vagonPrefabs [i], currentTrain.vagonLink.position, currentTrain.vagonLink.rotation);
				currentVagon.enabled = false;
				currentVagon.GetComponent<RouteFollower> ().enabled = false;	
				currentVagon.GetComponentInChildren<TrainEngine> ().enabled = false;
			}
		}
	}

	void ShowLevelImage (int i)
	{
		levelImageHolder.mainTexture = levelTextures [i];
	}
	
}
