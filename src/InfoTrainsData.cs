/*
 * Fills the train info panel. Start registers the instance and, 0.3 s later, asks the first
 * train's ParamsTrain to report index 0. SetInfo writes the name, speed, output, capacity and
 * weight into the text fields.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class InfoTrainsData : MonoBehaviour 
{
    public static InfoTrainsData Instance;
    public GameObject FirstTrain;

	public Text NameUI;
	public Text SpeedUI;
	public Text MaxPutUI;
	public Text PeopleUI;
	public Text WeightUI;

	string powerUnit;
		

	void Start () 
	{
        Instance = this;
        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            powerUnit = "kVt";
        }

        else 
        {
            powerUnit = "kVt";
        }

        Invoke("SetFirst",.3f);
        
			      
	}

    void SetFirst()
    {
        FirstTrain.GetComponent<ParamsTrain>().OnClickResult(0);
    }

	public void SetInfo(
		string NameTrain, 
		float MaxSpeed, 
		float MaxOutPut, 
		float Weight, 
		float PeopleCapacity
		)
	{
		NameUI.text = NameTrain;
        // Output shows the given value times twice the train's stat speed, truncated: 300 with a
        // stat speed of 1.7 gives "300x3" followed by the unit.
        MaxPutUI.text = MaxOutPut + "x" + (int)(Stats.GetSpeedTrain(NameTrain) * 2) + powerUnit;
        SpeedUI.text = (int)(MaxSpeed) + " " + Localizator.GetString("KPHLoc");
        PeopleUI.text = "" + PeopleCapacity;
        WeightUI.text = "" + Weight;
	}
}
