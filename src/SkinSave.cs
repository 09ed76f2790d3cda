using UnityEngine;

/// <summary>
/// The skin texture last chosen for the train.
/// </summary>
public static class SkinSave
{
    public static Texture Skin { get; private set; }

    public static void SetSkin(Texture skin)
    {
        Skin = skin;
    }
}
