/*
 * Holds one phrase as a Russian and an English clip, and returns the Russian clip only when the
 * default language is Russian.
 */
using UnityEngine;

public class PhraseSound : MonoBehaviour
{
    public AudioClip Ru;
    public AudioClip En;
    public AudioClip GetPhrase()
    {
        if (Localizator.defaultLanguage == SystemLanguage.Russian)
        {
            return Ru;
        }
        return En;
    }
}
