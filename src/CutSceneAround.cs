/*
 * Keeps a cut scene in place until the player train moves or DeleteModule is called, then
 * re-enables the main camera and destroys the cut scene object.
 */
using UnityEngine;

public class CutSceneAround : MonoBehaviour {

    public GameObject MainCam;


    private void Update()
    {
      if(Train.player.trainController.speed > 0)
        {
            MainCam.SetActive(true);
            Destroy(this.gameObject);
        }
    }

    public void DeleteModule()
    {
        MainCam.SetActive(true);
        Destroy(this.gameObject);
    }
}
