/*
 * Each frame keeps an AudioSource's volume on the sound setting unless manualVolume is set, and
 * mutes it outside the Play menu state or when sound is off.
 */
using UnityEngine;

public class SoundMute : MonoBehaviour
{
	public bool manualVolume = false;
	AudioSource source;
	// Use this for initialization
	void Start()
	{
		source = GetComponent<AudioSource>();
	}

	// Update is called once per frame
	void Update()
	{
		if(!manualVolume)
			source.volume = UserSettings.SoundVolume;

		// Without an NGameMenu the mute state is left as it is, except for the sound-off check
		// below.
		if (NGameMenu.Instance != null)
		{
            if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Play)
			{
				source.mute = false;
			}
			else
			{
				source.mute = true;
			}
		}

		// Runs last, so sound being off overrides the unmute above.
		if (UserSettings.SoundEnabled == false)
		{
			source.mute = true;
		}
	}
}
