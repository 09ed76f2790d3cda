/*
 * On Awake, loads the announcer prefab for the current level and the stored voice from Resources,
 * at Autoinformator/<level>/FemaleInformator or MaleInformator. It then creates the prefab under
 * this object and gives its AutoInformator, with this AutoPlay setting, to trainThis.
 */
using UnityEngine;

public class ManagerInformator : MonoBehaviour
{
    private GameObject ItemInformator;
    public MainTrain trainThis;
    public bool AutoPlay;
    public bool test;
    public string TestScene;
    private string curScene;
    private GameObject informator;
    void Awake()
    {
		curScene = Stats.LevelAsset;

		string findFolder;

		if (Stats.GetInformatorVoice () == "female") {
			findFolder = "Autoinformator/" + curScene + "/FemaleInformator";
			ItemInformator = Resources.Load<GameObject> (findFolder);
		} else {
			findFolder = "Autoinformator/" + curScene + "/MaleInformator";
		}

		ItemInformator = Resources.Load<GameObject>(findFolder);

		informator = Instantiate(ItemInformator);
		informator.transform.SetParent(gameObject.transform);
		trainThis.InformatorTrain = informator.GetComponent<AutoInformator>();
		trainThis.InformatorTrain.AutoPlay = AutoPlay;
		// если это 3д мод, то подкорректировать положение информатора, чтобы не маячил перед лицом
		if (Stats.CharacterMode == 1)
		{
			// In this mode the announcer is also given its train and placed at local z -30.
			trainThis.InformatorTrain.train = trainThis;
			trainThis.InformatorTrain.transform.localPosition = new Vector3(0, 0, -30);
		}
    }
}
