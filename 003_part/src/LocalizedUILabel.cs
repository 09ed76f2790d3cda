/// <summary>
/// An NGUI label whose text is the Localizator's text for Key, set each time it is shown. A key
/// without a text leaves the label as it is.
/// </summary>
public class LocalizedUILabel : UILabel
{
    public string Key;

    void OnEnable()
    {
        string localized = Localizator.GetString(Key);
        if (localized != null)
            text = localized;
    }
}
