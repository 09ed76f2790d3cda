/*
 * Plays the sound named NameSound through the shared SoundPlayer each time PlayClick is called.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour
{
    public string NameSound;
    public void PlayClick()
    {
        SoundPlayer.Instance.Play(NameSound, 1);
    }
}
