/*
 * Describes one goods item as an asset: its id, model, localization key, IdInApp value, icon,
 * placeholder text and a Selected flag. Selected is the only value writable through the
 * properties.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Goods Data", menuName = "ScriptableObject/Goods Data")]
public class GoodsObject : ScriptableObject
{
    [SerializeField] string id;
    public string PlaceHolder => placeHolder;
    [SerializeField] GameObject model;
    [SerializeField] string keyLocalizeName;
    [SerializeField] string idInApp;
    [SerializeField] Sprite interfaceIcon;
    [SerializeField] bool selected;
    [SerializeField] string placeHolder;
    
    public string IdGoods => id;
    public string KeyLocalizeName => keyLocalizeName;
    public string IdInApp => idInApp;
    public Sprite InterfaceIcon => interfaceIcon;
    public bool Selected { get => selected; set => selected = value; }
    public GameObject Model => model;
}
