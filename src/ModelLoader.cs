/*
 * Wraps one AssetLoader, created on first use and set up with the material directories from
 * GlobalValue, so every model load shares its store. LoadModelAsync must run to the end before
 * GetModel can return the asset. ReleaseModel and ReleaseAllModel hand names back to the same
 * loader.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Loads the cloth models (".clh" files) that avatars wear.
/// </summary>
public class ModelLoader
{
    private static AssetLoader s_ModelLoader = null;

    private static AssetLoader Loader
    {
        get
        {
            if (s_ModelLoader == null)
            {
                s_ModelLoader = new AssetLoader();
                s_ModelLoader.InitLoader(GlobalValue.s_MaterialWWWDir, GlobalValue.s_MaterialDir, GlobalValue.s_InMaterialWWWDir, GlobalValue.s_InMaterialDir, string.Empty);
            }
            return s_ModelLoader;
        }
    }

    public static IEnumerator LoadModelAsync(string modelName)
    {
        IEnumerator itor = Loader.LoadAsset(modelName, false);
        // The loader's iterator is stepped here with one frame yielded per step; the values it
        // yields are dropped.
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    public static GameObject GetModel(string modelName)
    {
        // The cast gives null when the asset is missing or is not a GameObject.
        return Loader.GetMainAsset(modelName) as GameObject;
    }

    public static void ReleaseModel(string modelName)
    {
        Loader.ReleaseAsset(modelName);
    }

    public static void ReleaseAllModel()
    {
        Loader.ReleaseAllAsset();
    }
}
