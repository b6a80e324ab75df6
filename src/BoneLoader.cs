/*
 * Loads the boy and girl bone assets through one AssetLoader, created on first use, that uses the
 * bone directories and the ".bon" extension. LoadPlayerBone must run to its end before
 * GetPlayerBone can return a loaded asset. RelaesePlayerBone releases everything this loader
 * holds.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Loads the boy and girl skeletons every avatar is built on; they are kept until the app quits.
/// </summary>
public class BoneLoader
{
    private static string BoyBoneName { get { return "boy_bone"; } }
    private static string GirlBoneName { get { return "girl_bone"; } }

    private static AssetLoader s_BoneLoader = null;

    private static AssetLoader Loader
    {
        get
        {
            if (s_BoneLoader == null)
            {
                s_BoneLoader = new AssetLoader();
                s_BoneLoader.InitLoader(GlobalValue.s_BoneWWWDir, GlobalValue.s_BoneDir, GlobalValue.s_InBoneWWWDir, GlobalValue.s_InBoneDir, ".bon");
            }
            return s_BoneLoader;
        }
    }

    public static IEnumerator LoadPlayerBone()
    {
        // The boy bone loads fully before the girl bone starts, with one frame yielded per loader
        // step.
        IEnumerator itor = Loader.LoadAsset(BoyBoneName, true);
        while (itor.MoveNext())
        {
            yield return null;
        }
        itor = Loader.LoadAsset(GirlBoneName, true);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    public static GameObject GetPlayerBone(bool bIsBoy)
    {
        // Returns null when the main asset is not a GameObject, because of the as cast.
        return Loader.GetMainAsset(bIsBoy ? BoyBoneName : GirlBoneName) as GameObject;
    }

    public static void RelaesePlayerBone()
    {
        Loader.ReleaseAllAsset();
    }
}
