/*
 * Each frame, keeps the win sound object active only in the Win menu state and the loose object
 * active only in the Loss state.
 */
using UnityEngine;

public class WinLooseSounds : MonoBehaviour
{
    public AudioSource win;
    public AudioSource loose;

	void Start ()
    {
		
	}
	
	void Update ()
    {
        win.gameObject.SetActive(NGameMenu.Instance.State == NGameMenu.NGameMenuState.Win);
        loose.gameObject.SetActive(NGameMenu.Instance.State == NGameMenu.NGameMenuState.Loss);
    }
}
