/*
 * Holds one station's data. SetInfo localizes the name, build type and bio, passes them to
 * StationInterface.SetInfo along with the raw date, depth and platform strings, and then plays a
 * click.
 */
using UnityEngine;
using UnityEngine.UI;

public class StationInfoMenu : MonoBehaviour
{
    public string NameStation;
    public string DateBirthday;
    public string TypeBuild;
    public string LenghtDeep;
    public string NumPlatforms;
    public string BioStation;
    public StationInterface MainInterface;
    public Sprite[] PhotosStation;

    public void SetInfo()
    {
        string inputStation = Localizator.GetString(NameStation);
        string inputTypeBuild = Localizator.GetString(TypeBuild);
        string inputBio = Localizator.GetString(BioStation);
        // The argument order must match StationInterface.SetInfo: depth comes before platforms
        // there.
        MainInterface.SetInfo(inputStation, DateBirthday, inputTypeBuild, LenghtDeep,NumPlatforms, inputBio);
        SoundPlayer.Instance.PlayClick();
    }
}
