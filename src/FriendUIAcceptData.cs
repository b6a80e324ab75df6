/*
 * Keeps the client's social lists in static state: friends, blacklist, playmates and chat
 * partners, plus search and nearby-player data. Each list is paired with a dictionary keyed by
 * role ID, and every add or remove changes both so they hold the same objects. Add methods ignore
 * IDs already present. Update methods copy new data into the existing object, or add the entry if
 * it is missing. Lookups and display names go through the dictionaries, and ClearFriendCache
 * resets all of the shared state at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FriendData
{
    #region 成员常量

    /// <summary>
    /// The list gives display order and the map gives lookup by role ID. Code that changes one
    /// without the other breaks the Contains checks used throughout this class.
    /// </summary>
    public static List<FriendInfo> m_FriendList = new List<FriendInfo>();
    // 好友映射：键是角色ID，值是FriendInfo
    public static Dictionary<uint, FriendInfo> m_FriendMap = new Dictionary<uint, FriendInfo>();

    public static List<FriendInfo> m_BlackList = new List<FriendInfo>();
    // 黑名单映射：键是角色ID，值是FriendInfo
    public static Dictionary<uint, FriendInfo> m_BlackMap = new Dictionary<uint, FriendInfo>();
    public static List<FriendInfo> m_PlayMateList = new List<FriendInfo>();

    // 玩伴映射：键是角色ID，值是FriendInfo
    public static Dictionary<uint, FriendInfo> m_PlayMateMap = new Dictionary<uint, FriendInfo>();

    public static List<FriendInfo> m_ChatMateList = new List<FriendInfo>();

    // 消息好友映射：键是角色ID，值是FriendInfo
    public static Dictionary<uint, FriendInfo> m_ChatMateMap = new Dictionary<uint, FriendInfo>();

    public static List<SearchItemInfo> m_SearchFirst = new List<SearchItemInfo>();

    public static Dictionary<FindFriendNameType, List<SearchItemInfo>> m_DicSearchSecondLevel =
        new Dictionary<FindFriendNameType, List<SearchItemInfo>>();

    /// <summary>
    /// This is always a 4-byte array. ClearFriendCache replaces it with a new one rather than
    /// zeroing it in place.
    /// </summary>
    public static byte[] m_searchCurrentItems = new byte[4];
    public static FindFriendType m_searchCurrentType = FindFriendType.Name;

    public static List<NearbyPlayer> m_nearbyPlayerList = new List<NearbyPlayer>();
    public static UnityEngine.Vector2 m_OwnPlayerPostion = new Vector2();
    #endregion

    #region 成员方法

    // 添加好友
    public static void AddFriendList(FriendInfo info)
    {
        // A duplicate role ID is silently ignored, so the first object added stays the stored one.
        if (!m_FriendMap.ContainsKey(info.m_nRoleID))
        {
            m_FriendList.Add(info);
            m_FriendMap.Add(info.m_nRoleID, info);
        }
    }

    // 添加黑名单
    public static void AddBlackList(FriendInfo info)
    {
        if (!m_BlackMap.ContainsKey(info.m_nRoleID))
        {
            m_BlackList.Add(info);
            m_BlackMap.Add(info.m_nRoleID, info);
        }
        
    }

    public static bool IsInFriendList(uint nRoleID)
    {
        if (m_FriendMap.ContainsKey(nRoleID))
            return true;
        return false;
    }

    public static bool IsInBlackList(uint nRoleID)
    {
        if (m_BlackMap.ContainsKey(nRoleID))
            return true;
        return false;
    }

    /// <summary>
    /// Returns the removed object, or null if the ID was not present. List.Remove matches by
    /// reference, which works because both collections hold the same instance.
    /// </summary>
    public static FriendInfo RemoveFromFriendList(uint nRoleID)
    {
        if (m_FriendMap.ContainsKey(nRoleID))
        {
            FriendInfo info = m_FriendMap[nRoleID];
            m_FriendMap.Remove(nRoleID);
            m_FriendList.Remove(info);
            return info;
        }
        return null;
    }

    public static FriendInfo RemoveFromBlackList(uint nRoleID)
    {
        if (m_BlackMap.ContainsKey(nRoleID))
        {
            FriendInfo info = m_BlackMap[nRoleID];
            m_BlackMap.Remove(nRoleID);
            m_BlackList.Remove(info);
            return info;
        }
        return null;
    }

    // 更新好友数据
    public static void UpdateFriendList(FriendInfo newInfo)
    {
        // For a known ID the stored object is kept and overwritten field by field. newInfo itself
        // is not stored in that case.
        if (m_FriendMap.ContainsKey(newInfo.m_nRoleID))
        {
            FriendInfo info = m_FriendMap[newInfo.m_nRoleID];
            info.CopyFrom(newInfo);
        }
        else
        {
            AddFriendList(newInfo);
        }
    }

    // 更新黑名单
    public static void UpdateBlackList(FriendInfo newInfo)
    {
        if (m_BlackMap.ContainsKey(newInfo.m_nRoleID))
        {
            FriendInfo info = m_BlackMap[newInfo.m_nRoleID];
            info.CopyFrom(newInfo);
        }
        else
        {
            AddBlackList(newInfo);
        }
    }

    /// <summary>
    /// The main player is never added. New playmates go to index 0, so the list runs from newest to
    /// oldest.
    /// </summary>
    public static void AddPlayMate(FriendInfo info)
    {
        if (NewPlayer.IsMainPlayer(info.m_nRoleID))
            return;
        if (!m_PlayMateMap.ContainsKey(info.m_nRoleID))
        {
            m_PlayMateList.Insert(0, info);
            m_PlayMateMap.Add(info.m_nRoleID, info);
        }
    }

    /// <summary>
    /// Same rules as AddPlayMate: the main player is skipped and the newest entry goes first.
    /// </summary>
    public static void AddChatMate(FriendInfo info)
    {
        if (NewPlayer.IsMainPlayer(info.m_nRoleID))
            return;
        if (!m_ChatMateMap.ContainsKey(info.m_nRoleID))
        {
            m_ChatMateList.Insert(0, info);
            m_ChatMateMap.Add(info.m_nRoleID, info);
        }
    }

    /// <summary>
    /// A missing entry goes through AddPlayMate, so it lands at the front and the main-player check
    /// still applies.
    /// </summary>
    public static void UpdatePlayMate(FriendInfo newInfo)
    {
        if (m_PlayMateMap.ContainsKey(newInfo.m_nRoleID))
        {
            FriendInfo info = m_PlayMateMap[newInfo.m_nRoleID];
            info.CopyFrom(newInfo);
        }
        else
        {
            AddPlayMate(newInfo);
        }
    }

    /// <summary>
    /// Mirrors UpdatePlayMate for chat partners.
    /// </summary>
    public static void UpdatChatMate(FriendInfo newInfo)
    {
        if (m_ChatMateMap.ContainsKey(newInfo.m_nRoleID))
        {
            FriendInfo info = m_ChatMateMap[newInfo.m_nRoleID];
            info.CopyFrom(newInfo);
        }
        else
        {
            AddChatMate(newInfo);
        }
    }
    /// <summary>
    /// 获取处于黑名单中的好友
    /// </summary>
    /// <param name="roleId">角色ID</param>
    /// <returns>null表示roleId的角色不在好友表中</returns>
    public static FriendInfo GetBlackFriend(uint roleId)
    {
        if (m_BlackMap.ContainsKey(roleId))
        {
            return m_BlackMap[roleId];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 获取好友基本信息内容
    /// </summary>
    /// <param name="roleId">角色ID</param>
    /// <returns>null表示roleId的角色不在好友表中</returns>
    public static FriendInfo GetFriend(uint roleId)
    {
        if (FriendData.m_FriendMap.ContainsKey(roleId))
        {
            return m_FriendMap[roleId];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 能否与好友发生如下关系
    /// </summary>
    /// <param name="mode">我与好友的关系</param>
    /// <param name="meIsBoy">我是男生</param>
    /// <param name="themIsBoy">他是男生</param>
    public static bool IsExitRelationship(FriendRelation mode, bool meIsBoy, bool themIsBoy)
    {
        // Rules out a relation only when it contradicts the two sexes. Modes not named here always
        // pass. For example, me a boy and them a girl with BrotherAndBrother returns false, while
        // BrotherAndSister returns true.
        if (meIsBoy)
        {
            if (mode == FriendRelation.SisterAndSister)
                return false;
            if (themIsBoy)
            {
                if (mode == FriendRelation.BrotherAndSister ||
                    mode == FriendRelation.SisterAndBrother)
                    return false;
            }
            else
            {
                if (mode == FriendRelation.BrotherAndBrother)
                    return false;
            }
        }
        else
        {
            if (mode == FriendRelation.BrotherAndBrother)
                return false;
            if (themIsBoy)
            {
                if (mode == FriendRelation.SisterAndSister)
                    return false;
            }
            else
            {
                if (mode == FriendRelation.BrotherAndSister ||
                    mode == FriendRelation.SisterAndBrother)
                    return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Maps a relation name to a tip key, then resolves it through SystemTips. Any value not listed
    /// falls back to the Fri_Default key.
    /// </summary>
    public static string GetRelNameTipString(FriendRelationName friendName)
    {
        string tip = "Fri_Default";
        switch (friendName)
        {
            case FriendRelationName.BrotherOld:
                tip = "Fri_Brother1";
                break;
            case FriendRelationName.BrotherYoung:
                tip = "Fri_Brother2";
                break;
            case FriendRelationName.SisterOld:
                tip = "Fri_Sister1";
                break;
            case FriendRelationName.SisterYong:
                tip = "Fri_Sister2";
                break;
            case FriendRelationName.FactionBoss:
                tip = "Fri_Gang1";
                break;
            case FriendRelationName.FactionBrother:
                tip = "Fri_Gang2";
                break;
            case FriendRelationName.Master:
                tip = "Fri_Teacher1";
                break;
            case FriendRelationName.Apprentice:
                tip = "Fri_Teacher2";
                break;
            case FriendRelationName.Host:
                tip = "Fri_Ds1";
                break;
            case FriendRelationName.Servant:
                tip = "Fri_Ds2";
                break;
            case FriendRelationName.Ldol:
                tip = "Fri_Star1";
                break;
            case FriendRelationName.Fans:
                tip = "Fri_Star2";
                break;
            default:
                tip = "Fri_Default";
                break;
        }

        return SystemTips.GetTipsContent(tip);
    }

    /// <summary>
    /// Resets every shared field, including search state, nearby players and the player's own
    /// position, back to the same values as the initializers.
    /// </summary>
    public static void ClearFriendCache()
    {
        m_FriendList.Clear();
        m_FriendMap.Clear();
        m_BlackList.Clear();
        m_BlackMap.Clear();
        m_PlayMateList.Clear();
        m_PlayMateMap.Clear();
        m_ChatMateList.Clear();
        m_ChatMateMap.Clear();
        m_SearchFirst.Clear();
        m_DicSearchSecondLevel.Clear();
        m_searchCurrentItems = new byte[4];
        m_searchCurrentType = FindFriendType.Name;
        m_nearbyPlayerList.Clear();
        m_OwnPlayerPostion = new Vector2();
    }
    #endregion

    /// <summary>
    /// Reads a ushort count and then that many FriendMsgInfo records, adding each one to the
    /// blacklist. Role IDs already there are skipped by AddBlackList.
    /// </summary>
    public static void SerializeFriend(NetReadBuffer DataIn)
    {
        UInt16 num = DataIn.GetUShort();
        for (UInt16 i = num; i > 0; i--)
        {
            FriendMsgInfo Info = new FriendMsgInfo();
            Info.doDecode(DataIn);
            FriendInfo _info = new FriendInfo();
            _info.SetFriendMsgInfo(Info);
            AddBlackList(_info);
        }
    }

    /// <summary>
    /// Looks in the friend map first and the blacklist second. A note, if present, wins over the
    /// role name. For example, a friend with an empty note shows the role name, and an ID found in
    /// neither map returns defaultName.
    /// </summary>
    public static string GetFriendDisplayName(UInt32 roleId, string defaultName)
    {
        string displayName = defaultName;

        if (FriendData.m_FriendMap.ContainsKey(roleId) == true)
        {
            FriendInfo info = FriendData.m_FriendMap[roleId];
            
                    if (info != null)
                    {
                        if (string.IsNullOrEmpty(info.m_strNotes))
                        {
                            displayName = info.m_strRoleName;
                        }
                        else
                        {
                            displayName = info.m_strNotes;
                        }
                    }
                
        }
        else if (FriendData.m_BlackMap.ContainsKey(roleId) == true)
        {
            FriendInfo info = FriendData.m_BlackMap[roleId];
            if (info != null)
            {
                if (string.IsNullOrEmpty(info.m_strNotes))
                {
                    displayName = info.m_strRoleName;
                }
                else
                {
                    displayName = info.m_strNotes;
                }
            }
        }

        return displayName;
    }

    /// <summary>
    /// The object's own note wins. Without one, the stored entry for the same role ID is consulted,
    /// with this object's role name as the fallback. A note on the stored copy is therefore still
    /// shown.
    /// </summary>
    public static string GetFriendDisplayName(FriendInfo info)
    {
        string displayName = info.m_strNotes;
        if (string.IsNullOrEmpty(displayName))
        {
            displayName = GetFriendDisplayName(info.m_nRoleID, info.m_strRoleName);
        }

        return displayName;
    }
}

public class FriendUIApplyData
{
    public uint m_nRoleId;
    public string m_strRoleName;
    public Byte m_bSex;

    public bool m_bIsVIP;
    public UInt16 m_nVIPLevel;
}
