/*
 * Plays cut scenes by showing one train's cut-scene object and switching it to a random camera
 * every 5 seconds until turned off. SelectTrainCut starts watching, SelectCam picks the train and
 * OffCams stops. numCut remembers the train so that the repeating SelectNewCam keeps using it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CutScenesMenu : MonoBehaviour
{
    public static CutScenesMenu Instance;
    /// <summary>
    /// TrainsCut and cameraItems are matched by index; numTrain must be valid for both arrays.
    /// </summary>
    public GameObject[] TrainsCut = new GameObject[4];
    public CutSceneItem[] cameraItems = new CutSceneItem[4];
    public GameObject MainCam;
    private int numCut;
    private bool continueTween;
    public bool watchAuto;
    void Start () {
		Instance = this;
	}
    
    public void SelectTrainCut(int numTrain)
    {
        MainCam.SetActive(false);
        watchAuto = true;
        SelectCam(numTrain);
    }

    public void SelectCam(int numTrain)
    {
        numCut = numTrain;
        foreach (GameObject TrainsC in TrainsCut)
        {
            TrainsC.SetActive(false);
        }

        // Without watchAuto, SelectCam only hides all cut-scene objects.
        if (watchAuto)
        {
            // Cancelling first keeps repeated selections from stacking several 5-second timers.
            CancelInvoke("SelectNewCam");
            TrainsCut[numTrain].SetActive(true);
            cameraItems[numTrain].SelectRandomCam();

            InvokeRepeating("SelectNewCam",5,5);
        }
    }

    public void OffCams()
    {
        foreach (GameObject TrainsC in TrainsCut)
        {
            TrainsC.SetActive(false);
        }
        CancelInvoke("SelectNewCam");
        watchAuto = false;
    }

    void SelectNewCam()
    {
        TrainsCut[numCut].SetActive(true);
        cameraItems[numCut].SelectRandomCam();
    }
   
}
