/*
 * Holds the state of the amusement room the local player is in, as static fields filled by
 * SerializeAmusementRoom. The state covers room settings, a guest list of server records with a
 * matching list of scene characters, pending actions and events, and a map of which roles occupy
 * which scene items. After loading, CreateAllAmusementPlayer builds the other characters' physics,
 * and SetAllDeviceInviteType, DoAllAmusementEvent and DoAllAmusementAction replay the stored state
 * on the scene, clearing the event and action queues they consume. Later updates add or remove
 * players and start or stop poses and item use, finding guests and characters by role ID.
 * DestroyRoom resets the state and tears down the characters other than the main one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AmusementData
{
    public static uint m_RoomId = 0;
    public static byte m_SceneId = 0;
    public static byte m_TitelID = 0; 
    public static string m_RoomName = string.Empty;
    public static bool m_HasPwd = false;
    public static string m_RoomPwd = string.Empty;
    public static bool m_IsHost = false;
    public static byte m_RoomCapacity = 0;
    public static byte m_RoomType = 0;

    /// <summary>
    /// The local player's current item index and pose ID, mirrored from its guest record by the
    /// action methods; zero means none.
    /// </summary>
    public static int m_MeItemIndex = 0;
    public static int m_MePoseID = 0;

    public static AmusementPlayer m_MeInfo = null; 
    public static List<AmusementPlayer> m_GuestList = new List<AmusementPlayer>();
    public static List<NewPlayer> m_PlayerList = new List<NewPlayer>();
    public static List<AmusementActionParam> m_ActionList = new List<AmusementActionParam>();
    /// <summary>
    /// Maps a scene item index to the role IDs recorded as using it; filled by RecordItemUseState
    /// and cleared with the room.
    /// </summary>
    public static Dictionary<int, List<uint>> m_SceneItemState = new Dictionary<int, List<uint>>();
    /// <summary>
    /// Events from the room info keyed by event ID, kept until DoAllAmusementEvent sends them to
    /// the scene.
    /// </summary>
    public static Dictionary<byte, AmusementEventParam> m_EventDic = new Dictionary<byte, AmusementEventParam>();
    /// <summary>
    /// Scene item index to invite type, applied to scene items by SetAllDeviceInviteType.
    /// </summary>
    public static Dictionary<byte, byte> m_DeviceInviteType = new Dictionary<byte, byte>();

    /// <summary>
    /// While true, QuitAmusementRoom waits before tearing the room down.
    /// </summary>
    public static bool m_IsCreatingRoom = false;
    public static bool m_ConstellationFirstEnter = false;
    public static float m_ConstellationWaitPlayerTime = 60f;

    public static bool m_ReadyPrepareRoom = false;

    private static string boy_AniName = "GC_BOY";
    private static string girl_AniName = "GC_GIRL";
    private static Transform mOldSceneCameraParent = null;
    private static Camera mSceneCamera = null;
    /// <summary>
    /// Attaches the scene camera to the first position of stand group 1, plays the scene animations
    /// on the first two players and hides all UI. The camera control transform is saved so
    /// DelayToShowUI can reparent the camera to it later.
    /// </summary>
    public static void PlaySceneAni()
    {
        mSceneCamera = CSceneBehaviour.Current.CameraControl.TargetCamera;
        mOldSceneCameraParent = CSceneBehaviour.Current.CameraControl.transform;
        if (mSceneCamera != null)
        {
            // The stand position's parent object is deactivated while the camera is reparented and
            // reset, then reactivated.
            CSceneBehaviour.Current.StandPlayerPosition[1].m_PlayerPosition[0].parent.gameObject.SetActive(false);
            mSceneCamera.transform.parent = CSceneBehaviour.Current.StandPlayerPosition[1].m_PlayerPosition[0];
            mSceneCamera.transform.localPosition = Vector3.zero;
            mSceneCamera.transform.localRotation = new Quaternion(0f, 180f, 0f, 0f);
            mSceneCamera.transform.localScale = Vector3.one;
            CSceneBehaviour.Current.StandPlayerPosition[1].m_PlayerPosition[0].parent.gameObject.SetActive(true);		
        }
        else
        {
            Debug.LogError("Amusement main camera can not be null.");
        }

        // At least two players are needed. Index 0 always gets the boy animation and index 1 the
        // girl animation, whatever each role's sex.
        if (m_PlayerList.Count > 1)
        {
            NewPlayer player0 = m_PlayerList[0];
            PlayerAmusementStyle playerStyle0 = (PlayerAmusementStyle)player0.RoleStyle;
            if (playerStyle0 != null)
            {
                playerStyle0.PlaySceneAnimation(boy_AniName);
            }
            else
            {
                Debug.LogError("Boy PlayerAmusementStyle can not be null.");
            }
            NewPlayer player1 = m_PlayerList[1];
            PlayerAmusementStyle playerStyle1 = (PlayerAmusementStyle)player1.RoleStyle;
            if (playerStyle1 != null)
            {
                playerStyle1.PlaySceneAnimation(girl_AniName);
            }
            else
            {
                Debug.LogError("Girl PlayerAmusementStyle can not be null.");
            }
        }
        else
        {
            Debug.LogError("Player constellation animation failed.Player count=" + m_PlayerList.Count);
        }

        Messenger<bool>.Broadcast("ShowAllUI", false);
    }

    /// <summary>
    /// Coroutine to run after PlaySceneAni. After the delay it reparents the camera to the saved
    /// transform at local offset (0, 0, -3), moves every player to the first position of stand
    /// group 0 and shows the UI again.
    /// </summary>
    public static IEnumerator DelayToShowUI(float time)
    {
        yield return new WaitForSeconds(time);
        mSceneCamera.transform.parent = mOldSceneCameraParent;
        mSceneCamera.transform.localPosition = new Vector3(0, 0, -3);
        mSceneCamera.transform.localRotation = Quaternion.identity;
        mSceneCamera.transform.localScale = Vector3.one;

        for (int i = 0; i < m_PlayerList.Count; i++)
        {
            NewPlayer np = m_PlayerList[i];
            np.transform.position = CSceneBehaviour.Current.StandPlayerPosition[0].m_PlayerPosition[0].position;
        }

        Messenger<bool>.Broadcast("ShowAllUI", true);
    }

    /// <summary>
    /// Replaces all room state from the server's room info. Lists and dictionaries are cleared
    /// before refilling, so a repeated call does not duplicate entries.
    /// </summary>
    public static void SerializeAmusementRoom(AmusementRoomInfo roomInfo)
    {
        m_RoomId = roomInfo.m_RoomID;
        m_SceneId = roomInfo.m_SceneID;
        m_TitelID = roomInfo.m_TitelID;
        m_RoomName = roomInfo.m_RoomName;
        m_HasPwd = roomInfo.m_HasPwd;
        m_RoomPwd = roomInfo.m_RoomPwd;
        m_IsHost = roomInfo.m_IsHost;
        m_RoomCapacity = roomInfo.m_RoomCapacity;
        m_RoomType = roomInfo.m_RoomType;

        m_GuestList.Clear();
        m_PlayerList.Clear();
        for (int i = 0; i < roomInfo.m_PlayerList.Count; i++)
        {
            AmusementPlayer guest = roomInfo.m_PlayerList[i];
            m_GuestList.Add(guest);

            // The guest whose positive role ID equals the main player's becomes m_MeInfo. That
            // guest reuses the existing main player instead of creating a new character.
            if ((guest.m_RoleId > 0) && (guest.m_RoleId == NewPlayer.MainPlayer.RoleAttr.RoleID))
            {
                m_MeInfo = guest;
            }

            NewPlayer player = null;
            if (m_MeInfo == guest)
            {
                player = NewPlayer.MainPlayer;
            }
            else
            {
                // Other guests get a character from NewPlayer.CreateLogic; its physics is built
                // later by CreateAllAmusementPlayer.
                player = NewPlayer.CreateLogic(guest.GetBriefAttr(), true, guest.m_ItemPacket, guest.m_GenePacket);
            }

            if (player != null)
            {
                player.RoleAttr.RolePosition = new Vector3(guest.m_fPosX, guest.m_fPosY, guest.m_fPosZ);
                player.RoleAttr.RoleOrient = guest.m_fOrient;
                player.PlayerMoveType = (PlayerMoveType)guest.m_nMoveType;
            }
            // The player is added even when null, keeping this list the same length and order as
            // the guest list at this point.
            m_PlayerList.Add(player);
        }

        m_ActionList.Clear();
        m_SceneItemState.Clear();
        for (int i = 0; i < roomInfo.m_ActionList.Count; i++)
        {
            AmusementActionParam action = roomInfo.m_ActionList[i];
            m_ActionList.Add(action);
        }

        m_EventDic.Clear();
        for (int i = 0; i < roomInfo.m_EventList.Count; i++)
        {
            AmusementEventParam v = roomInfo.m_EventList[i];
            // Dictionary.Add throws if two events share an ID.
            m_EventDic.Add(v.EventID, v);
        }

        m_DeviceInviteType.Clear();
        foreach (KeyValuePair<byte, byte> s in roomInfo.m_DeviceInviteType)
        {
            m_DeviceInviteType.Add(s.Key, s.Value);
        }
    }

    /// <summary>
    /// Coroutine for a guest joining later. It records the guest and the character, tells the
    /// amusement scene about the new player, then steps the physics creation one frame at a time.
    /// </summary>
    public static IEnumerator EnterAmusementPlayer(AmusementPlayer guest)
    {
        m_GuestList.Add(guest);
        NewPlayer player = NewPlayer.CreateLogic(guest.GetBriefAttr(), true, guest.m_ItemPacket, guest.m_GenePacket);
        if (player != null)
        {
            player.RoleAttr.RolePosition = new Vector3(guest.m_fPosX, guest.m_fPosY, guest.m_fPosZ);
            player.RoleAttr.RoleOrient = guest.m_fOrient;
            player.PlayerMoveType = (PlayerMoveType)guest.m_nMoveType;
        }

        m_PlayerList.Add(player);

        if (CSceneBehaviour.Current != null)
        {
            AmusementScene s = CSceneBehaviour.Current.gameObject.GetComponent<AmusementScene>();
            if (s != null)
            {
                s.NewPlayerEnter(player);

                // Physics is only built when the current scene has an AmusementScene component.
                IEnumerator itor = player.CreatePhysics(true, PhysicsType.Player);
                while (itor.MoveNext()) yield return null;
            }
        }
    }

    public static void QuitAmusementPlayer(uint roleId)
    {
        AmusementPlayer guest = GetAmusementGuestById(roleId);
        if (guest != null)
        {
            //如果玩家在使用道具，先清除玩家的道具使用关系
            if (guest.m_ItemIndex != 0)
            {
                // The use record and behaviour are cleared while the guest is still in the guest
                // list, so StopActionUseItem can still find it.
                RemoveItemUseState(roleId);
                StopActionUseItem(roleId);
            }
            m_GuestList.Remove(guest);
        }

        NewPlayer player = GetAmusementPlayerById(roleId);
        if (player != null)
        {
            m_PlayerList.Remove(player);
            // The character leaves the list at once and is destroyed through a coroutine run on
            // the main game object.
            MainGame.maingame.StartCoroutine(player.DestroyPlayer());
        }
    }

    /// <summary>
    /// Advances the physics coroutine of each character other than the main role, one MoveNext per
    /// frame, removing each coroutine once it finishes until none remain.
    /// </summary>
    public static IEnumerator CreateAllAmusementPlayer()
    {
        List<IEnumerator> createlist = new List<IEnumerator>();
        foreach (NewPlayer player in m_PlayerList)
        {
            if (player != null && player.IsMainRole == false)
            {
                IEnumerator itor = player.CreatePhysics(true, PhysicsType.Player);
                createlist.Add(itor);
            }
        }

        while (createlist.Count > 0)
        {
            yield return null;

            for (int i = 0; i < createlist.Count; i++)
            {
                if (createlist[i].MoveNext() == false)
                {
                    createlist.RemoveAt(i);
                }
            }
        }
    }

    public static void SetAllDeviceInviteType()
    {
        foreach (KeyValuePair<byte, byte> s in m_DeviceInviteType)
        {
            SceneItem item = CSceneBehaviour.Current.GetSceneObjByIndex(s.Key);
            if (item != null)
            {
                item.InviteType = s.Value;
            }
        }
    }

    /// <summary>
    /// Sends each stored event to the scene and then clears the dictionary, so events are applied
    /// once.
    /// </summary>
    public static void DoAllAmusementEvent()
    {
        foreach (KeyValuePair<byte, AmusementEventParam> e in m_EventDic)
        {
            CSceneBehaviour.Current.SendMessage("SetAmusementEvent", e.Value, SendMessageOptions.DontRequireReceiver);
        }
        m_EventDic.Clear();
    }

    /// <summary>
    /// Works in two passes. The first records or removes item use for every action, so the
    /// occupancy map is complete before the second pass plays poses and item behaviours in list
    /// order. The list is cleared afterwards.
    /// </summary>
    public static void DoAllAmusementAction()
    {
        foreach (AmusementActionParam a in m_ActionList)
        {
            if (a.ActionType == (byte)AmuseActionType.UseItem)
            {
                AmusementActionParam_UseItem param = (AmusementActionParam_UseItem)a;
                RecordItemUseState(param.m_RoleID, param.m_ItemIndex);
            }
            else if (a.ActionType == (byte)AmuseActionType.StopUseItem)
            {
                AmusementActionParam_StopUseItem param = (AmusementActionParam_StopUseItem)a;
                RemoveItemUseState(param.m_RoleID);
            }
        }

        foreach (AmusementActionParam a in m_ActionList)
        {
            if (a.ActionType == (byte)AmuseActionType.UsePose)
            {
                AmusementActionParam_Pose param = (AmusementActionParam_Pose)a;
                DoActionPose(param.m_RoleID, param.m_PoseAniID);
            }
            else if (a.ActionType == (byte)AmuseActionType.StopPose)
            {
                AmusementActionParam_StopPose param = (AmusementActionParam_StopPose)a;
                StopActionPose(param.m_RoleID);
            }
            else if (a.ActionType == (byte)AmuseActionType.UseItem)
            {
                AmusementActionParam_UseItem param = (AmusementActionParam_UseItem)a;
                DoActionUseItem(param.m_RoleID, param.m_ItemIndex, param.m_PartnerType, param.m_Duration);
            }
            else if (a.ActionType == (byte)AmuseActionType.StopUseItem)
            {
                AmusementActionParam_StopUseItem param = (AmusementActionParam_StopUseItem)a;
                StopActionUseItem(param.m_RoleID);
            }
        }
        m_ActionList.Clear();
    }

    /// <summary>
    /// Does nothing for an unknown role or when the pose is already current. Otherwise it plays the
    /// boy or girl animation if both the character and the pose data exist, and records the pose ID
    /// even when playback was skipped.
    /// </summary>
    public static void DoActionPose(uint roleID, int aniID)
    {
        AmusementPlayer guest = GetAmusementGuestById(roleID);
        if (guest != null)
        {
            if (guest.m_PoseAniID != aniID)
            {
                NewPlayer player = GetAmusementPlayerById(roleID);
                AmusementPoseData poseData = StaticData.AmusementMgr.GetAmusementPoseByID(aniID);
                if (player != null && poseData != null)
                {
                    string aniName = player.RoleAttr.IsBoy ? poseData.m_BoyAniName : poseData.m_GirlAniName;
                    player.SendMessage("PlayActionAnimation", aniName, SendMessageOptions.DontRequireReceiver);
                }
                guest.m_PoseAniID = aniID;
                // Mirrors the pose into m_MePoseID when the role is the local player.
                if (roleID == m_MeInfo.m_RoleId)
                {
                    m_MePoseID = aniID;
                }
            }
        }
    }

    /// <summary>
    /// Stops the animation and resets the pose to 0 for a known role, whether or not a character
    /// exists.
    /// </summary>
    public static void StopActionPose(uint roleID)
    {
        AmusementPlayer guest = GetAmusementGuestById(roleID);
        if (guest != null)
        {
            NewPlayer player = GetAmusementPlayerById(roleID);
            if (player != null)
            {
                player.SendMessage("StopActionAnimation", SendMessageOptions.DontRequireReceiver);
            }

            guest.m_PoseAniID = 0;
            if (roleID == m_MeInfo.m_RoleId)
            {
                m_MePoseID = 0;
            }
        }
    }

    /// <summary>
    /// Starting the item already in use is ignored. Otherwise the character is halted and a
    /// DoBehaviour message in the Normal state goes to the scene. The guest's item index is
    /// recorded even if no message was sent.
    /// </summary>
    public static void DoActionUseItem(uint roleID, int itemIndex, byte relationType, float duration)
    {
        AmusementPlayer guest = GetAmusementGuestById(roleID);
        if (guest != null)
        {
            if (guest.m_ItemIndex != itemIndex)
            {
                NewPlayer player = GetAmusementPlayerById(roleID);
                SceneItem item = CSceneBehaviour.Current.GetSceneObjByIndex(itemIndex);
                if (player != null && item != null)
                {
                    player.MovementMotor.movementDirection = Vector3.zero;

                    SceneBehaviourParam param = new SceneBehaviourParam();
                    param.m_Player = player;
                    param.m_SceneItem = item;
                    param.m_PartnerType = relationType;
                    param.m_Duration = duration;
                    param.m_ActionState = AmuseActionState.Normal;
                    param.m_OnFinish = null;
                    if(CSceneBehaviour.Current != null)
                        CSceneBehaviour.Current.SendMessage("DoBehaviour", param, SendMessageOptions.DontRequireReceiver);
                }

                guest.m_ItemIndex = itemIndex;
                if (roleID == m_MeInfo.m_RoleId)
                {
                    m_MeItemIndex = itemIndex;
                }
            }
        }
    }

    /// <summary>
    /// Uses the guest's recorded item index to find the scene item, sends StopBehaviour, and resets
    /// the index to 0.
    /// </summary>
    public static void StopActionUseItem(uint roleID)
    {
        AmusementPlayer guest = GetAmusementGuestById(roleID);
        if (guest != null)
        {
            NewPlayer player = GetAmusementPlayerById(roleID);
            SceneItem item = CSceneBehaviour.Current.GetSceneObjByIndex(guest.m_ItemIndex);
            if (player != null && item != null)
            {
                SceneBehaviourParam param = new SceneBehaviourParam();
                param.m_Player = player;
                param.m_SceneItem = item;                
                if (CSceneBehaviour.Current != null)
                    CSceneBehaviour.Current.SendMessage("StopBehaviour", param, SendMessageOptions.DontRequireReceiver);
            }

            guest.m_ItemIndex = 0;
            if (roleID == m_MeInfo.m_RoleId)
            {
                m_MeItemIndex = 0;
            }
        }
    }

    /// <summary>
    /// Adds roleID to the item's user list, creating the list on first use; a role already listed
    /// is not added twice.
    /// </summary>
    public static void RecordItemUseState(uint roleID, int itemIndex)
    {
        if (!m_SceneItemState.ContainsKey(itemIndex))
        {
            List<uint> playerList = new List<uint>();
            playerList.Add(roleID);
            m_SceneItemState.Add(itemIndex, playerList);
        }
        else
        {
            if (!m_SceneItemState[itemIndex].Contains(roleID))
            {
                m_SceneItemState[itemIndex].Add(roleID);
            }
        }
    }

    /// <summary>
    /// Only the first item list found containing the role is changed; other lists keep it.
    /// </summary>
    public static void RemoveItemUseState(uint roleID)
    {
        foreach (KeyValuePair<int, List<uint>> c in m_SceneItemState)
        {
            if (c.Value.Contains(roleID))
            {
                c.Value.Remove(roleID);
                break;
            }
        }
    }

    /// <summary>
    /// Returns a new list of the other roles on the item: users [5, 7, 9] and roleID 7 give [5, 9].
    /// An unknown item gives an empty list.
    /// </summary>
    public static List<uint> GetOtherPlayerOnItem(int itemIndex, uint roleID)
    {
        List<uint> playerList = new List<uint>();
        if (m_SceneItemState.ContainsKey(itemIndex))
        {
            List<uint> count = m_SceneItemState[itemIndex];
            foreach (uint v in count)
            {
                if (v != roleID)
                {
                    playerList.Add(v);
                }
            }
        }
        return playerList;
    }

    /// <summary>
    /// True only when the role is recorded on that item.
    /// </summary>
    public static bool IsPlayerOnDevice(int itemIndex, uint roleID)
    {
        bool result = false;
        if (m_SceneItemState.ContainsKey(itemIndex))
        {
            List<uint> count = m_SceneItemState[itemIndex];
            foreach (uint v in count)
            {
                if (v == roleID)
                {
                    result = true;
                    break;
                }
            }
        }
        return result;
    }
    
    public static int CheckPosOnUsedItem(uint roleID, int itemIndex)
    {
        return 0;
    }

    /// <summary>
    /// Linear search returning the first guest with the ID, or null.
    /// </summary>
    public static AmusementPlayer GetAmusementGuestById(uint roleId)
    {
        AmusementPlayer guest = null;
        foreach (AmusementPlayer g in m_GuestList)
        {
            if (g.m_RoleId == roleId)
            {
                guest = g;
                break;
            }
        }
        return guest;
    }

    /// <summary>
    /// Skips null entries left when character creation returned null; returns null when not found.
    /// </summary>
    public static NewPlayer GetAmusementPlayerById(uint roleId)
    {
        NewPlayer player = null;
        foreach (NewPlayer p in m_PlayerList)
        {
            if (p != null && p.RoleAttr.RoleID == roleId)
            {
                player = p;
                break;
            }
        }
        return player;
    }

    /// <summary>
    /// Clears the host flag on the guest and, when that guest is the local player, on the room.
    /// </summary>
    public static void DismissOldHost(uint roleID)
    {
        AmusementPlayer p = GetAmusementGuestById(roleID);
        if (p != null)
        {
            p.m_IsHost = false;
            if (p == m_MeInfo)
            {
                m_IsHost = false;
            }
        }
    }

    /// <summary>
    /// The password is stored only when the local player becomes host.
    /// </summary>
    public static void PromoteNewHost(uint roleID, string pwd)
    {
        AmusementPlayer p = GetAmusementGuestById(roleID);
        if (p != null)
        {
            p.m_IsHost = true;
            if (p == m_MeInfo)
            {
                m_IsHost = true;
                m_RoomPwd = pwd;
            }
        }
    }

    public static void ChangeAmusementRoomInfo(string roomName, string roomPwd, bool hasPwd)
    {
        m_RoomName = roomName;
        m_RoomPwd = roomPwd;
        m_HasPwd = hasPwd;
    }

    /// <summary>
    /// Places the scene item at the given position, turned ort degrees about the world up axis.
    /// </summary>
    public static void SyncAmusementItem(int itemIndex, float posX, float posY, float posZ, float ort)
    {
        SceneItem item = CSceneBehaviour.Current.GetSceneObjByIndex(itemIndex);
        if (item != null)
        {
            item.transform.position = new Vector3(posX, posY, posZ);
            item.transform.rotation = Quaternion.Euler(Vector3.up * ort);
        }
    }

    public static void ShowPlayerTitle(bool bShow)
    {
        for (int i = 0; i < m_PlayerList.Count; i++)
        {
            NewPlayer player = m_PlayerList[i];
            if (player != null )
            {
                player.RoleTitle.gameObject.SetActive(bShow);
            }
        }
    }

    /// <summary>
    /// Waits for any room creation in progress, then builds the back-to-world data with a tip and,
    /// for quit types 1 and 4, the kicker's details. It destroys the room, then goes back to the
    /// hall or the world, or requests the constellation lobby.
    /// </summary>
    public static IEnumerator QuitAmusementRoom(byte quitType, uint kickerId, RoomQuitToOther quitId)
    {
        while (m_IsCreatingRoom)
        {
            yield return null;
        }

        BackToWorldData dataBTW = new BackToWorldData();
        dataBTW.m_strTips = QuitTips(quitType);

        if (quitType == 1 || quitType == 4)
        {
            // Kicker details must be read here, before DestroyRoom clears the guest list.
            AmusementPlayer guest = GetAmusementGuestById(kickerId);
            if (guest != null)
            {
                dataBTW.m_nRoleID = guest.m_RoleId;
                dataBTW.m_strRoleName = guest.m_RoleName;
                dataBTW.m_bIsVIP = guest.m_IsVIP;
                dataBTW.m_nVIPLevel = guest.m_VIPLevel;
            }
        }

        DestroyRoom();

        if (quitId == RoomQuitToOther.AmusementHall)
        {
            IEnumerator itor = MainLogic.BackToWorld(UIFlag.UI_AmusementHall, dataBTW);
            while (itor.MoveNext()) yield return null;
        }
        else if (quitId == RoomQuitToOther.ConstellationHall)
        {
            // The constellation lobby is entered by sending a request and waiting for its success
            // or failure reply, not by changing scene directly.
            GameMsg_C2S_EnterConstellationLobby msg = new GameMsg_C2S_EnterConstellationLobby();
            MainLogic.SendMsg(msg);
            MsgWaitControl.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_EnterConstellationLobbySuc, GameMsgType.MSG_S2C_EnterConstellationLobbyFail });
        }
        else if (quitId == RoomQuitToOther.World)
        {
            IEnumerator itor = MainLogic.BackToWorld(UIFlag.UI_World, dataBTW);
            while (itor.MoveNext()) yield return null;
        }
    }

    /// <summary>
    /// Resets room fields and queues, detaches the scene camera from its parent, then destroys the
    /// characters.
    /// </summary>
    public static void DestroyRoom()
    {
        m_RoomId = 0;
        m_SceneId = 0;
        m_TitelID = 0;
        m_RoomName = string.Empty;
        m_HasPwd = false;
        m_RoomPwd = string.Empty;
        m_IsHost = false;
        m_MeItemIndex = 0;
        m_MePoseID = 0;
        m_ActionList.Clear();
        m_SceneItemState.Clear();
        m_EventDic.Clear();
        m_DeviceInviteType.Clear();
        m_IsCreatingRoom = false;
        m_ReadyPrepareRoom = false;

        CSceneCamera cam = null;
        if (CSceneBehaviour.Current != null)
        {
            cam = CSceneBehaviour.Current.CameraControl;
        }
        if (cam != null)
        {
            cam.transform.parent = null;
        }
        DestroyAmusementPlayer();
    }

    /// <summary>
    /// Maps a quit type to a tip key; other types give an empty string.
    /// </summary>
    private static string QuitTips(byte quitType)
    {
        string tips = string.Empty;
        if (quitType == (byte)AmuseRoomQuitType.HallNoRoom)
        {
            tips = "RoomKick_NoRoom";
        }
        else if (quitType == (byte)AmuseRoomQuitType.HostKickOther)
        {
            tips = "RoomKick_HostKick";
        }
        else if (quitType == (byte)AmuseRoomQuitType.VIPKickOther)
        {
            tips = "RoomKick_KickedByVIP";
        }
        return tips;
    }

    /// <summary>
    /// The main role is kept, detached and reset to the origin with the default movement type.
    /// Every other character is set to null in the list and destroyed by a coroutine.
    /// </summary>
    private static void DestroyAmusementPlayer()
    {
        m_MeInfo = null;
        m_GuestList.Clear();
        for (int i = 0; i < m_PlayerList.Count; i++)
        {
            if (m_PlayerList[i] != null)
            {
                if (m_PlayerList[i].IsMainRole == false)
                {
                    NewPlayer player = m_PlayerList[i];
                    m_PlayerList[i] = null;
                    MainGame.maingame.StartCoroutine(player.DestroyPlayer());
                }
                else
                {
                    m_PlayerList[i].transform.parent = null;
                    m_PlayerList[i].transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                    m_PlayerList[i].transform.position = Vector3.zero;
                    m_PlayerList[i].PlayerMoveType = StaticData.SysMgr.m_DefPlayerMoveType;
                }
            }
        }
        m_PlayerList.Clear();
    }

    /// <summary>
    /// Like DoActionUseItem, but sends DoState with a caller-chosen state and finish callback, and
    /// runs even when the item index is unchanged.
    /// </summary>
    public static void DoActionChangeState(uint roleID, int itemIndex, byte relationType, float duration, AmuseActionState state, SceneBehaviourParam.OnFinished finish, object finishData = null)
    {
        AmusementPlayer guest = GetAmusementGuestById(roleID);
        if (guest != null)
        {
            NewPlayer player = GetAmusementPlayerById(roleID);
            SceneItem item = CSceneBehaviour.Current.GetSceneObjByIndex(itemIndex);
            if (player != null && item != null)
            {
                player.MovementMotor.movementDirection = Vector3.zero;

                SceneBehaviourParam param = new SceneBehaviourParam();
                param.m_Player = player;
                param.m_SceneItem = item;
                param.m_PartnerType = relationType;
                param.m_Duration = duration;
                param.m_ActionState = state;
                param.m_OnFinish = finish;
                param.m_FinishData = finishData;
                if (CSceneBehaviour.Current != null)
                    CSceneBehaviour.Current.SendMessage("DoState", param, SendMessageOptions.DontRequireReceiver);
            }
            guest.m_ItemIndex = itemIndex;
            if (roleID == m_MeInfo.m_RoleId)
            {
                m_MeItemIndex = itemIndex;
            }
        }
    }

    /// <summary>
    /// Updates the name on every guest with the matching role ID.
    /// </summary>
    public static void OnChangeName(GameMsg_S2C_ChangeRoleName msg)
    {
        for (int i = 0; i < m_GuestList.Count; i++)
        {
            if (m_GuestList[i] != null && m_GuestList[i].m_RoleId == msg.m_nRoleId)
            {
                m_GuestList[i].m_RoleName = msg.m_str;
            }
        }
    }
}
/// <summary>
/// Bundles a player, scene item and behaviour settings into one object, because SendMessage passes
/// a single argument.
/// </summary>
public class SceneBehaviourParam
{
    public NewPlayer m_Player;
    public SceneItem m_SceneItem;
    public byte m_PartnerType;
    public float m_Duration;
    public AmuseActionState m_ActionState;
    public OnFinished m_OnFinish;
    public object m_FinishData;
    public delegate void OnFinished(object o);
}
