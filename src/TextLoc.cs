/*
 * Fills a UI Text with the localized string for key, 0.2 seconds after Start, through Invoke by
 * name.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextLoc : MonoBehaviour 
{
    public string key;
    Text text;

    void Start()
    {
        text = GetComponent<Text>();
        Invoke("Loc", 0.2f);

    }

    void Loc()
    {
        text.text = string.Empty + Localizator.GetString(key);
    }



}
