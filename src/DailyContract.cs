/*
 * Shows a daily contract panel. OpenMenu hides every object in GuiContainer and the daily button,
 * then replays the contract tween from its start. Agree reveals the agree image and resume button,
 * and Close restores the hidden objects.
 */
using UnityEngine;

public class DailyContract : MonoBehaviour
{
    public GameObject Menu;
    public GameObject DailyButton;
    public GameObject[] GuiContainer;
    public TweenTransform contractMove;
    public GameObject AgreeImage;
    public GameObject ResumeButton;
    
    void Start () {
		 
	}
	
	void Update () {
		
	}

    public void OpenMenu()
    {
        De_Ac();
        DailyButton.SetActive(false);
        Menu.SetActive(true);
        // Resetting before PlayForward makes the slide-in play again on every open.
        contractMove.ResetToBeginning();
        contractMove.PlayForward();
    }

    public void Agree()
    {
        AgreeImage.SetActive(true);
        ResumeButton.SetActive(true);
    }
    public void Close()
    {
        foreach (GameObject GUI in GuiContainer)
        {
            GUI.SetActive(true);
        }
        DailyButton.SetActive(true);
        Menu.SetActive(false);
    }

    void De_Ac()
    {
        foreach (GameObject GUI in GuiContainer)
        {
            GUI.SetActive(false);
        }
    }
}
