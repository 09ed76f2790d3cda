/*
 * Passes the name field and 1 to SoundPlayer.Instance.Play when Play is called.
 */
using UnityEngine;

public class PlayItem : MonoBehaviour
{
    public string name;

    public void Play()
    {
        SoundPlayer.Instance.Play(name, 1f);
    }
}
