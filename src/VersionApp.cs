/*
 * Each time this object is enabled, shows the application's version string in its Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class VersionApp : MonoBehaviour
{
    private Text text;
    void OnEnable()
    {
        text = GetComponent<Text>();
        text.text = Application.version;
    }
}
