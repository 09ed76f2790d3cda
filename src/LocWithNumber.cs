/*
 * On Start, sets the Text to the localized KeyLocalize string with Number formatted into its {0}
 * slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocWithNumber : MonoBehaviour {

    public string KeyLocalize;

    public string Number;

    void Start () {
        Text text;
        text = GetComponent<Text>();
        text.text = string.Format(Localizator.GetString(KeyLocalize), Number);
	}
	
}
