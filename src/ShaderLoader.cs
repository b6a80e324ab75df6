/*
 * Lazily builds one AssetLoader over the shader directories and .sha files, then steps its
 * LoadAsset iterator once per frame to load the single shader pack. ReleaseAllShader frees
 * everything that loader holds, and the loader itself stays for reuse.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Loads the shared shader pack once at start; it is kept until the app quits.
/// </summary>
public class ShaderLoader
{
    private static string ShaderPackName { get { return "shaders"; } }

    private static AssetLoader s_ShaderLoader = null;

    /// <summary>
    /// Created on first use and never set back to null, so every call shares the same loader.
    /// </summary>
    private static AssetLoader Loader
    {
        get
        {
            if (s_ShaderLoader == null)
            {
                s_ShaderLoader = new AssetLoader();
                s_ShaderLoader.InitLoader(GlobalValue.s_ShaderWWWDir, GlobalValue.s_ShaderDir, GlobalValue.s_InShaderWWWDir, GlobalValue.s_InShaderDir, ".sha");
            }
            return s_ShaderLoader;
        }
    }

    public static IEnumerator LoadAllShader()
    {
        IEnumerator itor = Loader.LoadAsset(ShaderPackName, true);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    public static void ReleaseAllShader()
    {
        Loader.ReleaseAllAsset();
    }
}
