/*
 * Shows s only while the game menu is in its Pause state, rechecked every frame.
 */
using UnityEngine;

public class AudioCostyl : MonoBehaviour {
	
	public GameObject s;

	void Update () 
	{
		if(NGameMenu.Instance.State==NGameMenu.NGameMenuState.Pause)
		{
			s.SetActive(true);
		}
        else
        {
            s.SetActive(false);
        }
	}
}
