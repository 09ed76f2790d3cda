/*
 * Shows the stored player name in the field and placeholder, or else a localized prompt. SetInfo
 * saves the typed text to Stats.NamePlayer, and both paths report the name to analytics.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputName : MonoBehaviour
{
	public Text inputName, placeHolder;
	public InputField inputParam;

	void Start()
	{
		if(PlayerPrefsHelper.HasKey("namePlayer")) {
			placeHolder.text = string.Empty + Stats.NamePlayer;
			inputName.text = string.Empty + Stats.NamePlayer;

		} else {
			placeHolder.text = string.Empty + Localizator.GetString("EnterName") + "...";

		}

		AnalyticsGame.ProfileNameSet();

	}

	public void SetInfo()
	{
		Stats.NamePlayer = inputName.text;
		AnalyticsGame.ProfileNameSet();
	}
}
