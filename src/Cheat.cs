/*
 * Gives debug controls for the player's train. Start adds a fixed experience bonus when the build
 * config sets unlock, and shows the cheat buttons only for the "screenshot" build type. In the
 * editor, Update maps keys to autobot mode, experience and speed, and the public Down/Up handlers
 * give UI buttons the same speed holds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cheat : MonoBehaviour
{
  public GameObject[] CheatsBtn;
  void Start()
    {
    if(AMConfigsParser.AMBuildParamsInside.unlock)
        {
		Stats.Exp+=123499999;
		}	  
    if(AMConfigsParser.AMBuildParamsInside.build_type=="screenshot")
    {
    foreach (GameObject btn in CheatsBtn)
        {btn.SetActive(true);}
    }
    else
    {
    foreach (GameObject btn in CheatsBtn)
        {btn.SetActive(false);}
    }
	}
 void Update()
	 {
         if (Application.isEditor)
         {
             // S toggles autobotMode once on press, and the GetKey branch below also holds speed
             // and tickets at 0 while the key is down.
             if (Input.GetKeyDown(KeyCode.S))
             {
                 UISpeedLeveler.autobotMode = !UISpeedLeveler.autobotMode;
             }
             if (Input.GetKeyDown(KeyCode.R))
             {
                 
                 Stats.Exp+=99999;
             }
             
              if (Input.GetKey(KeyCode.W))
                 {
                 Train.player.trainController.speed = 110;
                 }
                 if(Input.GetKeyUp(KeyCode.W))
                 {
                 Train.player.trainController.speed = 30;
                 }     

              if (Input.GetKey(KeyCode.S))
                 {
                 Train.player.trainController.speed = 0;
                 // The tickets setter in GameController adds only increases to Stats.Tickets, so
                 // zeroing here leaves the lifetime ticket stats unchanged.
                 GameController.Instance.tickets=0;
                 }
                 if(Input.GetKeyUp(KeyCode.S))
                 {
                 Train.player.trainController.speed = 0;
                 }  
         
         }
     } 
     
     public void NitroDown(){
         Train.player.trainController.speed = 110;
         GameController.Instance.tickets=0;
    } 
    public void NitroUp(){
         Train.player.trainController.speed = 30;
     }
     
     public void StopDown(){
         Train.player.trainController.speed = 0;
         GameController.Instance.tickets=0;
         CDebug.Log("Stop");
    } 
    public void StopUp(){
         Train.player.trainController.speed = 0;
     }

    }
