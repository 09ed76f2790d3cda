/*
 * Writes the six strings it receives into their text fields. StationInfoMenu.SetInfo supplies
 * them, already localized where needed. The PhotosStation images are not touched by SetInfo.
 */
using UnityEngine;
using UnityEngine.UI;

public class StationInterface : MonoBehaviour
{
    public Image[] PhotosStation;
    public Text BioStation;
    public Text NameStation;
    public Text DateOpened;
    public Text DeepBuild;
    public Text Platforms;
    public Text TypeBuild;

    public void SetInfo(string NameInput, string DateInput, string BuildInput, string DeepInput, string PlatformInput, string Bio)
    {
        NameStation.text = NameInput;
        DateOpened.text = DateInput;
        DeepBuild.text = DeepInput;
        TypeBuild.text = BuildInput;
        Platforms.text = PlatformInput;
        BioStation.text = Bio;
    }
}
