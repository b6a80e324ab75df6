/*
 * Holds the client-side state of one studio session in static fields. SerializeStudio rebuilds the
 * roster from a server message and creates logic players for guests and NPCs; the
 * CreateStudioPlayer and CreateStudioNPC coroutines later build their physics. Guests then enter
 * and leave through EnterStudioPlayer and OutStudioPlayer, which renumber seat positions and
 * replay a running group animation. Switching between free and ready states swaps single and group
 * animation sets, moves guests between layers and resets camera and body scale, and DestroyStudio
 * tears it all down. StudioPlayerInfo is the per-seat record, and SwitchLineData separately stores
 * and orders the game server line list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every member is static, so there is one studio per client. SerializeStudio clears only the
/// player dictionary and NPC cache, so m_StudioPlayer and m_OwnedGroupAction carry over unless
/// DestroyStudio ran first.
/// </summary>
public class StudioData {

    public delegate void CallBack();

    public static uint m_StudioId = 0;

    public static string m_StudioName = string.Empty;

    public static StudioType m_StudioType = StudioType.None;

    /// <summary>
    /// While true, OutStudioPlayer and QuitStudio wait frame by frame before touching the roster;
    /// this class only reads it.
    /// </summary>
    public static bool m_IsCreatingStudio = false;

    /// <summary>
    /// Roster entry of the local main player, set by SerializeStudio when a guest's role id matches
    /// it. SwitchState, AddSingleAction, GetStudioGuestsPos and UpdatePlayerState dereference it
    /// without a null check.
    /// </summary>
    public static StudioPlayerInfo m_Me = null;

    /// <summary>
    /// Backing field for StudioState; assigning through the property is what keeps guest layers and
    /// camera in step.
    /// </summary>
    private static StudioState m_StudioState = StudioState.Free;

    public static float m_StudioTimeRemain = 0.0f;

    public static ushort m_StudioCurtainID = 0;

    /// <summary>
    /// Set by SwitchState to whether the state is Ready. SwitchState reads the old value to detect
    /// a return to Free, and OutStudioPlayer replays the group animation while it is true.
    /// </summary>
    public static bool m_StudioBegin = false;

    public static bool m_ShowTitle = true;

    /// <summary>
    /// Every seated participant, guests and NPCs alike, keyed by role id; NPCs use their list index
    /// as id. Each entry's m_Position is its seat, with 0 kept for the host.
    /// </summary>
    private static Dictionary<uint, StudioPlayerInfo> mStudioPlayerDic = new Dictionary<uint, StudioPlayerInfo>();

    /// <summary>
    /// Logic players created for guests other than the local player during SerializeStudio;
    /// CreateStudioPlayer builds their physics.
    /// </summary>
    public static List<NewPlayer> m_StudioPlayer = new List<NewPlayer>();

    /// <summary>
    /// Kept free of duplicates by AddOwnedGroupAction.
    /// </summary>
    public static List<ushort> m_OwnedGroupAction = new List<ushort>();

    /// <summary>
    /// True for the multi-person types Multiple, Lover and Star; Single, None and any other value
    /// give false.
    /// </summary>
    public static bool BeginGroup {
        get {
            switch (m_StudioType) {
                case StudioType.Single:
                    return false;
                case StudioType.Multiple:
                    return true;
                case StudioType.Lover:
                    return true;
                case StudioType.Star:
                    return true;
                default:
                    return false;
            }
        }
    }

    /// <summary>
    /// Every assignment, even of the current value, re-layers all guests and resets the camera and
    /// body scale to 1.0, so repeated assignments repeat that work.
    /// </summary>
    public static StudioState StudioState {
        get
        {
            return m_StudioState;
        }
        set
        {
            m_StudioState = value;
            SetAllGuestLayer();
            ResetMulitCamera();
        }
    }

    /// <summary>
    /// mIndividualIndex is the local player's place in its individual animation sequence, advanced
    /// only by ChangeIndividualAction. mGroupActionIndex is the group action now playing, with 0
    /// meaning none; several methods test it against 0.
    /// </summary>
    private static byte mIndividualIndex = 0;
    private static byte mGroupActionIndex = 0;

    /// <summary>
    /// Guests who entered while no StudioScene was present, keyed by seat; CreateCacheRoomPlayer
    /// builds and clears them. Dictionary.Add throws if two cached guests share a seat.
    /// </summary>
    private static Dictionary<int, StudioPlayerInfo> mCachePlayer = new Dictionary<int, StudioPlayerInfo>();
    /// <summary>
    /// Filled by SerializeStudio, consumed and then cleared by CreateStudioNPC.
    /// </summary>
    private static List<StudioPlayerInfo> mCacheNPC = new List<StudioPlayerInfo>();

    /// <summary>
    /// Raised by ResetMulitCamera on every state change, join, leave and animation switch.
    /// </summary>
    public static event CallBack CallBackEvent;

    /// <summary>
    /// m_RoleScale accumulates SetPlayerScale deltas and is kept between m_MinScale and m_MaxScale,
    /// 0.5 to 2.5.
    /// </summary>
    static float m_RoleScale = 1.0f;
    static float m_MinScale = 0.5f;
    static float m_MaxScale = 2.5f;

    /// <summary>
    /// Rebuilds the roster from a server message: guests first, in message order, then NPCs, then
    /// the Star seat swap. Only logic players are created here; physics come later from
    /// CreateStudioPlayer and CreateStudioNPC.
    /// </summary>
    public static void SerializeStudio(StudioMsgInfo studioMsgInfo) {
        mStudioPlayerDic.Clear();

        m_StudioId = studioMsgInfo.m_nStudioId;
        m_StudioName = studioMsgInfo.m_strStudioName;
        m_StudioType = (StudioType)studioMsgInfo.m_nStudioType;
        m_StudioTimeRemain = studioMsgInfo.m_nStudioTimeRemain;
        m_StudioCurtainID = studioMsgInfo.m_StudioCurtainID;
        // The dictionary is empty at this point, so the property's re-layering touches no guest.
        StudioState = StudioState.Free;

        foreach (StudioMsgPlayer msgPlayer in studioMsgInfo.m_GuestList) {
            StudioPlayerInfo info = new StudioPlayerInfo();
            info.m_nRoleId = msgPlayer.m_nRoleId;
            info.m_strRoleName = msgPlayer.m_strRoleName;
            info.m_Position = msgPlayer.m_nPos;
            info.m_bHost = msgPlayer.m_bHost;
            info.m_State = msgPlayer.m_State;
            info.m_bIsVip = msgPlayer.m_bIsVip;
            info.m_VipLevel = msgPlayer.m_VipLevel;
            AddStudioPlayer(info);

            NewPlayer player = null;
            // A role id of 0 never counts as the local player. Once m_Me is this entry, the
            // existing MainPlayer is reused instead of a new logic player, and it stays out of
            // m_StudioPlayer.
            if (info.m_nRoleId > 0 && info.m_nRoleId == NewPlayer.MainPlayer.RoleAttr.RoleID) {
                m_Me = mStudioPlayerDic[info.m_nRoleId];    
            }
            if (m_Me == info) {
                player = NewPlayer.MainPlayer;
            } else {
                player = NewPlayer.CreateLogic(msgPlayer.GetBriefAttr(), true, msgPlayer.m_ItemPacket, msgPlayer.m_GenePacket);
                m_StudioPlayer.Add(player);
            }
            info.m_Player = player;
        }
        foreach (ushort actionID in studioMsgInfo.m_OwnedGroupAction) {
            AddOwnedGroupAction(actionID);
        }

        mCacheNPC.Clear();
        int count = studioMsgInfo.m_NPCList.Count;
        for (int i = 0; i < count; i++) {
            StudioMsgNPCInfo msgNPC = studioMsgInfo.m_NPCList[i];
            StudioPlayerInfo info = new StudioPlayerInfo();
            info.SetCloths(msgNPC.m_strFace, msgNPC.m_strHair, msgNPC.m_strCloth, msgNPC.m_strGloves, msgNPC.m_strHeadwear,
                msgNPC.m_strRighthand, msgNPC.m_strLefthand, msgNPC.m_strShoes, msgNPC.m_strShoulders, msgNPC.m_strSuit, msgNPC.m_strLeg);
            // NPC ids are their index in m_NPCList, 0, 1, 2 and so on; AddStudioPlayer replaces
            // any entry already under that key.
            info.m_nRoleId = (uint)i;
            info.m_strRoleName = msgNPC.m_strName;
            info.m_bHost = false;
            // Seat is the roster size before insertion: with three guests the first NPC sits at 3
            // and the next at 4.
            info.m_Position = (byte)mStudioPlayerDic.Count;
            info.m_PlayerType = StudioPlayerType.NPC;
            BriefAttr attr = msgNPC.GetBriefAttr();
            attr.m_nRoleID = (uint)i;
            info.m_Player = NewPlayer.CreateLogic(attr, true, null, null);
            AddStudioPlayer(info);

            mCacheNPC.Add(info);
        }

        // In Star studios a local player whose IsBoy is true takes seat 1 and hands seat 0 to the
        // first NPC with IsBoy false; otherwise seats stay as assigned.
        if (m_StudioType == StudioType.Star && m_Me != null) {
            bool hostSex = m_Me.m_Player.RoleAttr.IsBoy;
            if (hostSex) {
                StudioPlayerInfo info = GetFirstOppositeSexNPC(hostSex);
                if (info != null) {
                    m_Me.m_Position = 1;
                    info.m_Position = 0;
                }
            }
        }
    }

    /// <summary>
    /// Walks the dictionary in enumeration order and returns the first NPC whose IsBoy differs from
    /// hostSex, or null if there is none.
    /// </summary>
    private static StudioPlayerInfo GetFirstOppositeSexNPC(bool hostSex) {
        foreach (var KVP in mStudioPlayerDic) {
            if (KVP.Value.m_PlayerType == StudioPlayerType.NPC && KVP.Value.m_Player.RoleAttr.IsBoy != hostSex) {
                return KVP.Value;
            }
        }
        return null;
    }

    /// <summary>
    /// Builds physics for all non-main guests in parallel: after one initial frame, each frame
    /// advances every pending iterator once and drops those whose MoveNext returns false, until
    /// none remain. Values yielded by the inner iterators are ignored.
    /// </summary>
    public static IEnumerator CreateStudioPlayer() {
        List<IEnumerator> createlist = new List<IEnumerator>();
        foreach(NewPlayer player in m_StudioPlayer) {
            if (!player.IsMainRole) {
                IEnumerator itor = player.CreatePhysics(true, PhysicsType.Player);
                createlist.Add(itor);
            }
        }
        while (createlist.Count != 0) {
            yield return null;
            for(int i = 0; i < createlist.Count; i++) {
                if (!createlist[i].MoveNext()) {
                    createlist.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// Unlike CreateStudioPlayer, NPCs are built one after another, one MoveNext per frame, using
    /// the clothes stored by SetCloths; the NPC cache is emptied at the end.
    /// </summary>
    public static IEnumerator CreateStudioNPC() {
        foreach (StudioPlayerInfo playerInfo in mCacheNPC) {
            NewPlayer player = playerInfo.m_Player;
            if (player != null && !player.IsMainRole) {
                IEnumerator itor = player.CreatePhysics(true, playerInfo.m_Cloths);
                while (itor.MoveNext()) {
                    yield return null;
                }
            }
        }
        mCacheNPC.Clear();
    }

    /// <summary>
    /// Adds a guest who joins an existing studio and chooses its seat; the camera is reset
    /// afterwards even when no player could be created.
    /// </summary>
    public static void EnterStudioPlayer(StudioMsgPlayer msgPlayer) {
		// Drops the newcomer when five or more entries, NPCs included, are already seated.
		if(mStudioPlayerDic.Count > 4) return;
        NewPlayer player = NewPlayer.CreateLogic(msgPlayer.GetBriefAttr(), true, msgPlayer.m_ItemPacket, msgPlayer.m_GenePacket);
        if (player != null) {
            StudioPlayerInfo info = new StudioPlayerInfo();
            info.m_nRoleId = msgPlayer.m_nRoleId;
            info.m_strRoleName = msgPlayer.m_strRoleName;
            info.m_bHost = msgPlayer.m_bHost;
            info.m_Player = player;
            info.m_State = msgPlayer.m_State;
            info.m_bIsVip = msgPlayer.m_bIsVip;
            info.m_VipLevel = msgPlayer.m_VipLevel;
            // A host always sits at 0. Otherwise the seat is the roster size, plus one when no
            // host is present: host and one guest seated gives seat 2; a lone guest at 1 with no
            // host also gives 2.
            if (info.m_bHost)
            {
                info.m_Position = 0;
            }
            else
            {
                if (HostInStudio()) {
                    info.m_Position = (byte)mStudioPlayerDic.Count;
                } else {
                    info.m_Position = (byte)(mStudioPlayerDic.Count + 1);  // 房主位置是0
                }
            }
            MainLogic.AddChatHint(ChatChannel.System, SystemTips.GetTipsContent("Studio_TipEnterStudioPlayer", new string[]{string.Empty, info.m_strRoleName}));
            
            AddStudioPlayer(info);

            // With a StudioScene loaded the guest is shown and its physics started at once;
            // otherwise it waits in mCachePlayer for CreateCacheRoomPlayer.
            if (CSceneBehaviour.Current != null) {
                StudioScene sg = CSceneBehaviour.Current.gameObject.GetComponent<StudioScene>();
                if (sg != null) {
                    sg.NewPlayerEnter(info, true);
                    MainGame.maingame.StartCoroutine(player.CreatePhysics(true, PhysicsType.Player));
                }
                else {
                    mCachePlayer.Add((int)info.m_Position, info);
                }
            }
            else {
                mCachePlayer.Add((int)info.m_Position, info);
            }
        }
        ResetMulitCamera();
    }
    /// <summary>
    /// Needs CSceneBehaviour.Current to be set. Physics are started for each cached guest even
    /// without a StudioScene, though only a StudioScene is told about the entry; the cache is
    /// emptied afterwards.
    /// </summary>
    public static void CreateCacheRoomPlayer() {
        foreach (var KVP in mCachePlayer) {
            NewPlayer player = KVP.Value.m_Player;
            StudioScene sg = CSceneBehaviour.Current.gameObject.GetComponent<StudioScene>();
            if (sg != null)
            {
                sg.NewPlayerEnter(KVP.Value, true);				
            }
			MainGame.maingame.StartCoroutine(player.CreatePhysics(true, PhysicsType.Player));
        }
        mCachePlayer.Clear();
    }

    /// <summary>
    /// Handles a departure once any studio creation has finished, waiting frame by frame until
    /// then.
    /// </summary>
    public static IEnumerator OutStudioPlayer(uint roleId) {
        while (m_IsCreatingStudio) {
            yield return null;
        }

        // A departure of the local player changes no roster entry; only the group animation replay
        // and camera reset below still run.
        if (roleId != NewPlayer.MainPlayer.RoleAttr.RoleID)
        {
            StudioPlayerInfo info = GetStudioPlayer(roleId);
            if (info != null)
            {
                MainLogic.AddChatHint(ChatChannel.System, SystemTips.GetTipsContent("Studio_TipOutStudioPlayer", new string[]{string.Empty, info.m_strRoleName}));
                // Renumbering runs before removal; the leaver's own seat equals pos, so only
                // higher seats shift. Guests at 1, 2 and 3, the one at 1 leaves: the others become
                // 1 and 2.
                RefreshPlayerPos(info.m_Position, info.m_bHost);
                NewPlayer player = info.m_Player;
                if (player != null)
                {
                    RemoveStudioPlayer(roleId);
                    MainGame.maingame.StartCoroutine(player.DestroyPlayer());
                }
            }

            ChangePlayerPosition(StudioState);
        }

        // The replay builds clip names from the renumbered seats, so each remaining player gets
        // the part for its new position.
        if (m_StudioBegin) {
            MainGame.maingame.StartCoroutine(PlayGroupAnimation(mGroupActionIndex));
        }
        ResetMulitCamera();
    }

    /// <summary>
    /// Decrements every seat above pos. A leaving host shifts nothing, so seat 0 stays free for a
    /// host, matching the plus-one rule in EnterStudioPlayer.
    /// </summary>
    private static void RefreshPlayerPos(byte pos, bool isHost)
    {
        if (!isHost)
        {
            foreach (StudioPlayerInfo curInfo in mStudioPlayerDic.Values)
            {
                byte newPos = curInfo.m_Position;
                if (newPos > pos)
                {
                    curInfo.m_Position--;
                }
            }
        }
    }

    /// <summary>
    /// Stores the choice and toggles the title object of every seated player that has one.
    /// </summary>
    public static void ShowPlayerTitles(bool bShow) {
        m_ShowTitle = bShow;

        foreach (StudioPlayerInfo info in mStudioPlayerDic.Values) {
            NewPlayer player = info.m_Player;
            if (player != null && player.RoleTitle != null) {
                player.RoleTitle.gameObject.SetActive(bShow);
            }
        }
    }

    /// <summary>
    /// Reacts to a change of StudioState or the local ready flag. The host plays single animations
    /// while Free, a guest while its m_State is 0; otherwise single animations are removed. Needs
    /// m_Me.
    /// </summary>
    public static void SwitchState() {
        bool playSingle = true;
        if (m_Me.m_bHost) {
            playSingle = StudioState == StudioState.Free ? true : false;
        }
        else {
            playSingle = m_Me.m_State == 0 ? true : false;
        }
        if (playSingle) {
            ChangePlayerPosition(StudioState);
            MainGame.maingame.StartCoroutine(LoadSingleAnimation());
        } else {
            LoadingControl.ShowLoading(true);
            RemoveSingleAction();
            LoadingControl.ShowLoading(false);
        }

        // Reads m_StudioBegin before it is overwritten below, to catch the move from a started
        // session back to Free and drop any group action.
        if (StudioState == StudioState.Free && m_StudioBegin) {
            if (mGroupActionIndex != 0) {
                RemoveGroupAction();
                PlayerDefaultAnimation();
            }
            ChangePlayerPosition(StudioState);
        }

        bool begin = StudioState == StudioState.Ready ? true : false;
        m_StudioBegin = begin;
    }

    /// <summary>
    /// Replays the stored group action, if any, for example after coming back to the studio view.
    /// </summary>
    public static void ReturnToStudio() {
        if (mGroupActionIndex != 0)
        {
            MainGame.maingame.StartCoroutine(PlayGroupAnimation(mGroupActionIndex));
        }
    }

    /// <summary>
    /// Does nothing without a StudioScene. Seats use plain positions when Free or with no group
    /// action, and group action positions otherwise.
    /// </summary>
    public static void ChangePlayerPosition(StudioState state) {
        StudioScene studioGround = null;
        if (CSceneBehaviour.Current != null) {
            studioGround = CSceneBehaviour.Current.gameObject.GetComponent<StudioScene>();
        }
        if (studioGround != null) {
            if (state == StudioState.Free || mGroupActionIndex == 0) {
                studioGround.ResetPlayerPostion();
            }
            else {
                studioGround.PlayGroupActionPostion();
            }
        }
    }

    /// <summary>
    /// Swaps group animations for the single set; each MoveNext of the loader gets one frame behind
    /// a loading indicator.
    /// </summary>
    public static IEnumerator LoadSingleAnimation() {
        LoadingControl.ShowLoading(true);
        RemoveGroupAction();
        List<string> singleAction = StaticData.StudioInfoMgr.GetSingleActionList();
        IEnumerator itor = AnimationLoader.LoadStudioSceneSingleAnimation(singleAction);
        while (itor.MoveNext()) {
            yield return null;
        }
        AddSingleAction();
        // Clears the group index after the group set is removed, so later ChangePlayerPosition
        // calls use plain seats.
        if (mGroupActionIndex != 0) {
            PlayerDefaultAnimation();
            mGroupActionIndex = 0;
        }
        LoadingControl.ShowLoading(false);
        SetAllGuestLayer();
        // Yields once more so the camera reset follows the layer change by a step.
        yield return 2;
        ResetMulitCamera();
    }

    /// <summary>
    /// Returns every seated player that has a PlayerStudioStyle to its default animation.
    /// </summary>
    static void PlayerDefaultAnimation() {
        foreach (StudioPlayerInfo info in mStudioPlayerDic.Values) {
            if (info != null) {
                PlayerStudioStyle playerStyle = info.CurrentStudioStyle;
                if (playerStyle != null) {
                    playerStyle.PlayerDefaultAnimation();
                }
            }
        }
    }

    /// <summary>
    /// Each seated player gets a clip named by its gender prefix plus the name for this index and
    /// its seat; a boy in seat 2 gets StudioMultiBoy followed by the name for index and 2.
    /// </summary>
    public static IEnumerator PlayGroupAnimation(byte index) {
        RemoveGroupAction();
        List<string> groupActions = new List<string>();
        var roleInfos = GetStudioPlayers();
        foreach (var KVP in roleInfos) {
            string gender = KVP.Value.m_Player.RoleAttr.IsBoy ? AnimationLoader.StudioMultiBoy : AnimationLoader.StudioMultiGirl;
            string clipName = gender + StaticData.StudioInfoMgr.GetGroupActionNameByPos(index, KVP.Value.m_Position);
            groupActions.Add(clipName);
        }
        IEnumerator itor = AnimationLoader.LoadStudioSceneGroupAnimation(groupActions);
        while (itor.MoveNext()) {
            yield return null;
        }
        // The index is stored before ChangePlayerPosition, which uses group positions only when it
        // is non-zero and the state is not Free.
        mGroupActionIndex = index;
        ChangePlayerPosition(StudioState);
        AddGroupAction(index);
        ChangeGroupAction(index);

        yield return 2;
        ResetMulitCamera();
    }

    /// <summary>
    /// Steps individual animations, one yield between players, for Star NPCs and then for the local
    /// player.
    /// </summary>
    public static IEnumerator ChangeIndividualAction() {
        if (m_StudioType == StudioType.Star) {
            foreach (StudioPlayerInfo npcInfo in mStudioPlayerDic.Values) {
                if (npcInfo != null && npcInfo.m_PlayerType == StudioPlayerType.NPC) {
                    // Each NPC gets a copy of the shared index, so NPCs follow the local player's
                    // current step and only the call below advances mIndividualIndex.
                    byte index = mIndividualIndex;
                    PlayerStudioStyle playerStyle = npcInfo.CurrentStudioStyle;
                    if (playerStyle != null) {
                        playerStyle.PlayNextAnimation(ref index);
                    }
                    yield return 2;
                }
            }
        }
        if (m_Me != null) {
            PlayerStudioStyle playerStyle = m_Me.CurrentStudioStyle;
            if (playerStyle != null) {
                playerStyle.PlayNextAnimation(ref mIndividualIndex);
            }

            yield return 2;
            ResetMulitCamera();
        }
    }

    /// <summary>
    /// Starts the given group animation on every seated player with a PlayerStudioStyle, passing
    /// its seat record and the studio type.
    /// </summary>
    public static void ChangeGroupAction(byte mIndex) {
        foreach (StudioPlayerInfo info in mStudioPlayerDic.Values) {
            if (info != null) {
                PlayerStudioStyle playerStyle = info.CurrentStudioStyle;
                if (playerStyle != null) {
                    playerStyle.PlayerGroupAnimation(mIndex, info, m_StudioType);
                }
            }
        }
    }

    /// <summary>
    /// Registers the given group animation with every seated player's PlayerStudioStyle;
    /// PlayGroupAnimation calls this before ChangeGroupAction.
    /// </summary>
    public static void AddGroupAction(byte index) {
        foreach (StudioPlayerInfo info in mStudioPlayerDic.Values) {
            if (info != null) {
                PlayerStudioStyle playerStyle = info.CurrentStudioStyle;
                if (playerStyle != null) {
                    playerStyle.AddGroupAnimation(index, info, m_StudioType);
                }
            }
        }
    }

    /// <summary>
    /// Removes individual animations from every player, including those that never had them added.
    /// </summary>
    static void RemoveSingleAction() {
        foreach (StudioPlayerInfo info in mStudioPlayerDic.Values) {
            if (info != null) {
                PlayerStudioStyle playerStyle = info.CurrentStudioStyle;
                if (playerStyle != null) {
                    playerStyle.RemoveIndividualAnimation();
                }
            }
        }
    }

    /// <summary>
    /// Removes group animations from every player; callers run it before loading a new set.
    /// </summary>
    static void RemoveGroupAction() {
        foreach (StudioPlayerInfo info in mStudioPlayerDic.Values) {
            if (info != null) {
                PlayerStudioStyle playerStyle = info.CurrentStudioStyle;
                if (playerStyle != null) {
                    playerStyle.RemoveGroupAnimation();
                }
            }
        }
    }

    /// <summary>
    /// The local player's style is used without a null check, so m_Me and its PlayerStudioStyle
    /// must exist. Other guests get no individual animation here; Star NPCs do.
    /// </summary>
    public static void AddSingleAction() {
        PlayerStudioStyle player = m_Me.CurrentStudioStyle;
        player.AddIndividualAnimation();
        if (m_StudioType == StudioType.Star) {
            foreach (StudioPlayerInfo npc in mStudioPlayerDic.Values) {
                if (npc.m_PlayerType == StudioPlayerType.NPC) {
                    PlayerStudioStyle npcStyle = npc.CurrentStudioStyle;
                    if (npcStyle != null) {
                        npcStyle.AddIndividualAnimation();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Both curtain overloads do nothing without a StudioScene; this one moves to the next curtain
    /// in sequence for the studio type.
    /// </summary>
    public static void ChangeCurtain() {
        StudioScene studioGround = null;
        if (CSceneBehaviour.Current != null) {
            studioGround = CSceneBehaviour.Current.gameObject.GetComponent<StudioScene>();
        }
        if (studioGround != null) {
            studioGround.ToSequenceCurtain(m_StudioType);
        }
    }

    public static void ChangeCurtain(byte index) {
        StudioScene studioGround = null;
        if (CSceneBehaviour.Current != null) {
            studioGround = CSceneBehaviour.Current.gameObject.GetComponent<StudioScene>();
        }
        if (studioGround != null) {
            studioGround.ChangeCurtain(m_StudioType, index);
        }
    }

    /// <summary>
    /// Returns 0 when no StudioScene is loaded.
    /// </summary>
    public static ushort GetNextCurtainID() {
        StudioScene studioGround = null;
        if (CSceneBehaviour.Current != null) {
            studioGround = CSceneBehaviour.Current.gameObject.GetComponent<StudioScene>();
        }
        if (studioGround != null) {
            return studioGround.GetNextCurtainID();
        }
        return 0;
    }

    /// <summary>
    /// Builds the return-to-world data before the studio state is torn down, then steps BackToWorld
    /// one MoveNext per frame.
    /// </summary>
    public static IEnumerator QuitStudio() {
        while (m_IsCreatingStudio) {
            yield return null;
        }
        BackToWorldData dataBTW = new BackToWorldData();
        dataBTW.m_strTips = RoomData.QuitTips();
        DestroyStudio();
        IEnumerator itor = MainLogic.BackToWorld(UIFlag.UI_Studio_Create, dataBTW);
        while (itor.MoveNext())
        { yield return null; }	
    }

    /// <summary>
    /// False for unknown role ids as well as for non-hosts.
    /// </summary>
    public static bool IsHost(uint roleId) {
        bool isHost = false;
        StudioPlayerInfo info = GetStudioPlayer(roleId);
        if (info != null) {
            isHost = info.m_bHost;
        }
        return isHost;
    }

    /// <summary>
    /// Resets id, name, type, m_Me, begin flag and individual index; m_StudioState,
    /// mGroupActionIndex, mCachePlayer and the scale keep their values.
    /// </summary>
    public static void DestroyStudio() {
        m_StudioId = 0;
        m_StudioName = string.Empty;
        m_Me = null;
        mIndividualIndex = 0;
        m_StudioBegin = false;
        m_StudioType = StudioType.None;

        foreach (uint key in mStudioPlayerDic.Keys) {
            StudioPlayerInfo info = mStudioPlayerDic[key];
            NewPlayer player = info.m_Player;
            if (info != null && player != null) {
                // The local player survives the studio: its title is shown again and its transform
                // reset, scale 1 with 1.058 for boys.
                if (player.IsMainRole) {
                    player.RoleTitle.gameObject.SetActive(true);
                    player.transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
                    player.transform.position = Vector3.zero;
                    player.transform.localScale = Vector3.one;
                    if (player.RoleAttr.IsBoy) {
                        player.transform.localScale = Vector3.one * 1.058f;
                    }
                }
                else {
                    info = null;
                    // Destruction runs as a coroutine, so it may finish after the collections
                    // below are cleared.
                    MainGame.maingame.StartCoroutine(player.DestroyPlayer());
                }
            }
        }

        m_StudioPlayer.Clear();
        mStudioPlayerDic.Clear();
        m_OwnedGroupAction.Clear();
        mCacheNPC.Clear();
    }

    /// <summary>
    /// Null when the role id is not seated.
    /// </summary>
    public static StudioPlayerInfo GetStudioPlayer(uint roleId) {
        if (mStudioPlayerDic.ContainsKey(roleId)) {
            return mStudioPlayerDic[roleId];
        }
        return null;
    }
    /// <summary>
    /// Scans all entries, so when several share a seat the last one in enumeration order wins; null
    /// when the seat is empty.
    /// </summary>
    public static StudioPlayerInfo GetPlayerInfoByPos(byte pos) {
        StudioPlayerInfo info = null;
        foreach (var KVP in mStudioPlayerDic) {
            if (KVP.Value.m_Position == pos) {
                info = KVP.Value;
            }
        }
        return info;
    }

    /// <summary>
    /// Returns the live dictionary itself; changes made by callers alter the roster.
    /// </summary>
    public static Dictionary<uint, StudioPlayerInfo> GetStudioPlayers() {
        return mStudioPlayerDic;
    }
    /// <summary>
    /// Every seated entry except the local player, NPCs included, sorted by seat. Needs m_Me when
    /// the roster is non-empty, and SortedDictionary.Add throws if two entries share a seat.
    /// </summary>
    public static SortedDictionary<byte, StudioPlayerInfo> GetStudioGuestsPos() {
        SortedDictionary<byte, StudioPlayerInfo> dic = new SortedDictionary<byte, StudioPlayerInfo>();
        foreach (StudioPlayerInfo info in mStudioPlayerDic.Values) {
            if (info.m_nRoleId != m_Me.m_nRoleId) {
                dic.Add(info.m_Position, info);
            }
        }
        return dic;
    }

    /// <summary>
    /// Replaces any entry already under the same role id instead of throwing.
    /// </summary>
    static void AddStudioPlayer(StudioPlayerInfo info) {
        if (mStudioPlayerDic.ContainsKey(info.m_nRoleId)) {
            mStudioPlayerDic.Remove(info.m_nRoleId);
        }
        mStudioPlayerDic.Add(info.m_nRoleId, info);
    }
    static void RemoveStudioPlayer(uint roleId) {
        mStudioPlayerDic.Remove(roleId);
    }
    /// <summary>
    /// State 0 is unready and anything else ready. Only the host gets the chat notice; the state is
    /// stored for any seated role id.
    /// </summary>
    public static void UpdatePlayerState(uint roleId, byte state) {
        StudioPlayerInfo info = GetStudioPlayer(roleId);
        if (info != null) {
            if (m_Me.m_bHost) {
                string desc = string.Empty;
                if (state == 0) {
                    desc = "Studio_TipCancelPrepareStudioPlayer";
                }
                else {
                    desc = "Studio_TipPrepareStudioPlayer";
                }
                MainLogic.AddChatHint(ChatChannel.System,SystemTips.GetTipsContent(desc, new string[]{string.Empty, info.m_strRoleName}));
            }
            info.m_State = state;
        }
    }
    /// <summary>
    /// True when every entry but the local player, NPCs included, has m_State 1; also true when
    /// there are none.
    /// </summary>
    public static bool AllReady() {
        bool init = true;
        foreach (var KVP in GetStudioGuestsPos()) {
            init &= KVP.Value.m_State == 1;
        }
        return init;
    }

    static bool HostInStudio() {
        foreach (StudioPlayerInfo info in mStudioPlayerDic.Values) {
            if (info.m_bHost) {
                return true;
            }
        }
        return false;
    }

    public static bool HasGroupAction(ushort groupAcitonId) {
        return m_OwnedGroupAction.Contains(groupAcitonId);
    }
    /// <summary>
    /// Keeps the list free of duplicates; a linear search per call.
    /// </summary>
    public static void AddOwnedGroupAction(ushort groupActionId) {
        if (!HasGroupAction(groupActionId)) {
            m_OwnedGroupAction.Add(groupActionId);
        }
    }

    /// <summary>
    /// Notifies camera listeners, then returns body scale to 1.0 via a zero-delta SetPlayerScale.
    /// </summary>
    public static void ResetMulitCamera() {
        if (CallBackEvent != null) {
            CallBackEvent();
        }
        m_RoleScale = 1.0f;
        SetPlayerScale(0);
    }

    /// <summary>
    /// Applies the current state's layers to every seated entry except the local player.
    /// </summary>
    public static void SetAllGuestLayer() {
        foreach (var KVP in GetStudioGuestsPos()) {
            SetGuestLayer(KVP.Value.m_Player);
        }
    }

    /// <summary>
    /// Skips null and the main player. Ready moves the body and title from the StudioPlayer layers
    /// to the Player layers and enables the pivot; any other state reverses that, zeros the title
    /// parent's local transform and disables the pivot.
    /// </summary>
    static void SetGuestLayer(NewPlayer player) {
        if (player == null || player == NewPlayer.MainPlayer) {
            return;
        }

        if (m_StudioState == StudioState.Ready) {
            GlobalFunc.SetLayer(player.gameObject, GameLayer.Player, true, GameLayer.StudioPlayer);
            GlobalFunc.SetLayer(player.RoleTitle.gameObject, GameLayer.Player_Title, true, GameLayer.StudioPlayer_Title);
            player.SetCurrentLayer(GameLayer.Player);
            player.RolePivot.enabled = true;
        } else {
            GlobalFunc.SetLayer(player.gameObject, GameLayer.StudioPlayer, true, GameLayer.Player);
            GlobalFunc.SetLayer(player.RoleTitle.gameObject, GameLayer.StudioPlayer_Title, true, GameLayer.Player_Title);
            player.SetCurrentLayer(GameLayer.StudioPlayer);
            player.RoleTitle.transform.parent.localPosition = Vector3.zero;
            player.RoleTitle.transform.parent.localRotation = Quaternion.Euler(Vector3.zero);
            player.RolePivot.enabled = false;
        }
    }

    /// <summary>
    /// Adds the delta and clamps: 2.3 plus 0.5 gives 2.8, stored as 2.5. Outside Ready only the
    /// local player is scaled; in Ready every seated entry is, each needing a player.
    /// </summary>
    public static void SetPlayerScale(float scale) {
        m_RoleScale += scale;
        m_RoleScale = Mathf.Clamp(m_RoleScale, m_MinScale, m_MaxScale);
        if (m_StudioState != StudioState.Ready) {
            if (m_Me != null) {
                m_Me.m_Player.SetBodyScale(m_RoleScale);
            }
        }
        else {
            foreach (var KVP in mStudioPlayerDic) {
                if (KVP.Value != null) {
                    KVP.Value.m_Player.SetBodyScale(m_RoleScale);
                }
            }
        }
    }
}

/// <summary>
/// Seat record shared by guests and NPCs.
/// </summary>
public class StudioPlayerInfo {
    public uint m_nRoleId;
    public byte m_Position;
    public string m_strRoleName = string.Empty;
    public bool m_bHost;
    /// <summary>
    /// 0 means not ready and 1 ready, as read by AllReady and SwitchState.
    /// </summary>
    public byte m_State;
    public bool m_bIsVip;
    public ushort m_VipLevel;
    public StudioPlayerType m_PlayerType;
    public NewPlayer m_Player;
    /// <summary>
    /// Filled only by SetCloths, which is called for NPCs; CreateStudioNPC passes it to
    /// CreatePhysics.
    /// </summary>
    public Dictionary<ItemCloth_Type, string> m_Cloths = new Dictionary<ItemCloth_Type, string>();
    /// <summary>
    /// Looks the component up on every access; null when there is no player.
    /// </summary>
    public PlayerStudioStyle CurrentStudioStyle {
        get {
            if (m_Player != null) {
                return m_Player.GetComponent<PlayerStudioStyle>();
            }
            return null;
        }
    }

    /// <summary>
    /// Rebuilds the map from scratch, keeping only non-empty slots, so each slot type appears at
    /// most once.
    /// </summary>
    public void SetCloths(string face, string hair, string cloth, string gloves, string headwear, string righthand, string leftHand,
        string shoes, string shoulders, string suit, string leg) {
        m_Cloths.Clear();
        if (!string.IsNullOrEmpty(face)) {
            m_Cloths.Add(ItemCloth_Type.ItemCloth_Type_Face, face);
        }
        if (!string.IsNullOrEmpty(hair)) {
            m_Cloths.Add(ItemCloth_Type.ItemCloth_Type_Hair, hair);
        }
        if (!string.IsNullOrEmpty(cloth)) {
            m_Cloths.Add(ItemCloth_Type.ItemCloth_Type_Body, cloth);
        }
        if (!string.IsNullOrEmpty(gloves)) {
            m_Cloths.Add(ItemCloth_Type.ItemCloth_Type_Gloves, gloves);
        }
        if (!string.IsNullOrEmpty(headwear)) {
            m_Cloths.Add(ItemCloth_Type.ItemCloth_Type_Cap, headwear);
        }
        if (!string.IsNullOrEmpty(righthand)) {
            m_Cloths.Add(ItemCloth_Type.ItemCloth_Type_RightHand, righthand);
        }
        if (!string.IsNullOrEmpty(leftHand)) {
            m_Cloths.Add(ItemCloth_Type.ItemCloth_Type_LeftHand, leftHand);
        }
        if (!string.IsNullOrEmpty(shoes)) {
            m_Cloths.Add(ItemCloth_Type.ItemCloth_Type_Feet, shoes);
        }
        if (!string.IsNullOrEmpty(shoulders)) {
            m_Cloths.Add(ItemCloth_Type.ItemCloth_Type_Shoulders, shoulders);
        }
        if (!string.IsNullOrEmpty(suit)) {
            m_Cloths.Add(ItemCloth_Type.ItemCloth_Type_Suit, suit);
        }
        if (!string.IsNullOrEmpty(leg)) {
            m_Cloths.Add(ItemCloth_Type.ItemCloth_Type_Leg, leg);
        }
    }
}

/// <summary>
/// Holds the current line and the server line list in static fields.
/// </summary>
public class SwitchLineData {
    public static int m_CurrentLineID = 0;
    public static string m_CurrentLineName;

    public static List<CGameServerInfo> m_GameServerInfoList = new List<CGameServerInfo>();

    /// <summary>
    /// Stores the chosen line and whether it supports audition play.
    /// </summary>
    public static void SetCurrentLine(int nID, string strName, bool enableAudition) {
        m_CurrentLineID = nID;
        m_CurrentLineName = strName;
        m_IsEnableAudition = enableAudition;
    }
    /// <summary>
    /// Copies the first m_nCount entries into new objects, so the list owns its own copies, then
    /// sorts them by line id ascending.
    /// </summary>
    public static void SetGameServerInfosList(GameMsg_Account_S2C_GetGameServersInfoRes msg) {
        m_CurrentLineID = msg.m_nCurLine;
        m_GameServerInfoList.Clear();
        for (int i = 0; i < msg.m_nCount; i++) {
            CGameServerInfo info = msg.m_listGameServersInfo[i];
            CGameServerInfo serverInfo = new CGameServerInfo();
            serverInfo.m_nLineId = info.m_nLineId;
            serverInfo.m_strServerName = info.m_strServerName;
            serverInfo.m_nOnlinePlayersNum = info.m_nOnlinePlayersNum;
            serverInfo.m_nLimitNum = info.m_nLimitNum;
            serverInfo.m_nServerType = info.m_nServerType;
            serverInfo.m_bIsAuditionLine = info.m_bIsAuditionLine;
            m_GameServerInfoList.Add(serverInfo);
        }
        m_GameServerInfoList.Sort(LineSort);
    }
    /// <summary>
    /// Orders by ascending line id via subtraction.
    /// </summary>
    static int LineSort(CGameServerInfo x, CGameServerInfo y) {
        return x.m_nLineId - y.m_nLineId;
    }
    public static List<CGameServerInfo> GetGameServerList() {
        List<CGameServerInfo> serverLines = new List<CGameServerInfo>();
        List<CGameServerInfo> typeOneLines = new List<CGameServerInfo>();
        List<CGameServerInfo> otherLines = new List<CGameServerInfo>();

        foreach (CGameServerInfo info in m_GameServerInfoList) {
            if (info.m_nServerType == 1) {
                typeOneLines.Add(info);
            } else {
                otherLines.Add(info);
            }
        }

        if (GlobalValue.s_PackageType == Package_Type.New) {
            serverLines.AddRange(typeOneLines);
            serverLines.AddRange(otherLines);
        } else {
            serverLines.AddRange(otherLines);
            serverLines.AddRange(typeOneLines);
        }
        return serverLines;
    }

    public static bool m_IsEnableAudition = false; //是否支持线路试玩
}
