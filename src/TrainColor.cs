/*
 * Holds a train's color data, made up of mask and texture pairs, a default material and saved
 * slots. ChangeColor writes a chosen TrainMaterial into the exterior material's shader properties.
 * OnValidate reapplies the default whenever the inspector changes outside play mode, so edits show
 * at once in the editor.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrainColor : MonoBehaviour
{
    [SerializeField]
    Material ExteriorMaterial;
    /// <summary>
    /// One color setting; maskNum indexes masks and picks both the texture and its mask.
    /// </summary>
    [System.Serializable]
    public class TrainMaterial
    {
        public int maskNum;
        public Color baseColor;
        public Color lineColor;
    }
    [System.Serializable]
    public class MaskLine
    {
        public Texture texture;
        public Texture mask;
        
    }

    public MaskLine[] masks;
    public TrainMaterial defaultMaterial;
    

    //для сохранение в сриализованный словарь порезде.
    public List<TrainMaterial> savedSlots = new List<TrainMaterial>();

    //имя поезда
    public string trainName = "test";

    
	void OnEnable () {
	}

    void OnValidate()
    {
        // Skipped in play mode so that the inspector does not overwrite colors chosen at runtime.
        if (!Application.isPlaying)
        {
            ChangeColor(defaultMaterial);
        }
    }

    //метод, который задает новые цвета объекту.
   public  void ChangeColor(TrainMaterial material)
    {
        ExteriorMaterial.SetColor("_C1", material.baseColor);
        ExteriorMaterial.SetColor("_C2", material.lineColor);
        // maskNum must lie within masks, or this throws before the textures are set.
        ExteriorMaterial.SetTexture("_MainTex", masks[material.maskNum].texture);
        ExteriorMaterial.SetTexture("_Mask", masks[material.maskNum].mask);
    }
}
