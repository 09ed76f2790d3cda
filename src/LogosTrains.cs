/*
 * Shows the icon of the currently chosen train on one UI image. While the component is enabled, it
 * listens to the "ClickTrainUp" event through EventAgregator, so SetTrainIcn runs each time that
 * event fires. SetTrainIcn reads the train name from TrainsManagerInterface.Instance and picks a
 * sprite from IcnTrains at a fixed index.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogosTrains : MonoBehaviour
{
    public Image MainIcn;
    /// <summary>
    /// Sprites are picked by hard-coded index in SetTrainIcn, so the inspector order must match
    /// those cases. The highest index used is 18, so the array needs at least 19 entries.
    /// </summary>
    public Sprite[] IcnTrains;
    /// <summary>
    /// Holds the name read on the last SetTrainIcn call. The switch below uses this field, not a
    /// fresh read.
    /// </summary>
    public string NameTrain;
    // Use this for initialization
    void Start()
    {
        
    }

    void OnEnable()
    {
        // This subscription is paired with the removal in OnDisable. A disabled icon therefore
        // stops reacting, and re-enabling it does not add a second listener.
        EventAgregator.AddListener("ClickTrainUp", SetTrainIcn);
    }

    void OnDisable()
    {
        EventAgregator.RemoveListener("ClickTrainUp", SetTrainIcn);
    }

    public void SetTrainIcn()
    {
        NameTrain = TrainsManagerInterface.Instance.NameTrain;
        // A name with no matching case leaves MainIcn.sprite as it was, so the icon from the
        // previous train stays on screen.
        switch (NameTrain)
        {
            case "TatraT3":
                MainIcn.sprite = IcnTrains[4];
                break;
            case "81-717.2M":
                MainIcn.sprite = IcnTrains[0];
                break;
            case "81-717.5":
                MainIcn.sprite = IcnTrains[1];
                break;
            case "AYG-27":
                MainIcn.sprite = IcnTrains[2];
                break;
            case "81-540.1":
                MainIcn.sprite = IcnTrains[3];
                break;
            case "81-720":
                MainIcn.sprite = IcnTrains[4];
                break;
            case "DKZ15":
                MainIcn.sprite = IcnTrains[5];
                break;
            case "81-722":
                MainIcn.sprite = IcnTrains[6];
                break;
            case "81-740":
                MainIcn.sprite = IcnTrains[7];
                break;
            case "81-707.E":
                MainIcn.sprite = IcnTrains[8];
                break;
            case "BRC-482":
                MainIcn.sprite = IcnTrains[9];
                break;
            case "R-68":
                MainIcn.sprite = IcnTrains[10];
                break;
            case "MF-01":
                MainIcn.sprite = IcnTrains[11];
                break;
            case "F76":
                MainIcn.sprite = IcnTrains[12];
                break;
            case "R-160":
                MainIcn.sprite = IcnTrains[13];
                break;
            case "Santa":
                MainIcn.sprite = IcnTrains[14];
                break;
            case "81-714.6":
                MainIcn.sprite = IcnTrains[15];
                break;
            case "81-7021":
                MainIcn.sprite = IcnTrains[16];
                break;
            case "M200":
                MainIcn.sprite = IcnTrains[17];
                break;
            case "81-717.5M":
                MainIcn.sprite = IcnTrains[18];
                break;
        }
    }

}
