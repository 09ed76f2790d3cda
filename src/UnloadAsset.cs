/*
 * When this object is destroyed, unloads the scene asset bundle held by BundleContainer, including
 * objects loaded from it, then frees unused assets. RestartAsset loads the loadingAsset level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UnloadAsset : MonoBehaviour
{
    private void OnDestroy()
	{
        if (BundleContainer.Instance != null) 
		{
			if(BundleContainer.Instance.AssetScene != null)
			{
				BundleContainer.Instance.AssetScene.Unload(true);
			}
		}
		
		Resources.UnloadUnusedAssets();

        Debug.Log("Сносим ассет сцены");       
    }

    public void RestartAsset()
    {        
        CustomLevelLoader.LoadLevel("loadingAsset");       
    }

}
