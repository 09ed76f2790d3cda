/*
 * Returns the female clip of a phrase when the stored announcer voice is "female", and the male
 * clip for any other value.
 */
using UnityEngine;

public class InformatorPhrase : MonoBehaviour
{
    public PhraseSound Male;
    public PhraseSound Female;
    public AudioClip GetPhrase()
    {
        if (Stats.GetInformatorVoice() == "female")
        {
            return Female.GetPhrase();
        }
        return Male.GetPhrase();
    }
}
