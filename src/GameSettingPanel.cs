/*
 * Drives the settings panel: sound and music switches, throttle type and speed unit. The sound and
 * music click handlers flip the stored flag and set the volume to 1 or 0. They play the tweens in
 * reverse for on and forward for off. Start applies the stored state and refreshes the labels.
 * Speed and unit changes go through TypeSpeed.Instance when it exists, and otherwise through this
 * panel's own ChangeType/ChangeMetric. Both paths publish the new mode as a string event through
 * EventAgregator, and NextSpeed also raises onChangeControlls.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSettingPanel : MonoBehaviour
{
	public TweenAlphaCanvas SoundBgOn, MusicBgOn;
	public TweenTransform SoundTween, MusicTween;
	public Text Metric;
	public Text Speed;

	public GameObject MusicPanel;

	/// <summary>
	/// Raised when the player changes the throttle type: "GradSpeed" is the notched slider.
	/// </summary>
	public static event System.Action<ControlManager.ControlsType> onChangeControlls = delegate { };

	void Start()
	{
		GetSound();
		GetMusic();
		LoadTypeSpeed();
		LoadMetric();
	}

	public void SetSoundVolume()
	{
		// The flag is flipped first and then read back; for example, enabled true becomes false,
		// so the volume is set to 0 and both tweens play forward to the off position.
		UserSettings.SetSoundEnabled(!UserSettings.SoundEnabled);
		if (UserSettings.SoundEnabled == true)
		{
			UserSettings.SetSoundVolume(1f);
			SoundBgOn.PlayReverse();
			SoundTween.PlayReverse();
		}
		else
		{
			UserSettings.SetSoundVolume(0f); SoundBgOn.PlayForward();
			SoundTween.PlayForward();
		}
		SoundPlayer.Instance.PlayClick();
	}

	public void SetMusicVolume()
	{
		UserSettings.SetMusicEnabled(!UserSettings.MusicEnabled);
		if (UserSettings.MusicEnabled == true)
		{
			UserSettings.SetMusicVolume(1f);
			MusicBgOn.PlayReverse();
			MusicTween.PlayReverse();
		}
		else
		{
			UserSettings.SetMusicVolume(0f); MusicBgOn.PlayForward();
			MusicTween.PlayForward();
		}
		
        SoundPlayer.Instance.PlayClick();
	}

	/// <summary>
	/// Unlike the click handlers, these only apply the stored state and play no click sound; an
	/// enabled switch keeps the saved volume that the volume bar set.
	/// </summary>
	public void GetSound()
	{
		if (UserSettings.SoundEnabled == true)
		{
			SoundBgOn.PlayReverse();
			SoundTween.PlayReverse();
		}

		else
		{
			// A disabled switch also forces the volume to 0, so the stored volume agrees with the
			// switch.
			UserSettings.SetSoundVolume(0f);
			SoundBgOn.PlayForward();
			SoundTween.PlayForward();
		}
	}

	public void GetMusic()
	{
		if (UserSettings.MusicEnabled == true)
		{
			MusicBgOn.PlayReverse();
			MusicTween.PlayReverse();
		}

		else
		{
			UserSettings.SetMusicVolume(0f);
			MusicBgOn.PlayForward();
			MusicTween.PlayForward();
		}
        // CheckTrain runs 0.4 s later through Invoke, and only when an NGameMenu instance exists.
        if(NGameMenu.Instance != null)
        {
            Invoke("CheckTrain",0.4f);
        }		
	}

    void CheckTrain()
	{
        // The music panel is shown only when the player's train name is exactly "Santa"; any other
        // name hides it.
        if (Train.player.NameTrain == "Santa")
        {
            MusicPanel.SetActive(true);           
        }
        else
        {
            MusicPanel.SetActive(false);
        }
	}

	public void LoadMetric()
	{
		// The label is chosen by comparing the stored metric with Stats.MphFactor: equal shows
		// MPH, and any other value shows KPH.
		if (Stats.GetMetric() == Stats.MphFactor) { Metric.text = Localizator.GetString("MPHLoc"); }
		else { Metric.text = Localizator.GetString("KPHLoc"); }
	}

	public void NextSpeed()
	{
		// The fade is restarted on every press, so rapid taps replay it from the start.
		Speed.GetComponent<TweenAlphaCanvas>().ResetToBeginning();
		Speed.GetComponent<TweenAlphaCanvas>().PlayForward();
		if (TypeSpeed.Instance != null) { TypeSpeed.Instance.ChangeType(true); }
		else
		{
			ChangeType(true);
		}
		// The stored type is re-read here, so the label matches whichever path performed the
		// change.
		LoadTypeSpeed();
		// A stored "GradSpeed" maps to FixedSlider, and any other value maps to StandartSlider.
		onChangeControlls(Stats.GetTypeSpeed() == "GradSpeed" ? ControlManager.ControlsType.FixedSlider : ControlManager.ControlsType.StandartSlider);
		SoundPlayer.Instance.PlayClick();
	}

	public void NextMetric()
	{
		Metric.GetComponent<TweenAlphaCanvas>().ResetToBeginning();
		Metric.GetComponent<TweenAlphaCanvas>().PlayForward();
		SoundPlayer.Instance.PlayClick();
		if(TypeSpeed.Instance != null) {TypeSpeed.Instance.ChangeMetric(true);}
		else
		{
			ChangeMetric(true);
		}	
		LoadMetric();
	}

	void LoadTypeSpeed()
	{
		// Only "StandartSpeed" shows controls1; any other stored value, including an unknown one,
		// shows controls2.
		if (Stats.GetTypeSpeed() == "StandartSpeed") { Speed.text = Localizator.GetString("ss_controls1"); }
		else { Speed.text = Localizator.GetString("ss_controls2"); }
	}

	/// <summary>
	/// When change is true, this flips the stored type and announces the new one. When change is
	/// false, it leaves storage alone and re-announces the current type with a matching label.
	/// </summary>
	public void ChangeType(bool change)
	{
		if (change == true)
		{
			if (Stats.GetTypeSpeed() == "StandartSpeed")
			{
				Stats.SetTypeSpeed("GradSpeed");
				EventAgregator.Invoke("GradSpeed");
				Speed.text = Localizator.GetString("ss_controls2");
			}
			else
			{
				Stats.SetTypeSpeed("StandartSpeed");
				Speed.text = Localizator.GetString("ss_controls1");
				EventAgregator.Invoke("StandartSpeed");
			}
		}
		else
		{
			if (Stats.GetTypeSpeed() == "StandartSpeed")
			{
				EventAgregator.Invoke("StandartSpeed");
				Speed.text = Localizator.GetString("ss_controls1");
			}
			else
			{
				EventAgregator.Invoke("GradSpeed");
				Speed.text = Localizator.GetString("ss_controls2");
			}
		}
	}

	public void ChangeMetric(bool change)
	{
		if (change == true)
		{
			// When the stored unit is mph, SetMetric(true) switches to km/h; otherwise
			// SetMetric(false) switches back to mph.
			if (Stats.GetMetric() == Stats.MphFactor)
			{
				Stats.SetMetric(true);
				Metric.text = Localizator.GetString("KPHLoc");
				EventAgregator.Invoke("KphActive");
			}
			else
			{
				Stats.SetMetric(false);
				Metric.text = Localizator.GetString("MPHLoc");
				EventAgregator.Invoke("MphActive");
			}
		}
		else
		{
			if (Stats.GetMetric() == Stats.MphFactor)
			{
				Metric.text = Localizator.GetString("MPHLoc");
				EventAgregator.Invoke("MphActive");
			}
				
			else
			{
				Metric.text = Localizator.GetString("KPHLoc");
				EventAgregator.Invoke("KphActive");
			}
		}
	}
}
