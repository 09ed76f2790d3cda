/*
 * The first instance keeps setting MusicPlayer's AudioSource volume to vol each frame while vol is
 * above 0. Any later copy removes its own component.
 */
using UnityEngine;

public class MusicPlayerFix : MonoBehaviour
{
    public float vol;
    private static MusicPlayerFix fixxer;

    void Start()
    {
        if (fixxer)
            Destroy(this);
        else
            fixxer = this;
    }

    void Update()
    {
        if(vol > 0)
            MusicPlayer.Instance.GetComponent<AudioSource>().volume = vol;
    }
}
