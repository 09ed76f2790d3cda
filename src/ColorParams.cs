/*
 * Applies and saves a paintable train's colour choice. On enable it subscribes to
 * ColorManager.EventColor and runs OnClickResult. That call either shows the picker with this
 * train's palette and reapplies the saved texture, or hides the picker for trains that are not
 * ColoredTrain. Picking a colour plays the effect, stores the index in Stats under NameTrain and
 * swaps the texture; Special trains use material slot 1 instead of NumSlot.
 */
using UnityEngine;

public class ColorParams : MonoBehaviour
{
    public bool ColoredTrain;
    public Color32[] ColorsInterface;
    public Renderer MeshTrain;
    [Header("Textures for Trains")]
    public Texture[] TrainTextures;
    public string NameTrain;
    public int NumSlot;
    public bool Special;

    void OnEnable()
    {
        ColorManager.Instance.EventColor.AddListener(SelectColor);
        // The argument is not read; the saved colour index from Stats is used instead.
        OnClickResult(0);
    }

    void OnDisable()
    {
        ColorManager.Instance.EventColor.RemoveListener(SelectColor);
    }

    public void OnClickResult(int i)
    {
        if (ColoredTrain)
        {
            EventAgregator.Invoke("ColoredActive");
            if (ColorManager.Instance != null)
            {
                ColorManager.Instance.SetColorsInterface(ColorsInterface, Stats.GetColorTrain(NameTrain));
                if (Special)
                {
                    LoadSpecial();
                }
                else
                {
                    LoadColor();
                }
            }
        }
        else
        {
            EventAgregator.Invoke("NoneColored");
        }
    }

    public void SelectColor(int numColor)
    {
        ColorManager.Instance.SetEffect(ColorsInterface[numColor]);

        Stats.SetColorTrain(NameTrain, numColor);
        if (!Special)
        {
            // Changing a shared material affects every renderer that uses it, not only this one.
            MeshTrain.sharedMaterials[NumSlot].SetTexture("_MainTex", TrainTextures[numColor]);
            SkinSave.SetSkin(MeshTrain.sharedMaterials[NumSlot].GetTexture("_MainTex"));
        }
        else
        {
            MeshTrain.sharedMaterials[1].SetTexture("_MainTex", TrainTextures[numColor]);
            SkinSave.SetSkin(MeshTrain.sharedMaterials[1].GetTexture("_MainTex"));
        }
    }

    public void LoadColor()
    {
        MeshTrain.sharedMaterials[NumSlot].SetTexture("_MainTex", TrainTextures[Stats.GetColorTrain(NameTrain)]);
        SkinSave.SetSkin(MeshTrain.sharedMaterials[NumSlot].GetTexture("_MainTex"));
    }
    void LoadSpecial()
    {
        MeshTrain.sharedMaterials[1].SetTexture("_MainTex", TrainTextures[Stats.GetColorTrain(NameTrain)]);
        SkinSave.SetSkin(MeshTrain.sharedMaterials[1].GetTexture("_MainTex"));
    }
}
