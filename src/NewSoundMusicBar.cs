/*
 * Binds a slider to audio volume: it starts at the saved music volume, and each change sets both
 * music and sound volume.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewSoundMusicBar : MonoBehaviour {

    private Slider bar;
    private float prevValue = 0.5f;

    void Awake()
    {
        bar = GetComponent<Slider>();
    }

	// Use this for initialization
	void Start () {
        bar.value = UserSettings.MusicVolume;
	}

    // Update is called once per frame
    void Update () {
	
	}

    public void OnValueChange()
    {
        Debug.Log(bar.value);
        UserSettings.SetMusicVolume(bar.value);
        UserSettings.SetSoundVolume(bar.value);
    }
}
