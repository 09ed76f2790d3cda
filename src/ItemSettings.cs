/*
 * Handles a persistent on/off switch keyed by Key. Start stores DefaultValue when the key is
 * missing. LoadData plays the handle tweens in reverse for on and forward for off. SaveData flips
 * On, saves it and reloads.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemSettings : MonoBehaviour
{
    [HeaderAttribute("Ключ по которому загружается и сохраняется настройка:")]
    public string Key;
    [HeaderAttribute("Анимации Handle:")]
    public TweenAlphaCanvas HandleAlpha;
    public TweenTransform HandlePos;
    public bool On;
    public bool DefaultValue;

    void Start()
    {
        if(!PlayerPrefsHelper.HasKey(Key)) {PlayerPrefsHelper.SetBool(Key, DefaultValue);}
        LoadData();
    }

    void LoadData()
    {
        if(PlayerPrefsHelper.GetBool(Key))
        {
            HandlePos.PlayReverse();
            HandleAlpha.PlayReverse();
            On = true;
        }
        else
        {
            HandlePos.PlayForward();
            HandleAlpha.PlayForward();
            On = false;
        }
    }

    public void SaveData()
    {
        // The flag is flipped before saving, so LoadData then shows the new state.
        if(On) {On = false;} else {On = true;}
        PlayerPrefsHelper.SetBool(Key, On);
        LoadData();
        SoundPlayer.Instance.PlayClick();
    }
}
