/*
 * 0.3 s after Start, activates EnableBtn if sound is on and DisableBtn otherwise. Neither button
 * is deactivated here.
 */
using UnityEngine;

public class MenuButtonSounds : MonoBehaviour
{
    public GameObject DisableBtn;
    public GameObject EnableBtn;

    void Start()
    {
        Invoke("On", 0.3f);
    }

    private void On()
    {
        if (UserSettings.SoundEnabled == true)
        {
            EnableBtn.SetActive(true);
        }
        else
        {
            DisableBtn.SetActive(true);
        }
    }
}
