/*
 * Toggles the Install and Remove objects by whether this goods item is the one stored in
 * Stats.BaseGoodsCabine. Choices are announced through the "SetGoodsCabine" event, so every
 * enabled InterfaceGoods updates when any of them selects or resets. On enable, the state is read
 * straight from Stats.
 */
using UnityEngine;
using UnityEngine.UI;

public class InterfaceGoods : MonoBehaviour
{
    public GameObject Install;
    public GameObject Remove;
    public GoodsObject DataGoods;

    private void OnEnable()
    {
        EventAgregator.AddListener("SetGoodsCabine", GetInfoCurrent);
        GetPrefsData();
    }
    private void OnDisable()
    {
        EventAgregator.RemoveListener("SetGoodsCabine", GetInfoCurrent);
    }

    public void SetGoods() 
    {
        // Listeners use the event payload rather than Stats, so raising the event before saving
        // the id still updates them correctly.
        EventAgregator.Invoke("SetGoodsCabine", DataGoods.IdGoods);
        Stats.BaseGoodsCabine = DataGoods.IdGoods;
    }
    void GetInfoCurrent(object param) 
    {
        // The payload must be a string id; the "none" sent by Reset puts every item whose id
        // differs into its Remove state.
        var idCurrentGoods = (string)param;
        Install.SetActive(DataGoods.IdGoods == idCurrentGoods);
        Remove.SetActive(DataGoods.IdGoods != idCurrentGoods);
    }
    void GetPrefsData() 
    {
        Install.SetActive(DataGoods.IdGoods == Stats.BaseGoodsCabine);
        Remove.SetActive(DataGoods.IdGoods != Stats.BaseGoodsCabine);
    }
    public void Reset() 
    {
        EventAgregator.Invoke("SetGoodsCabine", "none");
        Stats.BaseGoodsCabine = "none";
    }
}
