/*
 * Drives a two-character encounter cutscene, in which a boy and a girl stand figure play matching
 * slices of long per-part animation clips. Awake finds both Animation components and builds, for
 * each of ten parts, a table that maps sub-clip names to frame ranges. PlayerEnterScene places the
 * guests on the stands, loads parts 1 and 2 and starts the encounter. Each loaded part number goes
 * into m_AniLoadedQueue; ReleaseAllAnimation and OnDestroy use that queue to unload clips. A
 * request to play a sub-clip seeks both figures to its first frame and stops each one through an
 * AnimationEvent set at its last frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class EncounterScene : MonoBehaviour
{
    /// <summary>
    /// One slice of a part clip: the frame range [m_FirstFrame, m_LastFrame] that plays under the
    /// name m_ClipName. AddData fills m_PartClipName with the key of the part clip that holds the
    /// slice.
    /// </summary>
    private class EncounterAnimationClip
    {
        public string m_PartClipName;
        public int m_FirstFrame;
        public int m_LastFrame;
        public string m_ClipName;
    }

    private class EncounterAnimtionGroup
    {
        /// <summary>
        /// Keyed by part clip name (for example "XL_BOY_1"), each value being the slices cut from
        /// that clip.
        /// </summary>
        private Dictionary<string, List<EncounterAnimationClip>> 
            m_ClipList = new Dictionary<string, List<EncounterAnimationClip>>();

        /// <summary>
        /// Copies each entry and stamps it with clipName, so the caller can clear and reuse its
        /// list after the call without changing what is stored here.
        /// </summary>
        public void AddData(string clipName, List<EncounterAnimationClip> clipList)
        {
            List<EncounterAnimationClip> newList = new List<EncounterAnimationClip>();

            for (int i = 0; i < clipList.Count; i++)
            {
                EncounterAnimationClip old = clipList[i];

                EncounterAnimationClip newClip = new EncounterAnimationClip();
                newClip.m_ClipName = old.m_ClipName;
                newClip.m_FirstFrame = old.m_FirstFrame;
                newClip.m_LastFrame = old.m_LastFrame;
                newClip.m_PartClipName = clipName;

                newList.Add(newClip);
            }

            // A second call with the same key replaces the earlier slices rather than adding to
            // them.
            if (!m_ClipList.ContainsKey(clipName))
                m_ClipList.Add(clipName, newList);
            else
                m_ClipList[clipName] = newList;
        }

        /// <summary>
        /// Returns null for a part name that was never registered; LoadAnimation and
        /// ReleaseAnimation use this as a check that the part is known.
        /// </summary>
        public List<EncounterAnimationClip> GetAnimtionClip(string aniName)
        {
            if (m_ClipList.ContainsKey(aniName))
                return m_ClipList[aniName];

            return null;
        }

        /// <summary>
        /// Searches every part for the first slice whose m_ClipName matches and returns null if
        /// none does. Slice names are looked up across all parts, so they only resolve correctly
        /// while each name appears once in the tables.
        /// </summary>
        public EncounterAnimationClip GetPartAniName(string clipName)
        {
            foreach (List<EncounterAnimationClip> clipData in m_ClipList.Values)
            {
                foreach (EncounterAnimationClip data in clipData)
                {
                    if (data.m_ClipName.Equals(clipName))
                        return data;
                }
            }

            return null;
        }
    }

    private EncounterSceneBehaviour m_Scene;
    private Animation m_BoyAni;
    private Animation m_GirlAni;

    // 动画数据.
    private EncounterAnimtionGroup m_BoyAniData = new EncounterAnimtionGroup();
    private EncounterAnimtionGroup m_GirlAniData = new EncounterAnimtionGroup();
    /// <summary>
    /// Part numbers whose clips were attached, oldest first; LoadAllAnimation adds to it and the
    /// release methods take from it.
    /// </summary>
    private Queue<int> m_AniLoadedQueue = new Queue<int>(); 

    private void Awake()
    {
        // If the behaviour is missing, both Animation fields stay null, but the slice tables are
        // still built below.
        m_Scene = gameObject.GetComponent<EncounterSceneBehaviour>();

        if (m_Scene != null)
        {
            m_BoyAni = m_Scene.StandBoyPlayer.GetComponent<Animation>();
            m_GirlAni = m_Scene.StandGirlPlayer.GetComponent<Animation>();
        }

        InitAnimationData();
    }

    private void OnPlayAnimation(string clipName)
    {
        // The boy and girl tables hold the same slice names, so one name plays on both figures.
        // The last argument, 0 or 1, tells OnStopAniEvent which figure to stop.
        PlayPartAnimation(clipName, m_BoyAni, m_BoyAniData, 0);
        PlayPartAnimation(clipName, m_GirlAni, m_GirlAniData, 1);
    }

    private void PlayPartAnimation(string clipName, Animation ani
        , EncounterAnimtionGroup aniGroupData, int parameter)
    {
        EncounterAnimationClip nextClip = aniGroupData.GetPartAniName(clipName);

        if (nextClip != null)
        {
            // The figure stops as soon as the slice is found, even when its part clip is not
            // attached and nothing new plays.
            ani.Stop();

            if (ani.GetClip(nextClip.m_PartClipName) != null)
            {
                // Frames are turned into seconds at 30 per second. For "212b", playback starts at
                // 152 / 30 ≈ 5.07 s and the stop event fires at 239 / 30 ≈ 7.97 s.
                ani[nextClip.m_PartClipName].time = nextClip.m_FirstFrame / 30.0f;

                AnimationEvent aniEvent = new AnimationEvent();
                aniEvent.time = nextClip.m_LastFrame / 30.0f;
                aniEvent.functionName = "OnStopAniEvent";
                // The event calls back into this object by the name "OnStopAniEvent", which must
                // match the method below.
                aniEvent.intParameter = parameter; 

                CAniEventNoticer aniNoticer = ani.gameObject.GetComponent<CAniEventNoticer>();

                // The noticer component is created once per figure and then reused on later plays.
                if (aniNoticer == null)
                    aniNoticer = ani.gameObject.AddComponent<CAniEventNoticer>();

                aniNoticer.Bind(ani, gameObject);
                aniNoticer.AddAniEvent(nextClip.m_PartClipName, aniEvent);

                // 播放动画.
                ani.Play(nextClip.m_PartClipName);
            }
        }
    }

    // 停止播放动画.
    private void OnStopAniEvent(AnimationEvent e)
    {
        // 0 stops the boy's Animation and 1 stops the girl's, so the figure holds at the slice's
        // last frame instead of running into the next slice. Any other value is ignored.
        int state = e.intParameter;

        if (state == 0)
            m_BoyAni.Stop();
        else if (state == 1)
            m_GirlAni.Stop();
    }

    private void InitAnimationData()
    {
        // Each part gets the same slice table under both the "XL_BOY_n" and "XL_GIRL_n" keys, so
        // the two figures always share frame ranges.
        int part = 1;
        List<EncounterAnimationClip> partList = new List<EncounterAnimationClip>();

        // Part-1
        AddSplitClipData(partList, 0, 149, "212a");
        AddSplitClipData(partList, 152, 239, "212b");
        AddSplitClipData(partList, 242, 329, "222a");
        AddSplitClipData(partList, 332, 419, "222b");

        m_BoyAniData.AddData(GetPartClipName(true, part), partList);
        m_GirlAniData.AddData(GetPartClipName(false, part), partList);

        // Clearing is safe because AddData stored copies. The same list object is then filled for
        // the next part.
        partList.Clear();

        // Part-2
        part++;
        AddSplitClipData(partList, 1, 58, "222c");
        AddSplitClipData(partList, 61, 118, "222d");
        AddSplitClipData(partList, 121, 268, "222e");
        AddSplitClipData(partList, 271, 418, "232a");

        m_BoyAniData.AddData(GetPartClipName(true, part), partList);
        m_GirlAniData.AddData(GetPartClipName(false, part), partList);

        partList.Clear();

        // Part-3
        part++;
        AddSplitClipData(partList, 1, 148, "232b");
        AddSplitClipData(partList, 150, 208, "232c");
        AddSplitClipData(partList, 211, 268, "232d");
        AddSplitClipData(partList, 271, 418, "232e");

        m_BoyAniData.AddData(GetPartClipName(true, part), partList);
        m_GirlAniData.AddData(GetPartClipName(false, part), partList);
        partList.Clear();

        // Part-4
        part++;
        AddSplitClipData(partList, 1, 88, "232f");
        AddSplitClipData(partList, 91, 148, "232g");
        AddSplitClipData(partList, 151, 208, "232h");
        AddSplitClipData(partList, 211, 265, "232i");

        m_BoyAniData.AddData(GetPartClipName(true, part), partList);
        m_GirlAniData.AddData(GetPartClipName(false, part), partList);
        partList.Clear();

        // Part-5
        part++;
        AddSplitClipData(partList, 1, 148, "232j");
        AddSplitClipData(partList, 151, 208, "232k");
        AddSplitClipData(partList, 211, 268, "232l");
        AddSplitClipData(partList, 271, 328, "232m");

        m_BoyAniData.AddData(GetPartClipName(true, part), partList);
        m_GirlAniData.AddData(GetPartClipName(false, part), partList);
        partList.Clear();

        // Part-6
        part++;
        AddSplitClipData(partList, 1, 148, "232n");
        AddSplitClipData(partList, 151, 268, "232o");
        AddSplitClipData(partList, 271, 418, "232p");
        AddSplitClipData(partList, 421, 508, "232q");

        m_BoyAniData.AddData(GetPartClipName(true, part), partList);
        m_GirlAniData.AddData(GetPartClipName(false, part), partList);
        partList.Clear();

        // Part-7
        part++;
        AddSplitClipData(partList, 1, 88, "232r");
        AddSplitClipData(partList, 91, 238, "232s");
        AddSplitClipData(partList, 241, 328, "232t");
        AddSplitClipData(partList, 331, 478, "242a");

        m_BoyAniData.AddData(GetPartClipName(true, part), partList);
        m_GirlAniData.AddData(GetPartClipName(false, part), partList);
        partList.Clear();

        // Part-8
        part++;
        AddSplitClipData(partList, 1, 58, "242b");
        AddSplitClipData(partList, 61, 148, "242c");
        AddSplitClipData(partList, 151, 208, "242d");
        AddSplitClipData(partList, 211, 268, "242e");

        m_BoyAniData.AddData(GetPartClipName(true, part), partList);
        m_GirlAniData.AddData(GetPartClipName(false, part), partList);
        partList.Clear();

        // Part-9
        part++;
        AddSplitClipData(partList, 1, 58, "242f");
        AddSplitClipData(partList, 61, 148, "242g");
        AddSplitClipData(partList, 151, 298, "242h");
        AddSplitClipData(partList, 301, 418, "252a");

        m_BoyAniData.AddData(GetPartClipName(true, part), partList);
        m_GirlAniData.AddData(GetPartClipName(false, part), partList);
        partList.Clear();

        // Part-10
        part++;
        // Part 10 has six slices, while parts 1 to 9 have four each.
        AddSplitClipData(partList, 1, 238, "252b");
        AddSplitClipData(partList, 241, 388, "252c");
        AddSplitClipData(partList, 391, 538, "252d");
        AddSplitClipData(partList, 541, 688, "252e");
        AddSplitClipData(partList, 691, 838, "252f");
        AddSplitClipData(partList, 841, 988, "252g");

        m_BoyAniData.AddData(GetPartClipName(true, part), partList);
        m_GirlAniData.AddData(GetPartClipName(false, part), partList);
    }

    private void AddSplitClipData(List<EncounterAnimationClip> clipList, int firstFrame
        , int lastFrame, string clipName)
    {
        // Builds one unstamped slice; AddData sets its part name later.
        EncounterAnimationClip clip = new EncounterAnimationClip();
        clip.m_FirstFrame = firstFrame;
        clip.m_LastFrame = lastFrame;
        clip.m_ClipName = clipName;

        clipList.Add(clip);
    }

    private void OnDestroy()
    {
        // Shows the main player again, undoing the hide done at the end of PlayerEnterScene.
        if (NewPlayer.MainPlayer != null)
            NewPlayer.MainPlayer.IsToShow = true;

        // Releases every part that is still queued, so it covers parts loaded but never released
        // through LoadAnimationPart.
        foreach(int i in m_AniLoadedQueue)
        {
            ReleasePartAnimation(i);
        }

        m_AniLoadedQueue.Clear(); 

        m_BoyAni = null;
        m_GirlAni = null;
    }

    public IEnumerator PlayerEnterScene(bool bNewStyle)
    {
        // Each nested coroutine is pumped by hand, so the values it yields are ignored and each of
        // its steps takes exactly one frame here.
        IEnumerator itor = null;

        List<EncounterRoomPlayer> playerList = EncounterData.m_GuestList;
        foreach (EncounterRoomPlayer guest in playerList)
        {
            NewPlayer nPlayer = guest.m_Player;

            if (nPlayer != null)
            {
                // 替换.
                Transform standTran = null;

                // A guest whose sex value is neither Female nor Male gets no stand and is skipped
                // after the optional style change.
                if (guest.m_RoleSex == (int)(Sex_Type.Female))
                    standTran = m_Scene.StandGirlPlayer;
                else if (guest.m_RoleSex == (int)(Sex_Type.Male))
                    standTran = m_Scene.StandBoyPlayer;

                if (bNewStyle)
                    nPlayer.CurrentStyle = PlayerStyleType.Encounter;

                if (standTran != null)
                {
                    standTran.gameObject.SetActive(true);

                    // The guest is copied onto the stand object first and only then destroyed, and
                    // each step finishes before the next guest starts.
                    itor = EncounterData.ReplacePlayer(guest, standTran.gameObject, PhysicsType.Player);
                    while (itor.MoveNext())
                        yield return null;

                    itor = EncounterData.DestroyPlayer(guest);
                    while (itor.MoveNext())
                        yield return null;
                }
            }
        }

        // Parts 1 and 2 are loaded in that order, so the queue holds [1, 2] before the encounter
        // begins.
        itor = LoadAllAnimation(1);
        while (itor.MoveNext())
            yield return null;

        itor = LoadAllAnimation(2);
        while (itor.MoveNext())
            yield return null;

        // Hides the main player for the scene; OnDestroy shows it again.
        if (NewPlayer.MainPlayer != null)
            NewPlayer.MainPlayer.IsToShow = false;

        // 设置UI.
        if (m_Scene.UIRoot != null)
            GlobalFunc.SetFont(m_Scene.UIRoot);

        // 设置文本.
        SetEncounterContent(m_Scene.EncounterCtrlFSM);

        // Called last, after the stands are filled, both parts are attached and the texts are set.
        m_Scene.StartEncounter();
    }

    private void OnEncounterEndEvent()
    {
        // Does nothing when no encounter start controller exists.
        if (UI_EncounterStart_Ctrl.Singlation != null)
            UI_EncounterStart_Ctrl.Singlation.OnEncounterEnd();
    }

    public void OnShowPhoto(bool isShow)
    {
        if (UI_EncounterStart_Ctrl.Singlation != null)
            UI_EncounterStart_Ctrl.Singlation.OnShowPhoto(isShow);
    }

    // 设置配置的文本.
    private void SetEncounterContent(PlayMakerFSM fsm)
    {
        // Fills the FSM strings s1 to s13 from the tips entries with the same numbers. A null FSM
        // leaves the texts unset.
        if(fsm != null)
        {
            // 字幕文字.
            fsm.FsmVariables.GetFsmString("s1").Value = SystemTips.GetTipsContent("Encounter_Subtitle_1");
            fsm.FsmVariables.GetFsmString("s2").Value = SystemTips.GetTipsContent("Encounter_Subtitle_2");
            fsm.FsmVariables.GetFsmString("s3").Value = SystemTips.GetTipsContent("Encounter_Subtitle_3");
            fsm.FsmVariables.GetFsmString("s4").Value = SystemTips.GetTipsContent("Encounter_Subtitle_4");
            fsm.FsmVariables.GetFsmString("s5").Value = SystemTips.GetTipsContent("Encounter_Subtitle_5");
            fsm.FsmVariables.GetFsmString("s6").Value = SystemTips.GetTipsContent("Encounter_Subtitle_6");
            fsm.FsmVariables.GetFsmString("s7").Value = SystemTips.GetTipsContent("Encounter_Subtitle_7");
            fsm.FsmVariables.GetFsmString("s8").Value = SystemTips.GetTipsContent("Encounter_Subtitle_8");
            fsm.FsmVariables.GetFsmString("s9").Value = SystemTips.GetTipsContent("Encounter_Subtitle_9");
            fsm.FsmVariables.GetFsmString("s10").Value = SystemTips.GetTipsContent("Encounter_Subtitle_10");
            fsm.FsmVariables.GetFsmString("s11").Value = SystemTips.GetTipsContent("Encounter_Subtitle_11");
            fsm.FsmVariables.GetFsmString("s12").Value = SystemTips.GetTipsContent("Encounter_Subtitle_12");
            fsm.FsmVariables.GetFsmString("s13").Value = SystemTips.GetTipsContent("Encounter_Subtitle_13");
        }
    }

    // 当与服务器断开连接.
    public void OnDisconnect()
    {
        if(m_Scene != null)
        {
            // Halts the cutscene's state machine and its audio, but the loaded clips stay attached
            // until OnDestroy.
            m_Scene.EncounterCtrlFSM.enabled = false;
            m_Scene.Audio.Stop();
        }
    }

    // 加载动画源.
    private IEnumerator LoadAnimation(Animation ani, string clipName, EncounterAnimtionGroup aniGroup)
    {
        // Waits until the loader has finished with the named clip, then fetches it.
        IEnumerator itor = AnimationLoader.LoadSingleAnimation(clipName);
        while (itor.MoveNext())
            yield return null;

        AnimationClip aniClip = AnimationLoader.GetAnimationClip(clipName);

        if (aniClip != null && aniGroup != null)
        {
            List<EncounterAnimationClip> clipList = aniGroup.GetAnimtionClip(clipName);
            // The clip is attached only for part names that have a slice table, and it is attached
            // under that same name, which is what PlayPartAnimation looks up.
            if(clipList != null)
            {
                ani.AddClip(aniClip, clipName);
            }
        }
    }

    /// <summary>
    /// Unloads only the oldest queued part before loading the new one. With the queue at [1, 2],
    /// loading part 3 releases part 1 and leaves [2, 3].
    /// </summary>
    private void LoadAnimationPart(int part)
    {
        ReleaseAllAnimation();
        StartCoroutine(LoadAllAnimation(part));
    }

    // 加载所有动画.
    private IEnumerator LoadAllAnimation(int part)
    {
        // The part is queued before its clips finish loading, so a release that runs in the
        // meantime can take a part that is still loading.
        m_AniLoadedQueue.Enqueue(part);

        string m_BoyAniName = GetPartClipName(true, part);
        string m_GirlAniName = GetPartClipName(false, part);

        IEnumerator itor = LoadAnimation(m_BoyAni, m_BoyAniName, m_BoyAniData);
        while (itor.MoveNext())
            yield return null;

        itor = LoadAnimation(m_GirlAni, m_GirlAniName, m_GirlAniData);
        while (itor.MoveNext())
            yield return null;
    }

    /// <summary>
    /// Builds the part clip key, for example (true, 3) gives "XL_BOY_3" and (false, 3) gives
    /// "XL_GIRL_3".
    /// </summary>
    private string GetPartClipName(bool isBoy, int part)
    {
        string aniName = string.Empty;

        if (isBoy)
            aniName = "XL_BOY_";
        else
            aniName = "XL_GIRL_";

        aniName += part.ToString();
        return aniName;
    }

    // 释放加载的资源.
    private void ReleaseAllAnimation()
    {
        // Removes and releases only the oldest part. Queue.Dequeue throws
        // InvalidOperationException when the queue is empty.
        int i =  m_AniLoadedQueue.Dequeue();
        ReleasePartAnimation(i);
    }

    private void ReleasePartAnimation(int part)
    {
        // Releases the boy's and girl's clips for the part under the same keys that
        // LoadAllAnimation used.
        string boyKey = GetPartClipName(true, part);
        string girlKey = GetPartClipName(false, part); 

        ReleaseAnimation(boyKey, m_BoyAni, m_BoyAniData);
        ReleaseAnimation(girlKey, m_GirlAni, m_GirlAniData);
    }

    private void ReleaseAnimation(string clipName, Animation ani, EncounterAnimtionGroup groupData)
    {
        // Only known part names are released: the clip is detached from the Animation, destroyed,
        // and the loader is told to release it.
        if(clipName != string.Empty && ani != null)
        {
            List<EncounterAnimationClip> aniClip = groupData.GetAnimtionClip(clipName);

            if(aniClip != null)
            {
                if (ani != null)
                {
                    AnimationClip clip = ani.GetClip(clipName);

                    if (clip != null)
                        ani.RemoveClip(clip);

                    GameObject.Destroy(clip);
                }

                AnimationLoader.ReleaseSignleAnimation(clipName);
            }
        }
    }
}
