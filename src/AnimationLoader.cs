/*
 * Loads AnimationClips from asset bundles through one AssetLoader that is created on first use,
 * and keeps them in dictionaries keyed by clip name, one for each scene set. The Load methods
 * return coroutines that must be run to their end before the clips are in their set. Each Clear
 * releases every name of its set from the loader and empties the set. GetAnimationClip searches
 * every set in a fixed order. The current dance's state sequence and per-state data are also held
 * here and are reset together with the dance clips.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the animation clips of each scene kind (world, room, wedding, studio, guide, stage, dance)
/// and single clips on demand. A clip whose file is absent comes back as a blank clip of that
/// name, so the callers' clip set-up still runs.
/// </summary>
public class AnimationLoader
{
    #region clip names
    /// <summary>
    /// These strings are both the asset names passed to the loader and the keys in the clip sets.
    /// </summary>
    public static string StandWorldBoy { get { return "boy_world_stand"; } }
    public static string StandWorldGirl { get { return "girl_world_stand"; } }
    public static string DressBoy { get { return "boy_dress"; } }
    public static string DressGirl { get { return "girl_dress"; } }
    public static string DressBehind { get { return "dress_behind"; } }

    public static string StandRoomBoy_A { get { return "boy_room_stand_a"; } }
    public static string StandRoomBoy_B { get { return "boy_room_stand_b"; } }
    public static string StandRoomBoy_C { get { return "boy_room_stand_c"; } }
    public static string StandRoomBoy_D { get { return "boy_room_stand_d"; } }
    public static string StandRoomGirl_A { get { return "girl_room_stand_a"; } }
    public static string StandRoomGirl_B { get { return "girl_room_stand_b"; } }
    public static string StandRoomGirl_C { get { return "girl_room_stand_c"; } }
    public static string StandRoomGirl_D { get { return "girl_room_stand_d"; } }
    public static string HelloBoy { get { return "boy_hello"; } }
    public static string HelloGirl { get { return "girl_hello"; } }
    public static string VIP_STAND_BOY_01 { get { return "boy_vip_stand_01"; } }
    public static string VIP_STAND_BOY_02 { get { return "boy_vip_stand_02"; } }
    public static string VIP_STAND_BOY_03 { get { return "boy_vip_stand_03"; } }
    public static string VIP_STAND_GIRL_01 { get { return "girl_vip_stand_01"; } }
    public static string VIP_STAND_GIRL_02 { get { return "girl_vip_stand_02"; } }
    public static string VIP_STAND_GIRL_03 { get { return "girl_vip_stand_03"; } }

    public static string WalkBoy { get { return "boy_walk"; } }
    public static string WalkGirl { get { return "girl_walk"; } }

    public static string StartDance { get { return "dance_start"; } }
    public static string MissBoy { get { return "boy_miss"; } }
    public static string MissGirl { get { return "girl_miss"; } }

    // Studio clip names are these prefixes followed by the action name of the studio data.
    public static string StudioSingleBoy { get { return "boy_studio_single_"; } }
    public static string StudioSingleGirl { get { return "girl_studio_single_"; } }
    public static string StudioMultiBoy { get { return "boy_studio_multi_"; } }
    public static string StudioMultiGirl { get { return "girl_studio_multi_"; } }
    #endregion

    /// <summary>
    /// Created on first use of ClipLoader; every load and release in this class goes through it.
    /// </summary>
    private static AssetLoader s_ClipLoader = null;

    // Clips by set: each scene kind loads and clears its own.
    private static Dictionary<string, AnimationClip> s_WorldClips = new Dictionary<string, AnimationClip>();
    private static Dictionary<string, AnimationClip> s_RoomClips = new Dictionary<string, AnimationClip>();
    private static Dictionary<string, AnimationClip> s_WeddingOutClips = new Dictionary<string, AnimationClip>();
    private static Dictionary<string, AnimationClip> s_StudioClips = new Dictionary<string, AnimationClip>();
    private static Dictionary<string, AnimationClip> s_StudioSingleClips = new Dictionary<string, AnimationClip>();
    private static Dictionary<string, AnimationClip> s_StudioGroupClips = new Dictionary<string, AnimationClip>();
    private static Dictionary<string, AnimationClip> s_GuideClips = new Dictionary<string, AnimationClip>();
    private static Dictionary<string, AnimationClip> s_StageClips = new Dictionary<string, AnimationClip>();
    private static Dictionary<string, AnimationClip> s_DanceClips = new Dictionary<string, AnimationClip>();
    private static Dictionary<string, AnimationClip> s_SingleClips = new Dictionary<string, AnimationClip>();

    /// <summary>
    /// The dance of the current song: the state names in play order, and each state's clip and speed.
    /// </summary>
    public static List<string> DanceAniSequence = null;
    /// <summary>
    /// Keyed by state name, the same names that appear in DanceAniSequence.
    /// </summary>
    public static Dictionary<string, AniState> s_AniStates = new Dictionary<string, AniState>();

    /// <summary>
    /// True as soon as a set holds any entry, blank placeholder clips included, so a true value
    /// does not prove the clip files exist.
    /// </summary>
    public static bool WorldAniExist { get { return s_WorldClips.Count > 0; } }
    public static bool RoomAniExist { get { return s_RoomClips.Count > 0; } }
    public static bool WeddingAniExist { get { return s_WeddingOutClips.Count > 0; } }
    public static bool StudioAniExist { get { return s_StudioClips.Count > 0; } }
    public static bool GuideAniExist { get { return s_GuideClips.Count > 0; } }

    /// <summary>
    /// On first access this creates the loader with the animation directories and the
    /// ".assetbundle" extension.
    /// </summary>
    private static AssetLoader ClipLoader
    {
        get
        {
            if (s_ClipLoader == null)
            {
                s_ClipLoader = new AssetLoader();
                s_ClipLoader.InitLoader(GlobalValue.s_AniWWWDir, GlobalValue.s_AniDir, GlobalValue.s_InAniWWWDir, GlobalValue.s_InAniDir, ".assetbundle");
            }
            return s_ClipLoader;
        }
    }

    /// <summary>
    /// Returns null for an empty name or a name in no set. Sets are searched from single and dance
    /// down to world, so the first hit wins; for example "boy_room_stand_a", held by the studio,
    /// wedding and room sets, resolves to the studio set's clip.
    /// </summary>
    public static AnimationClip GetAnimationClip(string clipName)
    {
        if (string.IsNullOrEmpty(clipName))
        {
            return null;
        }

        AnimationClip clip = null;
        if (s_SingleClips.TryGetValue(clipName, out clip) || s_DanceClips.TryGetValue(clipName, out clip)
            || s_StageClips.TryGetValue(clipName, out clip) || s_StudioGroupClips.TryGetValue(clipName, out clip)
            || s_StudioSingleClips.TryGetValue(clipName, out clip) || s_StudioClips.TryGetValue(clipName, out clip)
            || s_GuideClips.TryGetValue(clipName, out clip) || s_WeddingOutClips.TryGetValue(clipName, out clip)
            || s_RoomClips.TryGetValue(clipName, out clip) || s_WorldClips.TryGetValue(clipName, out clip))
        {
            return clip;
        }
        return null;
    }

    #region scene sets
    /// <summary>
    /// Nothing is loaded until the returned enumerator is run.
    /// </summary>
    public static IEnumerator LoadWorldSceneAnimation()
    {
        return LoadClips(s_WorldClips, new string[] { StandWorldBoy, StandWorldGirl, DressBoy, DressGirl, DressBehind });
    }

    public static void ClearWorldSceneAnimation()
    {
        ClearClips(s_WorldClips);
    }

    public static IEnumerator LoadRoomSceneAnimation()
    {
        return LoadClips(s_RoomClips, new string[] {
            StandRoomBoy_A, StandRoomBoy_B, StandRoomBoy_C, StandRoomBoy_D,
            StandRoomGirl_A, StandRoomGirl_B, StandRoomGirl_C, StandRoomGirl_D,
            HelloBoy, HelloGirl,
            VIP_STAND_BOY_01, VIP_STAND_BOY_02, VIP_STAND_BOY_03,
            VIP_STAND_GIRL_01, VIP_STAND_GIRL_02, VIP_STAND_GIRL_03 });
    }

    public static void ClearRoomSceneAnimation()
    {
        ClearClips(s_RoomClips);
    }

    public static IEnumerator LoadWeddingOutSceneAnimation()
    {
        // This set keeps its own entries for the two room stand names it shares with the room set.
        return LoadClips(s_WeddingOutClips, new string[] { StandRoomBoy_A, StandRoomGirl_A, WalkBoy, WalkGirl });
    }

    public static void ClearWeddingOutSceneAnimation()
    {
        ClearClips(s_WeddingOutClips);
    }

    public static IEnumerator LoadStudioSceneAnimation()
    {
        return LoadClips(s_StudioClips, new string[] { StandRoomBoy_A, StandRoomGirl_A, HelloBoy, HelloGirl });
    }

    /// <summary>
    /// The old single-action clips are cleared as soon as this method is called, before the
    /// enumerator runs. Each action gives two names; for example "wave" gives
    /// "boy_studio_single_wave" and "girl_studio_single_wave".
    /// </summary>
    public static IEnumerator LoadStudioSceneSingleAnimation(List<string> actionList)
    {
        ClearClips(s_StudioSingleClips);
        List<string> clipNames = new List<string>();
        foreach (string action in actionList)
        {
            clipNames.Add(StudioSingleBoy + action);
            clipNames.Add(StudioSingleGirl + action);
        }
        return LoadClips(s_StudioSingleClips, clipNames.ToArray());
    }

    /// <summary>
    /// The names are used as given, with no prefix added; the previous group set is cleared at call
    /// time.
    /// </summary>
    public static IEnumerator LoadStudioSceneGroupAnimation(List<string> clipNames)
    {
        ClearClips(s_StudioGroupClips);
        return LoadClips(s_StudioGroupClips, clipNames.ToArray());
    }

    /// <summary>
    /// Also empties the single-action and group sets.
    /// </summary>
    public static void ClearStudioSceneAnimation()
    {
        ClearClips(s_StudioClips);
        ClearStudioSingleAnimation();
        ClearStudioGroupAnimation();
    }

    public static void ClearStudioSingleAnimation()
    {
        ClearClips(s_StudioSingleClips);
    }

    public static void ClearStudioGroupAnimation()
    {
        ClearClips(s_StudioGroupClips);
    }

    public static void ClearGuideSceneAnimation()
    {
        ClearClips(s_GuideClips);
    }

    public static void ClearStageSceneAnimation()
    {
        ClearClips(s_StageClips);
    }

    /// <summary>
    /// Also drops the dance sequence and the state table, so both must be filled again for the next
    /// dance.
    /// </summary>
    public static void ClearDanceAnimation()
    {
        ClearClips(s_DanceClips);
        DanceAniSequence = null;
        s_AniStates.Clear();
    }
    #endregion

    #region single clips
    /// <summary>
    /// An empty name or one already loaded gives an enumerator that finishes at once, so callers
    /// can always run the result.
    /// </summary>
    public static IEnumerator LoadSingleAnimation(string clipName)
    {
        if (string.IsNullOrEmpty(clipName) || s_SingleClips.ContainsKey(clipName))
        {
            return LoadClips(s_SingleClips, new string[0]);
        }
        return LoadClips(s_SingleClips, new string[] { clipName });
    }

    /// <summary>
    /// The loader release happens only when the name was actually in the single set, since Remove
    /// returns false otherwise.
    /// </summary>
    public static void ReleaseAnimation(string clipName)
    {
        if (!string.IsNullOrEmpty(clipName) && s_SingleClips.Remove(clipName))
        {
            ClipLoader.ReleaseAsset(clipName);
        }
    }

    /// <summary>
    /// Same as ReleaseAnimation.
    /// </summary>
    public static void ReleaseSignleAnimation(string clipName)
    {
        ReleaseAnimation(clipName);
    }
    #endregion

    /// <summary>
    /// The duplicate check runs for each name as the loop reaches it, so a name repeated in the
    /// array, or already in the set, is loaded once.
    /// </summary>
    private static IEnumerator LoadClips(Dictionary<string, AnimationClip> clipSet, string[] clipNames)
    {
        foreach (string clipName in clipNames)
        {
            if (clipSet.ContainsKey(clipName))
            {
                continue;
            }

            IEnumerator itor = ClipLoader.LoadAsset(clipName, false);
            // Yields one frame for each step of the loader's own enumerator, so this coroutine
            // ends when the asset load ends.
            while (itor.MoveNext())
            {
                yield return null;
            }

            AnimationClip clip = ClipLoader.GetMainAsset(clipName) as AnimationClip;
            // A missing asset, or one that is not an AnimationClip, becomes an empty clip with the
            // requested name.
            if (clip == null)
            {
                clip = new AnimationClip();
                clip.name = clipName;
            }
            clipSet[clipName] = clip;
        }
    }

    /// <summary>
    /// Releases every name from the shared loader first, then empties the dictionary; the keys are
    /// not changed during the loop.
    /// </summary>
    private static void ClearClips(Dictionary<string, AnimationClip> clipSet)
    {
        foreach (string clipName in clipSet.Keys)
        {
            ClipLoader.ReleaseAsset(clipName);
        }
        clipSet.Clear();
    }
}
