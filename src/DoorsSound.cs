/*
 * Plays the door-open and door-close AudioSources at the current sound volume through a single
 * static instance. A second copy removes its own component in Awake, and Instance keeps the first.
 */
using UnityEngine;

public class DoorsSound : MonoBehaviour
{
    public static DoorsSound Instance;
    public AudioSource open;
    public AudioSource close;

    void Awake()
    {
        if (Instance)
            Destroy(this);
        else
            Instance = this;
    }

	void Start ()
    {
		
	}
	
	void Update ()
    {
		
	}

    public void PlayOpen()
    {
        open.volume = UserSettings.SoundVolume;
        open.Play();
    }

    public void PlayClose()
    {
        close.volume = UserSettings.SoundVolume;
        close.Play();
    }
	
}
