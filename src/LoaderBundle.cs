using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Gets the chosen level ready and tells the loading screen (InterfaceBundle) how it goes. No
/// bundle server exists here, so only the local path is taken: the level scene ships with the
/// build and is loaded by name through SceneManager; nothing is downloaded, so CheckConnection is
/// not sent, and a level that cannot be loaded is reported through ShowError.
/// </summary>
public static class LoaderBundle
{
    public static event Action<float> DownloadProgress = delegate { };
    public static event Action<string> ShowError = delegate { };
    public static event Action CheckConnection = delegate { };

    /// <summary>
    /// Starts loading the level scene, held back until allowSceneActivation; null on error.
    /// </summary>
    public static AsyncOperation LoadScene(string sceneName)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneName);
        if (operation == null)
        {
            ShowError(sceneName);
            return null;
        }
        operation.allowSceneActivation = false;
        DownloadProgress(1f);
        return operation;
    }
}
