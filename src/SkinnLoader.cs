/*
 * Loads the boy and girl skins through one lazily built AssetLoader over the material directories
 * and .skn files, stepping each load iterator once per frame. GetDefaultSkin then picks the loaded
 * main asset by sex. releasedefaultSkins frees both skins in one call because they share the
 * loader.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Loads the bare boy and girl skins that show wherever no cloth covers the body; they are kept
/// until the app quits.
/// </summary>
public class SkinnLoader
{
    private static string BoySkinName { get { return "boy_skin"; } }
    private static string GirlSkinName { get { return "girl_skin"; } }

    private static AssetLoader s_SkinLoader = null;

    private static AssetLoader Loader
    {
        get
        {
            if (s_SkinLoader == null)
            {
                s_SkinLoader = new AssetLoader();
                s_SkinLoader.InitLoader(GlobalValue.s_MaterialWWWDir, GlobalValue.s_MaterialDir, GlobalValue.s_InMaterialWWWDir, GlobalValue.s_InMaterialDir, ".skn");
            }
            return s_SkinLoader;
        }
    }

    public static IEnumerator LoaddefaultSkins()
    {
        IEnumerator itor = Loader.LoadAsset(BoySkinName, true);
        while (itor.MoveNext())
        {
            yield return null;
        }
        // The girl skin starts only after the boy skin's iterator has ended, so the two loads
        // never overlap.
        itor = Loader.LoadAsset(GirlSkinName, true);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    public static GameObject GetDefaultSkin(bool bIsBoy)
    {
        // The "as GameObject" cast gives null if the main asset under that name is of some other
        // type.
        return Loader.GetMainAsset(bIsBoy ? BoySkinName : GirlSkinName) as GameObject;
    }

    public static void releasedefaultSkins()
    {
        Loader.ReleaseAllAsset();
    }
}
