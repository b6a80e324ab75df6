/*
 * Keeps the client's view of one dance room in static fields. One of the three Serialize methods
 * fills it from full room info, and per-event methods then keep it current as players enter,
 * leave, change seat, state or host, and as music, marks and team results arrive. Each player is a
 * RoomPlayerData that pairs the received info, a RoomPlayer and an optional NewPlayer avatar,
 * filed in the dancer, audience or operator list by RoleType. Avatars other than the main player's
 * are built by physics coroutines and torn down by DestroyPlayer coroutines run on
 * MainGame.maingame. While IsCreatingRoom is set, entering players get no physics build, and those
 * avatars are left for CreateAllRoomPlayer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Static state of the dance room the player is in (lobby, live and lantern rooms): the room, its
/// music, its positions and players with their avatars, and the marks of the running match. Only
/// one room is held at a time; DestroyRoom clears it.
/// </summary>
public class RoomData
{
    /// <summary>
    /// Number of slots in each position-state array. Reads outside 0..3 give Close, and writes
    /// outside that range are dropped.
    /// </summary>
    private const int s_PosCount = 4;

    public static uint RoomID = 0;
    public static string RoomName = string.Empty;
    public static string RoomPwd = string.Empty;
    public static bool HasPwd = false;
    public static CreateRoomType RoomType = CreateRoomType.Normal;
    public static byte RoomColor = 0;
    public static RoomDanceMode DanceMode = RoomDanceMode.SINGLE;
    public static LiveRoomStatus RoomStatus = LiveRoomStatus.Idle;
    /// <summary>
    /// The local player's role type. It comes from live or lantern room info, and AddPlayer,
    /// ChangeType and UpdateLiveRoomPlayer overwrite it whenever the local player is filed or
    /// moved.
    /// </summary>
    public static RoleRoomType SelfRoomType = RoleRoomType.None;
    public static bool OpenVote = false;
    public static bool UseDefaultCloth = false;
    public static bool InAuditionMode = false;

    /// <summary>
    /// The room's selected scene and music. The PlaySong fields below are what PrepareRoom sets for
    /// the match actually being started; only a chooseMusic prepare copies into these.
    /// </summary>
    public static byte ChoosedScene = 0;
    public static short ChoosedSongID = 0;
    public static SongMode ChoosedSongMode;
    public static SongLevel ChoosedSongLevel;

    public static SongMode PlaySongMode;
    public static float PlaySongBPM = 0f;
    public static string CheckKey = string.Empty;

    /// <summary>
    /// While true, entering players' avatars get no physics build and QuitRoom waits a frame at a
    /// time before acting. DestroyRoom clears it.
    /// </summary>
    public static bool IsCreatingRoom = false;
    /// <summary>
    /// Set while the match or dressing screen is open. A quit arriving then only raises HasQuit and
    /// leaves the room intact.
    /// </summary>
    public static bool HasInMatch = false;
    public static bool HasInEquip = false;
    public static bool HasQuit = false;

    /// <summary>
    /// The local player's entry, found by AddPlayer matching the main player's role id. It is null
    /// before the room is filled, after DestroyPlayers, and after the local player is removed.
    /// </summary>
    public static RoomPlayer Me = null;
    public static RewardWndParam RoomEndReward = null;
    /// <summary>
    /// SyncTeamMark replaces this list wholesale. When it is empty, IsWinnerTeam sums the dancers'
    /// own marks instead.
    /// </summary>
    public static List<RoleTeamMarkInfo> TeamMarkInfo = new List<RoleTeamMarkInfo>();
    public static uint MyAuditionScore = 0;
    public static List<LiveRoomHotInfo> DancerHotList = new List<LiveRoomHotInfo>();

    /// <summary>
    /// Each entry is filed in the list GetList picks for its RoleType, and ChangeType moves it when
    /// the type changes. Position lookups search one list, while id lookups search dancers, then
    /// audience, then operators.
    /// </summary>
    private static List<RoomPlayerData> s_DancerList = new List<RoomPlayerData>();
    private static List<RoomPlayerData> s_AudienceList = new List<RoomPlayerData>();
    private static List<RoomPlayerData> s_OperatorList = new List<RoomPlayerData>();
    /// <summary>
    /// One state per seat. Slots stay Open unless the server sends otherwise, and DestroyRoom
    /// resets them to Open.
    /// </summary>
    private static RoomPosState[] s_DancerPosState = new RoomPosState[s_PosCount];
    private static RoomPosState[] s_AudiencePosState = new RoomPosState[s_PosCount];
    private static List<HeartBeatTeamInfo> s_HeartBeatTeamList = new List<HeartBeatTeamInfo>();
    private static List<HeartBeatMarkInfo> s_HeartBeatMarkList = new List<HeartBeatMarkInfo>();
    private static List<ushort> s_MaleDefaultCloth = new List<ushort>();
    private static List<ushort> s_FemaleDefaultCloth = new List<ushort>();
    /// <summary>
    /// Why the room was left. QuitRoom sets it and QuitTips reads it. A quit during a match or
    /// dressing keeps it here so the tip can still be built later; DestroyRoom resets it to None.
    /// </summary>
    private static RoomQuitType s_QuitType = RoomQuitType.None;

    public static bool IsHost
    {
        // False whenever the local player is not in the room.
        get { return Me != null && Me.IsHost; }
    }

    public static string ChoosedSongName
    {
        get
        {
            // Gives an empty name when the music table has no entry for the id.
            CMusicInfo music = StaticData.MusicDataMgr.GetMusicByID((ushort)ChoosedSongID);
            return music != null ? music.m_strMusicName : string.Empty;
        }
    }

    public static List<RoomPlayerData> AudienceList
    {
        // Returns the live list itself, so changes made by a caller change the room's audience.
        get { return s_AudienceList; }
    }

    #region serialize
    /// <summary>
    /// Rebuilds a normal room from full info. DestroyPlayers runs first so old avatars are torn
    /// down and Me is cleared before matching starts again. Here audience members get avatars too,
    /// unlike in a live room.
    /// </summary>
    public static void Serialize(RoomWholeInfo roomInfo)
    {
        DestroyPlayers();
        RoomID = roomInfo.m_nRoomID;
        RoomName = roomInfo.m_strRoomName;
        RoomPwd = roomInfo.m_strRoomPwd;
        HasPwd = roomInfo.m_bHasPwd;
        RoomType = (CreateRoomType)roomInfo.m_nRoomType;
        RoomColor = roomInfo.m_nRoomColor;
        DanceMode = (RoomDanceMode)roomInfo.m_nTeamMode;
        ChoosedScene = roomInfo.m_nScene;
        ChoosedSongID = roomInfo.m_nMusic;
        ChoosedSongMode = (SongMode)roomInfo.m_nMode;
        ChoosedSongLevel = (SongLevel)roomInfo.m_nLevel;
        SetPosState(s_DancerPosState, roomInfo.m_szDancerPosState);
        SetPosState(s_AudiencePosState, roomInfo.m_szAudiencePosState);
        foreach (RoomPlayerInfo info in roomInfo.m_lstDancer)
        {
            AddPlayer(info, true);
        }
        foreach (RoomPlayerInfo info in roomInfo.m_lstAudience)
        {
            AddPlayer(info, true);
        }
    }

    /// <summary>
    /// Rebuilds a live room. Only dancers get avatars. Position states, password, colour and dance
    /// mode are not touched and keep their previous values.
    /// </summary>
    public static void SerializeLiveRoom(LiveRoomWholeInfo roomInfo)
    {
        DestroyPlayers();
        RoomID = roomInfo.m_nRoomID;
        RoomName = roomInfo.m_strRoomName;
        RoomType = (CreateRoomType)roomInfo.m_RoomType;
        RoomStatus = (LiveRoomStatus)roomInfo.m_RoomStatus;
        ChoosedScene = roomInfo.m_nScene;
        ChoosedSongID = roomInfo.m_nMusic;
        ChoosedSongMode = (SongMode)roomInfo.m_nMode;
        ChoosedSongLevel = (SongLevel)roomInfo.m_nLevel;
        OpenVote = roomInfo.m_bOpenVote;
        UseDefaultCloth = roomInfo.m_bUseDefaultCloth;
        // This is set before the players are added on purpose: if the local player is among them,
        // AddPlayer overwrites it with that player's own type.
        SelfRoomType = (RoleRoomType)roomInfo.m_bSelfRoomType;
        foreach (RoomPlayerInfo info in roomInfo.m_lstDancer)
        {
            AddPlayer(info, true);
        }
        foreach (RoomPlayerInfo info in roomInfo.m_lstOperator)
        {
            // The info is changed in place so the RoomPlayer built from it reads Operator, and
            // GetList files it under operators whatever type was received.
            info.m_nRoleType = (byte)RoleRoomType.Operator;
            AddPlayer(info, false);
        }
        foreach (RoomPlayerInfo info in roomInfo.m_lstAudience)
        {
            AddPlayer(info, false);
        }
    }

    /// <summary>
    /// Rebuilds a lantern room from its dancers alone. Room id, name, password and position states
    /// keep their previous values.
    /// </summary>
    public static void SerializeLanternRoom(LanternRoomInfo roomInfo)
    {
        DestroyPlayers();
        RoomType = (CreateRoomType)roomInfo.m_RoomType;
        ChoosedScene = roomInfo.m_SceneID;
        ChoosedSongID = roomInfo.m_SongID;
        ChoosedSongMode = (SongMode)roomInfo.m_Mode;
        ChoosedSongLevel = (SongLevel)roomInfo.m_Level;
        SelfRoomType = (RoleRoomType)roomInfo.m_SelfRoomType;
        DanceMode = (RoomDanceMode)roomInfo.m_DanceModeType;
        foreach (RoomPlayerInfo info in roomInfo.m_Dancer)
        {
            AddPlayer(info, true);
        }
        // Me is still null here if the local player was not among the dancers, because
        // DestroyPlayers cleared it. The room-level host flag then has nowhere to go.
        if (Me != null)
        {
            Me.IsHost = roomInfo.m_IsHost;
        }
    }

    /// <summary>
    /// Copies one byte per slot and leaves Open where src is null or too short. For example, src
    /// {2} with four slots gives slot 0 (RoomPosState)2 and slots 1 to 3 Open.
    /// </summary>
    private static void SetPosState(RoomPosState[] states, byte[] src)
    {
        for (int i = 0; i < states.Length; i++)
        {
            states[i] = (src != null && i < src.Length) ? (RoomPosState)src[i] : RoomPosState.Open;
        }
    }
    #endregion

    #region players
    /// <summary>
    /// Files the player under its room type. The local player reuses the main avatar; others get
    /// a logic avatar when withAvatar is set, whose physics CreateAllRoomPlayer builds.
    /// </summary>
    private static RoomPlayerData AddPlayer(RoomPlayerInfo info, bool withAvatar)
    {
        RoomPlayerData data = new RoomPlayerData();
        data.mPlayerInfo = info;
        data.mRoomPlayer = new RoomPlayer(info);
        // A role id of 0 never counts as the local player. A match makes this entry share the main
        // player's avatar instead of building one.
        if (info.m_nRoleID > 0 && info.m_nRoleID == NewPlayer.MainPlayer.RoleAttr.RoleID)
        {
            Me = data.mRoomPlayer;
            SelfRoomType = Me.RoleType;
            data.mNewPlayer = NewPlayer.MainPlayer;
        }
        else if (withAvatar)
        {
            data.mNewPlayer = NewPlayer.CreateLogic(info.GetBriefAttr(), true, info.m_ItemPacket, info.m_GenePacket);
        }
        // Filed by the type the RoomPlayer read from info. Any type other than Audience or
        // Operator lands in the dancer list.
        GetList(data.mRoomPlayer.RoleType).Add(data);
        return data;
    }

    /// <summary>
    /// None and every type other than Audience and Operator map to the dancer list.
    /// </summary>
    private static List<RoomPlayerData> GetList(RoleRoomType type)
    {
        if (type == RoleRoomType.Audience)
        {
            return s_AudienceList;
        }
        if (type == RoleRoomType.Operator)
        {
            return s_OperatorList;
        }
        return s_DancerList;
    }

    /// <summary>
    /// Searches only the list for type, so dancer and audience seat numbers are separate. The first
    /// entry with that seat wins.
    /// </summary>
    private static RoomPlayerData GetDataByPos(RoleRoomType type, int pos)
    {
        foreach (RoomPlayerData data in GetList(type))
        {
            if (data.mRoomPlayer.RolePos == pos)
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// The first entry with that id wins, searching dancers, then audience, then operators.
    /// </summary>
    private static RoomPlayerData GetDataByID(uint roleID)
    {
        foreach (List<RoomPlayerData> list in new List<RoomPlayerData>[] { s_DancerList, s_AudienceList, s_OperatorList })
        {
            foreach (RoomPlayerData data in list)
            {
                if (data.mRoomPlayer.RoleID == roleID)
                {
                    return data;
                }
            }
        }
        return null;
    }

    public static RoomPlayer GetPlayerInfoByPos(RoleRoomType type, int pos)
    {
        RoomPlayerData data = GetDataByPos(type, pos);
        return data != null ? data.mRoomPlayer : null;
    }

    public static RoomPlayer GetPlayerInfoByID(RoleRoomType type, uint roleID)
    {
        RoomPlayerData data = GetDataByID(roleID);
        // The lookup is by id across all lists, and a player found under a different type than
        // asked gives null.
        return (data != null && data.mRoomPlayer.RoleType == type) ? data.mRoomPlayer : null;
    }

    public static RoomPlayer SearchLiveRoomPlayer(uint roleID)
    {
        RoomPlayerData data = GetDataByID(roleID);
        return data != null ? data.mRoomPlayer : null;
    }

    /// <summary>
    /// The avatar of the dancer at pos.
    /// </summary>
    public static NewPlayer GetRoomPlayerByPos(int pos)
    {
        RoomPlayerData data = GetDataByPos(RoleRoomType.Dancer, pos);
        return data != null ? data.mNewPlayer : null;
    }

    public static NewPlayer GetRoomPlayerByID(uint roleID)
    {
        RoomPlayerData data = GetDataByID(roleID);
        return data != null ? data.mNewPlayer : null;
    }

    public static List<RoomPlayer> GetRoomDancers()
    {
        // A new list is built on each call, but the RoomPlayer objects in it are the room's own.
        List<RoomPlayer> list = new List<RoomPlayer>();
        foreach (RoomPlayerData data in s_DancerList)
        {
            list.Add(data.mRoomPlayer);
        }
        return list;
    }

    public static int DancerCount()
    {
        return s_DancerList.Count;
    }

    public static int AudienceCount()
    {
        return s_AudienceList.Count;
    }

    public static RoomPosState GetRoomPosState(RoleRoomType type, int pos)
    {
        RoomPosState[] states = type == RoleRoomType.Audience ? s_AudiencePosState : s_DancerPosState;
        // A seat outside the array reads as Close.
        return (pos >= 0 && pos < states.Length) ? states[pos] : RoomPosState.Close;
    }

    /// <summary>
    /// Among operators, the host flag marks the main operator. A role id not found among operators
    /// gives false.
    /// </summary>
    public static bool IsMainOperator(uint roleID)
    {
        foreach (RoomPlayerData data in s_OperatorList)
        {
            if (data.mRoomPlayer.RoleID == roleID)
            {
                return data.mRoomPlayer.IsHost;
            }
        }
        return false;
    }

    public static bool HasMainOperator()
    {
        foreach (RoomPlayerData data in s_OperatorList)
        {
            if (data.mRoomPlayer.IsHost)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Steps the physics build of every avatar that is not the main player's, side by side.
    /// </summary>
    public static IEnumerator CreateAllRoomPlayer()
    {
        // Only dancers and audience are built. Operators never get avatars from AddPlayer in the
        // first place.
        List<IEnumerator> createList = new List<IEnumerator>();
        foreach (List<RoomPlayerData> list in new List<RoomPlayerData>[] { s_DancerList, s_AudienceList })
        {
            foreach (RoomPlayerData data in list)
            {
                if (data.mNewPlayer != null && !data.mNewPlayer.IsMainRole)
                {
                    createList.Add(data.mNewPlayer.CreatePhysics(true, PhysicsType.Player));
                }
            }
        }
        // Each frame advances every pending build by one step and drops those that finish. The
        // loop runs backwards so RemoveAt does not skip the next entry. Values yielded by a build
        // are not waited on, and the first step runs one frame after start.
        while (createList.Count != 0)
        {
            yield return null;
            for (int i = createList.Count - 1; i >= 0; i--)
            {
                if (!createList[i].MoveNext())
                {
                    createList.RemoveAt(i);
                }
            }
        }
    }

    public static void EnterPlayer(RoomPlayerInfo info)
    {
        // Every entering player gets an avatar. Physics starts at once unless the room is still
        // being created.
        RoomPlayerData data = AddPlayer(info, true);
        if (data.mNewPlayer != null && !data.mNewPlayer.IsMainRole && !IsCreatingRoom)
        {
            MainGame.maingame.StartCoroutine(data.mNewPlayer.CreatePhysics(true, PhysicsType.Player));
        }
    }

    public static void LiveRoomEnterPlayer(RoomPlayerInfo info)
    {
        // Only an entering dancer gets an avatar.
        RoomPlayerData data = AddPlayer(info, (RoleRoomType)info.m_nRoleType == RoleRoomType.Dancer);
        if (data.mNewPlayer != null && !data.mNewPlayer.IsMainRole && !IsCreatingRoom)
        {
            MainGame.maingame.StartCoroutine(data.mNewPlayer.CreatePhysics(true, PhysicsType.Player));
        }
    }

    public static void QuitPlayer(RoleRoomType type, byte pos)
    {
        // Does nothing when no player sits at pos.
        RemovePlayer(GetDataByPos(type, pos));
    }

    /// <summary>
    /// Live room audience have no position, so they are found by role id.
    /// </summary>
    public static void LiveRoomQuitPlayer(RoleRoomType type, byte pos, uint roleID)
    {
        RoomPlayerData data = type == RoleRoomType.Dancer ? GetDataByPos(type, pos) : GetDataByID(roleID);
        RemovePlayer(data);
    }

    /// <summary>
    /// Removes from the list for the player's current type. A null entry is ignored, and Me is
    /// cleared when the local player goes.
    /// </summary>
    private static void RemovePlayer(RoomPlayerData data)
    {
        if (data == null)
        {
            return;
        }
        GetList(data.mRoomPlayer.RoleType).Remove(data);
        if (data.mNewPlayer != null && !data.mNewPlayer.IsMainRole)
        {
            MainGame.maingame.StartCoroutine(data.mNewPlayer.DestroyPlayer());
        }
        if (data.mRoomPlayer == Me)
        {
            Me = null;
        }
    }

    /// <summary>
    /// Replaces the live room's dancers, and the audience too when the player is an operator (only
    /// operators are sent the audience).
    /// </summary>
    public static void UpdateLiveRoomPlayer(List<RoomPlayerInfo> dancerList, RoleRoomType selfRoomType, bool isOperator, List<RoomPlayerInfo> audienceList)
    {
        // A copy is taken because RemovePlayer changes the lists during the loop.
        List<RoomPlayerData> old = new List<RoomPlayerData>(s_DancerList);
        if (isOperator)
        {
            // Non-operators keep their existing audience entries untouched.
            old.AddRange(s_AudienceList);
        }
        foreach (RoomPlayerData data in old)
        {
            RemovePlayer(data);
        }
        foreach (RoomPlayerInfo info in dancerList)
        {
            LiveRoomEnterPlayer(info);
        }
        if (isOperator)
        {
            foreach (RoomPlayerInfo info in audienceList)
            {
                // Forced to Audience so these are filed as audience and get no avatar.
                info.m_nRoleType = (byte)RoleRoomType.Audience;
                LiveRoomEnterPlayer(info);
            }
        }
        // Assigned last, so this value wins over whatever AddPlayer set while adding the local
        // player.
        SelfRoomType = selfRoomType;
    }

    /// <summary>
    /// Moves a player between lists and rewrites seat, state and team. The avatar stays as it is:
    /// the move neither builds nor destroys one.
    /// </summary>
    public static void ChangeType(RoleRoomType srcType, byte srcPos, RoleRoomType desType, byte desPos, RoleRoomState state, RoomTeamColor teamColor)
    {
        RoomPlayerData data = GetDataByPos(srcType, srcPos);
        if (data == null)
        {
            return;
        }
        GetList(srcType).Remove(data);
        data.mRoomPlayer.RoleType = desType;
        data.mRoomPlayer.RolePos = desPos;
        data.mRoomPlayer.RoleState = state;
        data.mRoomPlayer.TeamColor = teamColor;
        GetList(desType).Add(data);
        if (data.mRoomPlayer == Me)
        {
            SelfRoomType = desType;
        }
    }

    public static void ChangeState(RoleRoomType type, byte pos, RoleRoomState state)
    {
        RoomPlayer player = GetPlayerInfoByPos(type, pos);
        if (player != null)
        {
            player.RoleState = state;
        }
    }

    /// <summary>
    /// Gives every player of one type the same state.
    /// </summary>
    public static void SyncState(RoleRoomType type, RoleRoomState state)
    {
        foreach (RoomPlayerData data in GetList(type))
        {
            data.mRoomPlayer.RoleState = state;
        }
    }

    public static void ChangeRoomPosState(RoleRoomType type, byte pos, RoomPosState state)
    {
        RoomPosState[] states = type == RoleRoomType.Audience ? s_AudiencePosState : s_DancerPosState;
        // A seat beyond the slot count is ignored.
        if (pos < states.Length)
        {
            states[pos] = state;
        }
    }

    /// <summary>
    /// The new host takes the host state and, being host, knows the room password.
    /// </summary>
    public static void ReassignHost(RoleRoomType type, byte pos, RoleRoomState state, string roomPwd)
    {
        RoomPlayer player = GetPlayerInfoByPos(type, pos);
        if (player != null)
        {
            player.IsHost = true;
            player.RoleState = state;
        }
        // The password is stored even when no player was found at pos.
        RoomPwd = roomPwd;
    }

    public static void DismissOldHost(RoleRoomType type, byte pos, RoleRoomState state)
    {
        RoomPlayer player = GetPlayerInfoByPos(type, pos);
        if (player != null)
        {
            player.IsHost = false;
            player.RoleState = state;
        }
    }

    public static void SetRoomPlayerTeamInfo(uint roleID, RoomTeamColor teamColor)
    {
        RoomPlayerData data = GetDataByID(roleID);
        if (data != null)
        {
            data.mRoomPlayer.TeamColor = teamColor;
        }
    }

    public static void UpdateWholeRoomTeamInfo(List<RoleRoomTeamInfo> teamList)
    {
        foreach (RoleRoomTeamInfo info in teamList)
        {
            SetRoomPlayerTeamInfo(info.m_nRoleID, (RoomTeamColor)info.m_eRoomTeamColor);
        }
    }

    public static void RefreshVIPInfo(uint roleID, bool isVIP, ushort vipLevel)
    {
        RoomPlayerData data = GetDataByID(roleID);
        if (data != null)
        {
            data.mRoomPlayer.IsVIP = isVIP;
            data.mRoomPlayer.VIPLevel = vipLevel;
        }
    }

    /// <summary>
    /// Shows or hides the name titles of the room avatars.
    /// </summary>
    public static void ResetNewPlayer(bool showTitle)
    {
        foreach (RoomPlayerData data in s_DancerList)
        {
            if (data.mNewPlayer != null && data.mNewPlayer.RoleTitle != null)
            {
                data.mNewPlayer.RoleTitle.gameObject.SetActive(showTitle);
            }
        }
    }
    #endregion

    #region room
    public static void ChangeInfo(string roomName, string roomPwd, bool hasPwd)
    {
        RoomName = roomName;
        RoomPwd = roomPwd;
        HasPwd = hasPwd;
    }

    public static void ChangeChoosedMusic(byte scene, short music, SongMode mode, SongLevel level)
    {
        ChoosedScene = scene;
        ChoosedSongID = music;
        ChoosedSongMode = mode;
        ChoosedSongLevel = level;
    }

    public static void SetDanceMode(RoomDanceMode mode)
    {
        DanceMode = mode;
    }

    public static void RefreshRoomColor(byte color)
    {
        RoomColor = color;
    }

    public static void UpdateVoteState(bool openVote)
    {
        OpenVote = openVote;
    }

    public static void UpdateDefaultCloth(List<ushort> maleCloth, List<ushort> femaleCloth)
    {
        // Copies are kept, so later changes to the passed lists do not reach the room.
        s_MaleDefaultCloth = new List<ushort>(maleCloth);
        s_FemaleDefaultCloth = new List<ushort>(femaleCloth);
    }

    /// <summary>
    /// The clothes a live room dresses its dancers in when it uses default clothes.
    /// </summary>
    public static List<CEquipItem> GetDefaultCloth(bool isBoy)
    {
        List<CEquipItem> clothList = new List<CEquipItem>();
        foreach (ushort type in isBoy ? s_MaleDefaultCloth : s_FemaleDefaultCloth)
        {
            // A type whose item is not a CEquipItem is skipped.
            CEquipItem cloth = CItemBase.CreateItem(type) as CEquipItem;
            if (cloth != null)
            {
                clothList.Add(cloth);
            }
        }
        return clothList;
    }

    /// <summary>
    /// Sets what is played next. A matched room (chooseMusic) also takes it as its chosen music;
    /// every dancer starts the match with no marks.
    /// </summary>
    public static void PrepareRoom(bool chooseMusic, byte scene, short music, SongMode mode, SongLevel level, string checkKey)
    {
        if (chooseMusic)
        {
            ChangeChoosedMusic(scene, music, mode, level);
        }
        PlaySongMode = mode;
        CMusicInfo musicInfo = StaticData.MusicDataMgr.GetMusicByID((ushort)music);
        // The BPM is 0 when the music table has no entry for the id.
        PlaySongBPM = musicInfo != null ? musicInfo.m_nBpm : 0f;
        CheckKey = checkKey;
        // The previous match's reward and team and heart-beat marks are dropped.
        RoomEndReward = null;
        TeamMarkInfo.Clear();
        s_HeartBeatMarkList.Clear();
        // Only dancers get a fresh RoomMark and lose their heart-beat team. Audience entries keep
        // theirs.
        foreach (RoomPlayerData data in s_DancerList)
        {
            data.mRoomPlayer.MarkInfo = new RoomMark();
            data.mRoomPlayer.HBTeam = HeartBeatTeam.NONE;
        }
    }

    public static void RoomStart()
    {
        RoomStatus = LiveRoomStatus.Playing;
    }

    public static void RoomEnd()
    {
        RoomStatus = LiveRoomStatus.End;
    }

    /// <summary>
    /// Back in the room after a match: the dancers wait again and the match is over.
    /// </summary>
    public static void ResetRoom()
    {
        HasInMatch = false;
        HasInEquip = false;
        InAuditionMode = false;
        RoomStatus = LiveRoomStatus.Idle;
        foreach (RoomPlayerData data in s_DancerList)
        {
            // The host goes back to Ready and everyone else to Wait.
            data.mRoomPlayer.RoleState = data.mRoomPlayer.IsHost ? RoleRoomState.Ready : RoleRoomState.Wait;
        }
    }
    #endregion

    #region marks
    public static void ChangeMark(RoleRoomType type, byte pos, byte round, uint mark)
    {
        RoomPlayer player = GetPlayerInfoByPos(type, pos);
        // Updates for the local player are ignored here.
        if (player != null && player != Me)
        {
            player.MarkInfo.ObtainMark(round, mark);
        }
    }

    /// <summary>
    /// The end-of-match results come one array entry per dancer position.
    /// </summary>
    public static void SyncMark(RoleRoomType type, byte[] place, byte[] grade, uint[] mark, uint[] exp, ushort[] perfect, ushort[] cool, ushort[] good, ushort[] bad, ushort[] miss, ushort[] special)
    {
        // One step per seat, driven by place's length. Every other array must be at least as long.
        // Empty seats are skipped: with place of length 4 and dancers at 0 and 2, only those two
        // are written.
        for (int pos = 0; pos < place.Length; pos++)
        {
            RoomPlayer player = GetPlayerInfoByPos(type, pos);
            if (player == null)
            {
                continue;
            }
            RoomMark markInfo = player.MarkInfo;
            markInfo.Place = place[pos];
            markInfo.Grade = (RoomDanceGrade)grade[pos];
            markInfo.Mark = mark[pos];
            markInfo.Exp = exp[pos];
            markInfo.Perfect = perfect[pos];
            markInfo.Cool = cool[pos];
            markInfo.Good = good[pos];
            markInfo.Bad = bad[pos];
            markInfo.Miss = miss[pos];
            markInfo.Special = special[pos];
        }
    }

    public static void SyncTeamMark(List<RoleTeamMarkInfo> teamMark)
    {
        TeamMarkInfo = new List<RoleTeamMarkInfo>(teamMark);
    }

    /// <summary>
    /// On a tie the red team wins.
    /// </summary>
    public static bool IsWinnerTeam(RoomPlayer player)
    {
        // One slot per team colour below MAX, indexed by colour.
        long[] score = new long[(int)RoomTeamColor.MAX];
        if (TeamMarkInfo.Count > 0)
        {
            foreach (RoleTeamMarkInfo info in TeamMarkInfo)
            {
                // Colours outside the array are ignored. A later entry for the same colour
                // overwrites an earlier one.
                if (info.m_eRoomTeamColor < score.Length)
                {
                    score[info.m_eRoomTeamColor] = info.m_TeamMark;
                }
            }
        }
        else
        {
            // With no team marks received, each dancer's mark is added to its team's slot.
            foreach (RoomPlayerData data in s_DancerList)
            {
                score[(int)data.mRoomPlayer.TeamColor] += data.mRoomPlayer.MarkInfo.Mark;
            }
        }
        // Only BLUE and RED are compared, so a player of any other colour always gets false. For
        // example, blue 900 and red 900 gives RED.
        RoomTeamColor winner = score[(int)RoomTeamColor.BLUE] > score[(int)RoomTeamColor.RED] ? RoomTeamColor.BLUE : RoomTeamColor.RED;
        return player.TeamColor == winner;
    }

    public static void SetHeartBeatTeamInfo(List<HeartBeatTeamInfo> teamList)
    {
        // A copy is stored. Members found in the room take their team from the passed list;
        // players in no team keep their current HBTeam, which PrepareRoom set to NONE.
        s_HeartBeatTeamList = new List<HeartBeatTeamInfo>(teamList);
        foreach (HeartBeatTeamInfo team in teamList)
        {
            foreach (uint roleID in team.m_TeamMember)
            {
                RoomPlayerData data = GetDataByID(roleID);
                if (data != null)
                {
                    data.mRoomPlayer.HBTeam = (HeartBeatTeam)team.m_HeartBeatTeam;
                }
            }
        }
    }

    public static List<HeartBeatTeamInfo> GetHeartBeatTeamList()
    {
        return s_HeartBeatTeamList;
    }

    /// <summary>
    /// Keeps the newest mark of each heart-beat team.
    /// </summary>
    public static void SetHeartBeatMark(HeartBeatMarkInfo markInfo)
    {
        // Leaves at most one entry per team. If team 1 holds 50 and 80 arrives for team 1, only 80
        // remains.
        s_HeartBeatMarkList.RemoveAll(delegate(HeartBeatMarkInfo m) { return m.m_HeartBeatTeam == markInfo.m_HeartBeatTeam; });
        s_HeartBeatMarkList.Add(markInfo);
    }

    public static void SyncHeartBeatMark(List<HeartBeatMarkInfo> markList)
    {
        foreach (HeartBeatMarkInfo markInfo in markList)
        {
            SetHeartBeatMark(markInfo);
        }
    }

    public static HeartBeatMarkInfo GetHeartBeatMark(byte team)
    {
        // Gives null when the team has no mark.
        return s_HeartBeatMarkList.Find(delegate(HeartBeatMarkInfo m) { return m.m_HeartBeatTeam == team; });
    }

    public static List<HeartBeatMarkInfo> GetHeartBeatMarkList()
    {
        return s_HeartBeatMarkList;
    }

    /// <summary>
    /// The team with the higher team mark wins; on a tie the lower team number (LEFT) wins.
    /// </summary>
    public static bool IsHeartBeatWinner(byte team)
    {
        HeartBeatMarkInfo mine = GetHeartBeatMark(team);
        // A team with no mark counts as 0.
        uint myMark = mine != null ? mine.m_HeartBeatTeamMark : 0;
        foreach (HeartBeatMarkInfo other in s_HeartBeatMarkList)
        {
            if (other.m_HeartBeatTeam == team)
            {
                continue;
            }
            // For example, with team 1 and team 2 both at 100, team 2 is not the winner. An empty
            // mark list makes every team a winner.
            if (other.m_HeartBeatTeamMark > myMark || (other.m_HeartBeatTeamMark == myMark && other.m_HeartBeatTeam < team))
            {
                return false;
            }
        }
        return true;
    }

    public static void UpdateMyAuditionScore(uint score, uint refreshTime)
    {
        MyAuditionScore = score;
    }

    public static void SyncAuditionScore(uint totalScore, uint roundScore)
    {
        MyAuditionScore = totalScore;
    }

    public static void SyncDancerHotInfo(List<LiveRoomHotInfo> hotList)
    {
        DancerHotList = new List<LiveRoomHotInfo>(hotList);
    }
    #endregion

    #region quit
    /// <summary>
    /// The tip key for why the room was left, or empty for an own quit.
    /// </summary>
    public static string QuitTips()
    {
        // None and Active give an empty string.
        if (s_QuitType == RoomQuitType.None || s_QuitType == RoomQuitType.Active)
        {
            return string.Empty;
        }
        // The key is built from the enum name, so KickedByVIP gives "RoomKick_KickedByVIP".
        return "RoomKick_" + s_QuitType.ToString();
    }

    /// <summary>
    /// During a match or while dressing the quit only marks the room as left; that screen goes
    /// back when it closes. Otherwise the room is destroyed and the player returns to quitTo.
    /// </summary>
    public static IEnumerator QuitRoom(RoomQuitType quitType, RoomQuitTo quitTo, uint kickerID)
    {
        while (IsCreatingRoom)
        {
            yield return null;
        }
        // Stored before the in-match check so the reason survives until the match or dressing
        // screen closes.
        s_QuitType = quitType;
        if (HasInMatch || HasInEquip)
        {
            HasQuit = true;
            yield break;
        }
        BackToWorldData dataBTW = new BackToWorldData();
        dataBTW.m_strTips = QuitTips();
        // The kicker is looked up before DestroyRoom empties the lists.
        if (quitType == RoomQuitType.KickedByVIP)
        {
            RoomPlayerData kicker = GetDataByID(kickerID);
            if (kicker != null)
            {
                dataBTW.m_nRoleID = kicker.mRoomPlayer.RoleID;
                dataBTW.m_strRoleName = kicker.mRoomPlayer.RoleName;
                dataBTW.m_bIsVIP = kicker.mRoomPlayer.IsVIP;
                dataBTW.m_nVIPLevel = kicker.mRoomPlayer.VIPLevel;
            }
        }
        // DestroyRoom also resets the quit type. The tip was already taken above.
        DestroyRoom();
        // Any quitTo other than World or LiveLobby returns to the lobby.
        UIFlag flag = UIFlag.UI_Lobby;
        if (quitTo == RoomQuitTo.World)
        {
            flag = UIFlag.UI_World;
        }
        else if (quitTo == RoomQuitTo.LiveLobby)
        {
            flag = UIFlag.UI_LiveLobby;
        }
        // BackToWorld is stepped once per frame from inside this coroutine.
        IEnumerator itor = MainLogic.BackToWorld(flag, dataBTW);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    /// <summary>
    /// Tears down every non-main avatar, empties all three lists and clears Me. It leaves
    /// SelfRoomType and the room fields alone.
    /// </summary>
    private static void DestroyPlayers()
    {
        foreach (List<RoomPlayerData> list in new List<RoomPlayerData>[] { s_DancerList, s_AudienceList, s_OperatorList })
        {
            foreach (RoomPlayerData data in list)
            {
                if (data.mNewPlayer != null && !data.mNewPlayer.IsMainRole)
                {
                    MainGame.maingame.StartCoroutine(data.mNewPlayer.DestroyPlayer());
                }
            }
            list.Clear();
        }
        Me = null;
    }

    /// <summary>
    /// Clears the room entirely. Song mode, song level, play mode and the default clothes are not
    /// reset and keep their last values.
    /// </summary>
    public static void DestroyRoom()
    {
        DestroyPlayers();
        RoomID = 0;
        RoomName = string.Empty;
        RoomPwd = string.Empty;
        HasPwd = false;
        RoomType = CreateRoomType.Normal;
        RoomColor = 0;
        DanceMode = RoomDanceMode.SINGLE;
        RoomStatus = LiveRoomStatus.Idle;
        SelfRoomType = RoleRoomType.None;
        OpenVote = false;
        UseDefaultCloth = false;
        InAuditionMode = false;
        ChoosedScene = 0;
        ChoosedSongID = 0;
        PlaySongBPM = 0f;
        CheckKey = string.Empty;
        IsCreatingRoom = false;
        HasInMatch = false;
        HasInEquip = false;
        HasQuit = false;
        RoomEndReward = null;
        TeamMarkInfo.Clear();
        MyAuditionScore = 0;
        DancerHotList.Clear();
        s_HeartBeatTeamList.Clear();
        s_HeartBeatMarkList.Clear();
        s_QuitType = RoomQuitType.None;
        SetPosState(s_DancerPosState, null);
        SetPosState(s_AudiencePosState, null);
    }
    #endregion
}
