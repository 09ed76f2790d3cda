using UnityEngine;

/// <summary>
/// Plays a clip through PropsSoundManager when the player's train passes.
/// </summary>
public class itemAudio : IRouteActivate
{
    public AudioClip item;
    public float pitch = 1f;
    public float volume = 1f;

	/// <summary>
	/// Only the player's train plays the clip; without a train it plays as well.
	/// </summary>
	public override void Activate(MainTrain train=null)
	{

		if(train == null || train.isPlayer)
		{

			// A pitch below 0.2 is treated as unset and replaced with 0.65. A volume of 0 is
			// replaced with 1.
			if (pitch < 0.2f)
			{
				pitch = 0.65f;
			}

			if (volume == 0)
			{
				volume = 1;
			}

			if (item != null && UserSettings.SoundEnabled && PropsSoundManager.Instance != null)
			{
				PropsSoundManager.Instance.PlaySound(item, pitch, volume);
			}
		}
	}
}
