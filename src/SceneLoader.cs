using System.Collections;
using UnityEngine;

/// <summary>
/// Loads the scenes: the main scene once at start, and one stage scene at a time (world, room,
/// wedding, studio...), which replaces the one before. The stage's root carries its CSceneBehaviour.
/// </summary>
public class SceneLoader
{
    private static string MainSceneName { get { return "MainScene"; } }

    private static AssetLoader s_SceneLoader = null;
    private static string s_CurSceneName = string.Empty;
    private static GameObject s_MainScene = null;

    private static AssetLoader Loader
    {
        get
        {
            if (s_SceneLoader == null)
            {
                s_SceneLoader = new AssetLoader();
                s_SceneLoader.InitLoader(GlobalValue.s_StageWWWDir, GlobalValue.s_StageDir, GlobalValue.s_InStageWWWDir, GlobalValue.s_InStageDir, ".unity3d");
            }
            return s_SceneLoader;
        }
    }

    /// <summary>
    /// The scene that stays for the whole run (lights and cameras shared by every stage).
    /// </summary>
    public static IEnumerator LoadMainScene()
    {
        if (s_MainScene != null)
        {
            yield break;
        }

        IEnumerator itor = Loader.LoadAsset(MainSceneName, true);
        while (itor.MoveNext())
        {
            yield return null;
        }
        s_MainScene = CreateSceneRoot(MainSceneName);
        Object.DontDestroyOnLoad(s_MainScene);
    }

    public static IEnumerator LoadStageScene(string sceneName)
    {
        if (CSceneBehaviour.Current != null)
        {
            Object.Destroy(CSceneBehaviour.Current.gameObject);
        }
        if (!string.IsNullOrEmpty(s_CurSceneName) && s_CurSceneName != sceneName)
        {
            Loader.ReleaseAsset(s_CurSceneName);
        }
        s_CurSceneName = sceneName;

        IEnumerator itor = Loader.LoadAsset(sceneName, false);
        while (itor.MoveNext())
        {
            yield return null;
        }

        GameObject sceneRoot = CreateSceneRoot(sceneName);
        switch (sceneName)
        {
            case "xiehou":
                AddSceneBehaviour<EncounterSceneBehaviour>(sceneRoot);
                break;
            case "Stage_wedding_e_inside":
                AddSceneBehaviour<WeddingSceneBehaviour>(sceneRoot);
                break;
            case "Novice_Teaching":
                AddSceneBehaviour<NoviceTeachSceneBehaviour>(sceneRoot);
                break;
            default:
                AddSceneBehaviour<CSceneBehaviour>(sceneRoot);
                break;
        }
        yield return null;
    }

    /// <summary>
    /// The root is the loaded scene's own root object, carrying what the scene carries (its
    /// CSceneBehaviour's parts, a StageScene...).
    /// </summary>
    private static GameObject CreateSceneRoot(string sceneName)
    {
        GameObject sceneRes = Loader.GetMainAsset(sceneName) as GameObject;
        GameObject sceneRoot = sceneRes != null ? (GameObject)Object.Instantiate(sceneRes) : new GameObject();
        sceneRoot.name = sceneName;
        return sceneRoot;
    }

    private static void AddSceneBehaviour<T>(GameObject sceneRoot) where T : CSceneBehaviour
    {
        if (sceneRoot.GetComponent<T>() == null)
        {
            sceneRoot.AddComponent<T>();
        }
    }
}
