using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads scenes by name. On the loading screen it has LoaderBundle load the level saved in
/// Stats.LevelAsset in the background, held until allowSceneActivation is set; on the first run
/// DelayLoad starts it.
/// </summary>
public class CustomLevelLoader : MonoBehaviour
{
    public static CustomLevelLoader Instance;
    public static bool firstTime = true;

    public AsyncOperation levelAsync;
    private bool loading;

    public static float Progress
    {
        get { return Instance != null && Instance.levelAsync != null ? Instance.levelAsync.progress : 0f; }
    }

    public static void LoadLevel(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        if (!firstTime)
            Do();
    }

    public void Do()
    {
        if (loading)
            return;
        loading = true;
        levelAsync = LoaderBundle.LoadScene(Stats.LevelAsset);
    }
}
