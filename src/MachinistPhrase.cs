/*
 * Returns the driver phrase spoken by entry numCharacter of Machinists: its Russian clip when the
 * default language is Russian, and its English clip otherwise.
 */
using UnityEngine;

public class MachinistPhrase : MonoBehaviour
{
    public PhraseSound[] Machinists;
    public bool Working;
    public AudioClip GetPhrase(int numCharacter)
    {
        if (Localizator.defaultLanguage == SystemLanguage.Russian)
        {
            return Machinists[numCharacter].Ru;
        }
        return Machinists[numCharacter].En;
    }
}
