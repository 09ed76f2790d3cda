using UnityEngine;

/// <summary>
/// Keeps the asset bundle of the level being played across the scene load, so the level can
/// unload it when it closes (UnloadAsset). On the local path there is no bundle and AssetScene
/// stays null.
/// </summary>
public class BundleContainer : MonoBehaviour
{
    public static BundleContainer Instance;
    public AssetBundle AssetScene;

    void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }
}
