/*
 * Loads, fetches and releases loose UI textures through a single static AssetLoader that is
 * created on first use and set up with the UI texture folders and the ".tex" extension.
 * LoadLoadingTexture has to finish, driven as a coroutine, before GetLoadingTexture can return the
 * texture; ReleaseLoadingTexture frees it afterwards.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Loads the big loose textures (loading and share backgrounds) from the UI texture folder.
/// </summary>
public class ExtraLoader
{
    private static AssetLoader s_TextureLoader = null;

    private static AssetLoader TextureLoader
    {
        get
        {
            // The loader is built on the first access and shared by all later calls.
            if (s_TextureLoader == null)
            {
                s_TextureLoader = new AssetLoader();
                s_TextureLoader.InitLoader(GlobalValue.s_UITextureWWWDir, GlobalValue.s_UITextureDir, GlobalValue.s_InUITextureWWWDir, GlobalValue.s_InUITextureDir, ".tex");
            }
            return s_TextureLoader;
        }
    }

    public static IEnumerator LoadLoadingTexture(string texName)
    {
        IEnumerator itor = TextureLoader.LoadAsset(texName, false);
        // Advances the loader's own enumerator one step per frame and yields nothing of its own,
        // so the caller must run this as a coroutine.
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    public static Texture GetLoadingTexture(string texName)
    {
        // Returns null when the asset is not a Texture.
        return TextureLoader.GetMainAsset(texName) as Texture;
    }

    public static void ReleaseLoadingTexture(string texName)
    {
        TextureLoader.ReleaseAsset(texName);
    }
}
