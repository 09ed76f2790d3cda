using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Refreshes the game timer text once per second while the menu state is Play.
/// </summary>
public class TimerItemText : MonoBehaviour
{
    private Text text;

    void Start()
    {
        // Requires a Text component on this object.
        text = gameObject.GetComponent<Text>();
        InvokeRepeating("checkTime",0f,1f);
    }

    private void checkTime()
    {
        if(NGameMenu.Instance.State == NGameMenu.NGameMenuState.Play)
        {
            text.text = Timer.Instance.ResultTimeGame();
        }
        
    }

}
