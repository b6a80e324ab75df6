/*
 * Keeps the client's copy of the player's dance group state, filled from server data and read by
 * other game code. Three small classes decode fixed-order fields from a NetReadBuffer, and
 * MyDanceGroupData holds all group state in static fields shared by every caller. A full sync
 * comes through one of the two SerializeMyDanceGroup overloads; later updates merge into the
 * existing objects by role id, keeping each member and applicant list in step with its map.
 * Changes to group info rebuild the authority lists and position titles and copy the group name
 * and position onto the main player's RoleAttr. ClearDanceGroupCache resets everything.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Only the three fields read by doDecodeBaseInfo come from a buffer in this class; the counts,
/// rule text and collections are set by other code and copied into the cached instance by
/// MyDanceGroupData.ObjToObj.
/// </summary>
public class DanceGroupActivityInfo
{
	public ushort m_nPacketDay;
    public ushort m_nStarLevel;
    public uint m_nCurrentPowerValue;
    public ushort m_nNormalCount;
    public ushort m_nTotalNormalCount;
    public ushort m_nMoneyCount;      
    public ushort m_nTotalMoneyCount; 
    public ushort m_nMoneyNum;
    public ushort m_nMCoinCount; 
    public ushort m_nMCoinNum;
    public ushort m_nTotalMCoinCount;
    
    public string m_strRuleContent;

    /// <summary>
    /// Keyed by star level; ObjToObj rebuilds this map using each cell's own m_nStarLevel as the
    /// key.
    /// </summary>
    public Dictionary<ushort, DanceGroupActivityStarBaseInfo> m_starBaseInfoList = new Dictionary<ushort, DanceGroupActivityStarBaseInfo>();
    /// <summary>
    /// Keyed by day. ObjToObj copies the list references, so the cached info and the source message
    /// share the same reward lists.
    /// </summary>
    public Dictionary<ushort, List<RewardItemElem>> m_packetRewardList = new Dictionary<ushort, List<RewardItemElem>>();
    public List<ushort> m_openPacketList = new List<ushort>();
    public List<RewardItemElem> m_rewardList = new List<RewardItemElem>();

    /// <summary>
    /// Reads a ushort, a ushort and then a uint. The order must match the sender's, or every later
    /// read in the same buffer is shifted.
    /// </summary>
    public void doDecodeBaseInfo(NetReadBuffer DataIn)
    {
        m_nPacketDay = DataIn.GetUShort(); 
        m_nStarLevel = DataIn.GetUShort();
        m_nCurrentPowerValue = DataIn.GetUInt(); 
    }
}

/// <summary>
/// One shop entry decoded from the network, plus intro text looked up locally from the item table.
/// </summary>
public class DanceGroupShopItemInfo
{
    public ushort       m_nId;
    public ushort       m_itemId;
    public ushort       m_nCount;
	public int          m_nMatune;
    public ushort       m_nExchangeCount;
	public ushort		m_nNeedContributionValue;
	public ushort		m_useCount;
	public string		m_strInfo = string.Empty;
	
	/// <summary>
	/// Reads five fields in a fixed order: ushort, ushort, ushort, int, ushort, ushort. m_useCount
	/// is not part of the wire data and is left unset here.
	/// </summary>
	public void doDecode(NetReadBuffer DataIn)
	{
		m_nId = DataIn.GetUShort();
		m_itemId = DataIn.GetUShort();
		m_nCount = DataIn.GetUShort();
		m_nMatune = DataIn.GetInt();
        m_nExchangeCount = DataIn.GetUShort();
        m_nNeedContributionValue = DataIn.GetUShort();
		// The intro text is not in the packet; it comes from the static item table, so that data
		// must be available when the entry is decoded.
		m_strInfo = StaticData.ItemDataMgr.GetByID(m_itemId).m_strIntro;
	}
}

/// <summary>
/// A single group log entry; m_nDay decides which of MyDanceGroupData's three day maps it goes
/// into.
/// </summary>
public class DanceGroupRecordInfo
{
    public uint m_nGroupId;
    public uint m_nRoleId;
    public string m_strContent;
    public uint m_nRecordTime;
    public ushort m_nDay;

    /// <summary>
    /// Wire order: uint group id, uint role id, length-prefixed string, uint time, ushort day.
    /// </summary>
    public void doDecode(NetReadBuffer DataIn)
    {
        m_nGroupId = DataIn.GetUInt(); 
        m_nRoleId = DataIn.GetUInt();
        m_strContent = DataIn.GetPerfixString();
        m_nRecordTime = DataIn.GetUInt();
        m_nDay = DataIn.GetUShort();
    }
}

// 拥有的舞团数据
public class MyDanceGroupData
{
    #region  任何时候都存在的数据
    /// <summary>
    /// 玩家是否加入了舞团
    /// </summary>
    public static bool m_HasDanceGroup = false;
    /// <summary>
    /// 舞团id
    /// </summary>
    public static uint m_MyGroupId = 0;
    /// <summary>
    /// 自己的position，0成员…1-外交官…2-管理员…3-副舞长…4-舞长
    /// </summary>
    public static byte m_MyPosition = 0;
    /// <summary>
    /// 自己的当日贡献
    /// </summary>
    public static uint m_MyContribution = 0;
    #endregion

    #region 舞团有关数据
    /// <summary>
    /// 当前舞团的数据
    /// </summary>
    public static MyDanceGroupInfo m_MyGroupInfo = new MyDanceGroupInfo();
    /// <summary>
    /// 团长副团长管理为文字，其他为数字。团长是数组最后一个，方便排序
    /// </summary>
    public static List<DanceGroupMember> m_DanceGroupMemberList = new List<DanceGroupMember>();
    /// <summary>
    /// 按等级排序
    /// </summary>
    public static List<ApplyMemberInfo> m_ApplyMemberList = new List<ApplyMemberInfo>();
    /// <summary>
    /// 舞团成员数据地图
    /// </summary>
    public static Dictionary<uint, DanceGroupMember> m_GroupMemberMap = new Dictionary<uint, DanceGroupMember>();
    /// <summary>
    /// 申请人数据地图
    /// </summary>
    public static Dictionary<uint, ApplyMemberInfo> m_ApplyMemberMap = new Dictionary<uint, ApplyMemberInfo>();
    /// <summary>
    /// 职位名称列表0-成员…1-外交官…2-管理员…3-副舞长…4-舞长
    /// </summary>
    public static List<string> m_PositionTitle = new List<string>();

    /// <summary>
    /// These three lists are rebuilt from a fixed table by ArrangePositionAuth. HasPower reads them
    /// for positions 4, 3 and 2, and all three stay empty until the first rebuild.
    /// </summary>
    public static List<AuthorityType> m_LeaderAuth = new List<AuthorityType>();   //舞长权限
    public static List<AuthorityType> m_ViceLeaderAuth = new List<AuthorityType>();   //副舞长权限
    public static List<AuthorityType> m_OperaterAuth = new List<AuthorityType>();   //管理员权限
    /// <summary>
    /// Keyed by effect id. SerializeDanceGroupTuanhuiLockState replaces the whole map, and a
    /// successful unlock stores false for that id.
    /// </summary>
    public static Dictionary<ushort, bool> m_effectLockStateList = new Dictionary<ushort, bool>();  //舞团可解锁特效锁定状态

    /// <summary>
    /// ClearDanceGroupCache replaces this instance, so a reference kept elsewhere keeps pointing at
    /// the old data.
    /// </summary>
    public static DanceGroupActivityInfo m_activityInfo = new DanceGroupActivityInfo();
    /// <summary>
    /// Set by SerializeDanceGroupRecords and reset only by ClearDanceGroupCache; AddRecord leaves
    /// it unchanged.
    /// </summary>
    public static bool m_HasRecrods = false;
    /// <summary>
    /// Becomes true only after an activity info result with error code 0.
    /// </summary>
    public static bool m_HasActivity = false;
    /// <summary>
    /// Each day map is keyed by m_nRecordTime. Dictionary.Add throws ArgumentException if two
    /// records on the same day share a time.
    /// </summary>
    public static Dictionary<uint, DanceGroupRecordInfo> m_firstDayRecords = new Dictionary<uint, DanceGroupRecordInfo>();
    public static Dictionary<uint, DanceGroupRecordInfo> m_secondDayRecords = new Dictionary<uint, DanceGroupRecordInfo>();
    public static Dictionary<uint, DanceGroupRecordInfo> m_thirdDayRecords = new Dictionary<uint, DanceGroupRecordInfo>();

    //管理中心
    public static List<MyDanceGroupUI_Manage_ApplyItem> m_ManagerApplyItemList = new List<MyDanceGroupUI_Manage_ApplyItem>();
    #endregion

    /// <summary>
    /// Binary full sync. The wire order is group id, valid flag, and then only if id is non-zero
    /// and the flag is true: has-group flag, group details, applicants, members. Unlike the message
    /// overload, this path never sets BadgeId or EffectId on RoleAttr.
    /// </summary>
    public static void SerializeMyDanceGroup(NetReadBuffer DataIn)
    {
        m_MyGroupId = DataIn.GetUInt();
        bool bIsValid = DataIn.GetBool();
        if(m_MyGroupId != 0 && bIsValid)
        {
            // Read only on the valid branch; when the id is 0 or the flag is false,
            // m_HasDanceGroup keeps its previous value.
            m_HasDanceGroup = DataIn.GetBool();
            if (m_HasDanceGroup)
            {
                // 读取所有可显示的舞团详细数据
                m_MyGroupInfo.doDecodeAll(DataIn);

                // A ushort count followed by that many applicant records. The applicants come
                // before the members on the wire.
                ushort count = DataIn.GetUShort();
                for (int i = 0; i < count; i++)
                {
                    ApplyMemberInfo info = new ApplyMemberInfo();
                    info.doDecode(DataIn);
                    UpdateApplyInfo(info);
                }
                // Members must be processed before the RoleAttr assignments below, because
                // UpdateMemberInfo sets m_MyPosition when it meets the player's own role id.
                ushort memberCount = DataIn.GetUShort();
                for (int i = 0; i < memberCount; i++)
                {
                    DanceGroupMember member = new DanceGroupMember();
                    member.doDecode(DataIn);
                    UpdateMemberInfo(member);
                }
                // 加入舞团时候在聊天框显示舞团公告
                if (!string.IsNullOrEmpty(m_MyGroupInfo.m_strAnnouncement))
                {
                    // The announcement is shown in the group chat channel whenever a non-empty one
                    // arrives with the sync.
                    MainLogic.AddChatHint(ChatChannel.DanceGroup, m_MyGroupInfo.m_strAnnouncement, (byte)ArenaHintLevel.AHL_Hint);
                }
            }
        }
        
        // Runs even when no group was read; the title rebuild then works on whatever m_MyGroupInfo
        // already holds and fills its empty title fields with defaults.
        ArrangePositionAuth();
        ArrangePositionTitle();

        // 设置自己数据中的相应舞团信息，以便显示
        NewPlayer.MainPlayer.RoleAttr.DanceGroup = m_MyGroupInfo.m_strGroupName;
        // If the player's own role id was not in the member list, this copies the position left
        // from earlier.
        NewPlayer.MainPlayer.RoleAttr.DanceGroupPos = m_MyPosition;
    }

    /// <summary>
    /// Message-based full sync with the same guard as the binary overload. UpdateGroupAllInfo also
    /// sets m_HasDanceGroup and m_MyGroupId, writes badge and effect to RoleAttr and posts the
    /// announcement.
    /// </summary>
    public static void SerializeMyDanceGroup(GameMsg_S2C_DanceGroupInfo msg)
    {
        m_MyGroupId = msg.m_nGroupID;
        bool bIsValid = msg.m_bIsValid;
        if (m_MyGroupId != 0 && bIsValid)
        {
            UpdateGroupAllInfo(msg.m_MyGroupInfo);

            int count = msg.m_ApplyMemberList.Count;
            for(int i = 0; i < count; i++)
            {
                UpdateApplyInfo(msg.m_ApplyMemberList[i]);
            }
            int memberCount = msg.m_DanceGroupMemberList.Count;
            for (int i = 0; i < memberCount; i++)
            {
                UpdateMemberInfo(msg.m_DanceGroupMemberList[i]);
            }

            // Only star level, packet day and power value are taken from the activity part of the
            // message.
            UpdateActivityAllInfo(msg.m_DGActivityInfo);
        }

        // Also runs when the group is invalid, so titles and authority are rebuilt from the
        // existing m_MyGroupInfo.
        ArrangePositionAuth();
        ArrangePositionTitle();

        // 设置自己数据中的相应舞团信息，以便显示
        NewPlayer.MainPlayer.RoleAttr.DanceGroup = m_MyGroupInfo.m_strGroupName;
        NewPlayer.MainPlayer.RoleAttr.DanceGroupPos = m_MyPosition;
    }

    /// <summary>
    /// Replaces the whole lock map. m_idList and m_stateList are paired by index, so m_stateList
    /// needs at least as many entries as m_idList. A repeated id makes Add throw.
    /// </summary>
    public static void SerializeDanceGroupTuanhuiLockState(GameMsgBase msg)
    {
        // The cast throws InvalidCastException if a different message type is passed in.
        GameMsg_S2C_SelectDanceGroupTuanhuiResult resultMsg = (GameMsg_S2C_SelectDanceGroupTuanhuiResult)msg;
        m_effectLockStateList.Clear();
        // The count is truncated to ushort. With 70000 ids, the loop would handle only 70000 −
        // 65536 = 4464 of them.
        ushort count = (ushort)resultMsg.m_idList.Count;
        for (ushort i = 0; i < count; ++i)
        {
            m_effectLockStateList.Add(resultMsg.m_idList[i], resultMsg.m_stateList[i]);
        }
    }

    /// <summary>
    /// Only an error code of 0 for an id already in the map changes anything; unlock results for
    /// unknown ids are ignored.
    /// </summary>
    public static void SerializeDanceGroupTuanhuiUnlock(GameMsgBase msg)
    {
        GameMsg_S2C_UnlockDanceGroupTuanhuiResult resultMsg = (GameMsg_S2C_UnlockDanceGroupTuanhuiResult)msg;
        // 解锁成功，就在字典移除，然后重新加回
        if (resultMsg.m_nErrorCode == 0 && m_effectLockStateList.ContainsKey(resultMsg.m_nLockId))
        {
            // Remove followed by Add leaves the id in the map with the value false.
            m_effectLockStateList.Remove(resultMsg.m_nLockId);
            m_effectLockStateList.Add(resultMsg.m_nLockId, false);
        }
    }

    /// <summary>
    /// On a non-zero error code nothing changes, including m_HasActivity. On success the four
    /// collections are cleared first because ObjToObj appends to them: without the clear, its
    /// dictionary Adds would throw on existing keys and the lists would fill with duplicates.
    /// </summary>
    public static void SerializeDanceGroupActivityInfo(GameMsgBase msg)
    {
        GameMsg_S2C_DanceGroupActivityStarGetInfoResult resultMsg = (GameMsg_S2C_DanceGroupActivityStarGetInfoResult)msg;
        if (resultMsg.m_nErrorCode == 0)
        {
            m_HasActivity = true;

            // 先清空原有数据
            m_activityInfo.m_starBaseInfoList.Clear();
            m_activityInfo.m_packetRewardList.Clear();
            m_activityInfo.m_openPacketList.Clear();
            m_activityInfo.m_rewardList.Clear();
            
            // ObjToObj never reassigns either parameter, so passing them by ref has the same
            // effect as passing them by value.
            ObjToObj(ref resultMsg.m_activityInfo, ref m_activityInfo);
        }
    }

    /// <summary>
    /// Copies the scalars and creates new star cells, but adds the reward lists and reward items by
    /// reference. outInfo's dictionaries must not already hold the incoming keys, or Add throws.
    /// </summary>
    static void ObjToObj(ref DanceGroupActivityInfo inInfo, ref DanceGroupActivityInfo outInfo)
    {
        outInfo.m_nPacketDay = inInfo.m_nPacketDay;
        outInfo.m_nStarLevel = inInfo.m_nStarLevel;
        outInfo.m_nCurrentPowerValue = inInfo.m_nCurrentPowerValue;
        outInfo.m_nNormalCount = inInfo.m_nNormalCount;
        outInfo.m_nTotalNormalCount = inInfo.m_nTotalNormalCount;
        outInfo.m_nMoneyCount = inInfo.m_nMoneyCount;
        outInfo.m_nTotalMoneyCount = inInfo.m_nTotalMoneyCount;
        outInfo.m_nMoneyNum = inInfo.m_nMoneyNum;
        outInfo.m_nMCoinCount = inInfo.m_nMCoinCount;
        outInfo.m_nTotalMCoinCount = inInfo.m_nTotalMCoinCount;
        outInfo.m_nMCoinNum = inInfo.m_nMCoinNum;
        outInfo.m_strRuleContent = inInfo.m_strRuleContent;

        foreach (ushort lev in inInfo.m_starBaseInfoList.Keys)
        {
            // Always true, since the loop is walking this dictionary's own keys.
            if (inInfo.m_starBaseInfoList.ContainsKey(lev))
            {
                DanceGroupActivityStarBaseInfo cell = new DanceGroupActivityStarBaseInfo();
                cell.m_nStarLevel = inInfo.m_starBaseInfoList[lev].m_nStarLevel;
                cell.m_nProgressValue = inInfo.m_starBaseInfoList[lev].m_nProgressValue;
                cell.m_conLow = inInfo.m_starBaseInfoList[lev].m_conLow;
                cell.m_conMid = inInfo.m_starBaseInfoList[lev].m_conMid;
                cell.m_conHigh = inInfo.m_starBaseInfoList[lev].m_conHigh;
                cell.m_strName = inInfo.m_starBaseInfoList[lev].m_strName;

                // Each cell is keyed by its own m_nStarLevel rather than by the source key. Two
                // source cells with the same star level make Add throw.
                outInfo.m_starBaseInfoList.Add(cell.m_nStarLevel, cell);
            }
        }
        foreach (ushort day in inInfo.m_packetRewardList.Keys)
        {
            if (inInfo.m_packetRewardList.ContainsKey(day))
            {
                outInfo.m_packetRewardList.Add(day, inInfo.m_packetRewardList[day]);
            }
        }
        // Both list counts are truncated to ushort, so more than 65535 entries would not all be
        // copied.
        ushort openCount = (ushort)inInfo.m_openPacketList.Count;
        for (ushort i = 0; i < openCount; i++)
        {
            outInfo.m_openPacketList.Add(inInfo.m_openPacketList[i]);
        }

        ushort rewardCount = (ushort)inInfo.m_rewardList.Count;
        for (ushort i = 0; i < rewardCount; i++)
        {
            outInfo.m_rewardList.Add(inInfo.m_rewardList[i]);
        }
    }

    /// <summary>
    /// Overwrites only star level and power value, without checking any error code.
    /// </summary>
    public static void SerializeDanceGroupActivityAddPower(GameMsgBase msg)
    {
        GameMg_S2C_DanceGroupActivityAddPowerResult resultMsg = (GameMg_S2C_DanceGroupActivityAddPowerResult)msg;
        m_activityInfo.m_nStarLevel = resultMsg.m_nStarLevel;
        m_activityInfo.m_nCurrentPowerValue = resultMsg.m_nCurrentPowerValue;
    }

    /// <summary>
    /// Rebuilds all three day maps from copies of the incoming records. For example, a record with
    /// m_nDay 2 and time 1000 becomes m_secondDayRecords[1000]. Records with a day outside 1 to 3
    /// are dropped.
    /// </summary>
    public static void SerializeDanceGroupRecords(List<DanceGroupRecordInfo> infoList)
    {
        m_HasRecrods = true;

        m_firstDayRecords.Clear();
        m_secondDayRecords.Clear();
        m_thirdDayRecords.Clear();
        // The record count is truncated to ushort before the loop.
        ushort recordCount = (ushort)infoList.Count;
        for (ushort i = 0; i < recordCount; i++)
        {
            DanceGroupRecordInfo info = new DanceGroupRecordInfo();
            info.m_nGroupId = infoList[i].m_nGroupId;
            info.m_nRecordTime = infoList[i].m_nRecordTime;
            info.m_nRoleId = infoList[i].m_nRoleId;
            info.m_strContent = infoList[i].m_strContent;
            info.m_nDay = infoList[i].m_nDay;
            switch (infoList[i].m_nDay)
            {
                case 1: m_firstDayRecords.Add(info.m_nRecordTime, info); break;
                case 2: m_secondDayRecords.Add(info.m_nRecordTime, info); break;
                case 3: m_thirdDayRecords.Add(info.m_nRecordTime, info); break;
                default: break;
            }
        }
    }

    /// <summary>
    /// Adds a single copied record to the existing day maps without clearing them. A record time
    /// already present for that day makes Add throw, and a day outside 1 to 3 drops the record.
    /// </summary>
    public static void AddRecord(GameMsgBase msg)
    {
        GameMsg_S2C_DanceGroupAddRecrodsNotify resultMsg = (GameMsg_S2C_DanceGroupAddRecrodsNotify)msg;
        DanceGroupRecordInfo info = new DanceGroupRecordInfo();
        info.m_nDay = resultMsg.m_recordInfo.m_nDay;
        info.m_nGroupId = resultMsg.m_recordInfo.m_nGroupId;
        info.m_nRecordTime = resultMsg.m_recordInfo.m_nRecordTime;
        info.m_nRoleId = resultMsg.m_recordInfo.m_nRoleId;
        info.m_strContent = resultMsg.m_recordInfo.m_strContent;
        switch (info.m_nDay)
        {
            case 1: m_firstDayRecords.Add(info.m_nRecordTime, info); break;
            case 2: m_secondDayRecords.Add(info.m_nRecordTime, info); break;
            case 3: m_thirdDayRecords.Add(info.m_nRecordTime, info); break;
            default: break;
        }
    }

    // 更新舞团信息
    public static void UpdateGroupAllInfo(MyDanceGroupInfo info)
    {
        // Copies field by field into the existing instance, so any code holding a reference to
        // m_MyGroupInfo sees the new values.
        m_MyGroupInfo.m_nGroupID = info.m_nGroupID;
        m_MyGroupInfo.m_strGroupName = info.m_strGroupName;
        m_MyGroupInfo.m_nLeaderRoleID = info.m_nLeaderRoleID;
        m_MyGroupInfo.m_strLeaderRoleName = info.m_strLeaderRoleName;
        m_MyGroupInfo.m_nLevel=info.m_nLevel;
        m_MyGroupInfo.m_nColor = info.m_nColor;
        m_MyGroupInfo.m_nBadge = info.m_nBadge;
        m_MyGroupInfo.m_nEffect = info.m_nEffect;
        m_MyGroupInfo.m_nResA = info.m_nResA;
        m_MyGroupInfo.m_nResB = info.m_nResB;
        m_MyGroupInfo.m_nResC = info.m_nResC;
        m_MyGroupInfo.m_nResAMax = info.m_nResAMax;
        m_MyGroupInfo.m_nResBMax = info.m_nResBMax;
        m_MyGroupInfo.m_nResCMax = info.m_nResCMax;
        m_MyGroupInfo.m_nHonor = info.m_nHonor;
        m_MyGroupInfo.m_strProfile = info.m_strProfile;
        m_MyGroupInfo.m_strAnnouncement = info.m_strAnnouncement;
        m_MyGroupInfo.m_nCreateTime = info.m_nCreateTime;
        m_MyGroupInfo.m_bCanRequestEnter = info.m_bCanRequestEnter;
        m_MyGroupInfo.m_nLastDismissTime = info.m_nLastDismissTime;
        m_MyGroupInfo.m_nLastCancelDismissTime = info.m_nLastCancelDismissTime;
        m_MyGroupInfo.m_nTitleName1 = info.m_nTitleName1;
        m_MyGroupInfo.m_nTitleName2 = info.m_nTitleName2;
        m_MyGroupInfo.m_nTitleName3 = info.m_nTitleName3;
        m_MyGroupInfo.m_nTitleName4 = info.m_nTitleName4;
        m_MyGroupInfo.m_nTitleName5 = info.m_nTitleName5;
        m_MyGroupInfo.m_nMaxMemberCount = info.m_nMaxMemberCount;

        // Marks the player as a group member, then rebuilds authority and titles. The title
        // rebuild replaces any empty title names with default texts.
        m_HasDanceGroup = true;
        m_MyGroupId = info.m_nGroupID;
        ArrangePositionAuth();
        ArrangePositionTitle();

        // 设置自己数据中的相应舞团信息，以便显示
        NewPlayer.MainPlayer.RoleAttr.DanceGroup = m_MyGroupInfo.m_strGroupName;
        // Badge and effect are narrowed to byte, so a value of 300 would be stored as 44.
        NewPlayer.MainPlayer.RoleAttr.BadgeId = (byte)m_MyGroupInfo.m_nBadge;
        NewPlayer.MainPlayer.RoleAttr.EffectId = (byte)m_MyGroupInfo.m_nEffect;

        // 加入舞团时候在聊天框显示舞团公告
        if (!string.IsNullOrEmpty(m_MyGroupInfo.m_strAnnouncement))
        {
            MainLogic.AddChatHint(ChatChannel.DanceGroup, m_MyGroupInfo.m_strAnnouncement, (byte)ArenaHintLevel.AHL_Hint);
        }
    }

    // 更新舞团活动信息
    public static void UpdateActivityAllInfo(DanceGroupActivityInfo info)
    {
        // Only these three scalar fields change; activity collections and counts are untouched.
        m_activityInfo.m_nStarLevel = info.m_nStarLevel;
		m_activityInfo.m_nPacketDay = info.m_nPacketDay;
        m_activityInfo.m_nCurrentPowerValue = info.m_nCurrentPowerValue;
    }

    // 广播通知帮派信息
    public static void UpdateGroupDataInfo(MyDanceGroupInfo info)
    {
        // Same field copy as UpdateGroupAllInfo except that profile and announcement keep their
        // current values, and no chat hint is posted.
        m_MyGroupInfo.m_nGroupID = info.m_nGroupID;
        m_MyGroupInfo.m_strGroupName = info.m_strGroupName;
        m_MyGroupInfo.m_nLeaderRoleID = info.m_nLeaderRoleID;
        m_MyGroupInfo.m_strLeaderRoleName = info.m_strLeaderRoleName;
        m_MyGroupInfo.m_nLevel = info.m_nLevel;
        m_MyGroupInfo.m_nColor = info.m_nColor;
        m_MyGroupInfo.m_nBadge = info.m_nBadge;
        m_MyGroupInfo.m_nEffect = info.m_nEffect;
        m_MyGroupInfo.m_nResA = info.m_nResA;
        m_MyGroupInfo.m_nResB = info.m_nResB;
        m_MyGroupInfo.m_nResC = info.m_nResC;
        m_MyGroupInfo.m_nResAMax = info.m_nResAMax;
        m_MyGroupInfo.m_nResBMax = info.m_nResBMax;
        m_MyGroupInfo.m_nResCMax = info.m_nResCMax;
        m_MyGroupInfo.m_nHonor = info.m_nHonor;
        m_MyGroupInfo.m_nCreateTime = info.m_nCreateTime;
        m_MyGroupInfo.m_bCanRequestEnter = info.m_bCanRequestEnter;
        m_MyGroupInfo.m_nLastDismissTime = info.m_nLastDismissTime;
        m_MyGroupInfo.m_nLastCancelDismissTime = info.m_nLastCancelDismissTime;
        m_MyGroupInfo.m_nTitleName1 = info.m_nTitleName1;
        m_MyGroupInfo.m_nTitleName2 = info.m_nTitleName2;
        m_MyGroupInfo.m_nTitleName3 = info.m_nTitleName3;
        m_MyGroupInfo.m_nTitleName4 = info.m_nTitleName4;
        m_MyGroupInfo.m_nTitleName5 = info.m_nTitleName5;
        m_MyGroupInfo.m_nMaxMemberCount = info.m_nMaxMemberCount;

        m_HasDanceGroup = true;
        m_MyGroupId = info.m_nGroupID;
        ArrangePositionAuth();
        ArrangePositionTitle();

        // 设置自己数据中的相应舞团信息，以便显示
        NewPlayer.MainPlayer.RoleAttr.DanceGroup = m_MyGroupInfo.m_strGroupName;
        NewPlayer.MainPlayer.RoleAttr.BadgeId = (byte)m_MyGroupInfo.m_nBadge;
        NewPlayer.MainPlayer.RoleAttr.EffectId = (byte)m_MyGroupInfo.m_nEffect;
    }

    // 更新公告
    public static void UpdateGroupAnnouncement(string newAnnounce)
    {
        // A null or empty announcement is stored but posts nothing to chat.
        m_MyGroupInfo.m_strAnnouncement = newAnnounce;

        // 公告更新时候在聊天框显示舞团公告
        if (!string.IsNullOrEmpty(m_MyGroupInfo.m_strAnnouncement))
        {
            MainLogic.AddChatHint(ChatChannel.DanceGroup, m_MyGroupInfo.m_strAnnouncement, (byte)ArenaHintLevel.AHL_Hint);
        }
    }

    // 更新宣言
    public static void UpdateGroupProfile(string newProfile)
    {
        // Only the cached profile changes; nothing is posted or copied to RoleAttr.
        m_MyGroupInfo.m_strProfile = newProfile;
    }

    // 移除舞团信息
    public static void RemoveGroupInfo()
    {
        // 清除所有舞团相关数据
        ClearDanceGroupCache();

        // RoleAttr gets only its group name reset here; DanceGroupPos, BadgeId and EffectId are
        // not touched in this method.
        NewPlayer.MainPlayer.RoleAttr.DanceGroup = string.Empty;
        NewPlayer.MainPlayer.RoleTitle.RemoveDanceGroup();
    }

    /// <summary>
    /// Group info and activity info get new instances, while the lists and maps are cleared in
    /// place, so outside references to those collections see them empty. m_PositionTitle and the
    /// authority lists are not cleared here.
    /// </summary>
    public static void ClearDanceGroupCache()
    {
        // 清除所有舞团相关数据
        m_HasDanceGroup = false;
        m_MyGroupId = 0;
        m_MyPosition = 0;
        m_MyContribution = 0u;
        m_MyGroupInfo = null;
        m_MyGroupInfo = new MyDanceGroupInfo();
        m_activityInfo = null;
        m_activityInfo = new DanceGroupActivityInfo();
        m_HasActivity = false;
        m_HasRecrods = false;
        m_DanceGroupMemberList.Clear();
        m_ApplyMemberList.Clear();
        m_GroupMemberMap.Clear();
        m_ApplyMemberMap.Clear();
        m_effectLockStateList.Clear();
        m_firstDayRecords.Clear();
        m_secondDayRecords.Clear();
        m_thirdDayRecords.Clear();
        m_ManagerApplyItemList.Clear();
    }

    // 更新舞团名称
    public static void ChangeGroupName(string newName)
    {
        // Changes only the cached name; RoleAttr.DanceGroup is not updated by this method.
        m_MyGroupInfo.m_strGroupName = newName;
    }

    // 帮派等级提升
    public static void UpgradeGroupLevel(ushort newLev, uint newResA, uint newResB, uint newResC)
    {
        // Only the level and the three maximums change; current resource values are kept.
        m_MyGroupInfo.m_nLevel = newLev;
        m_MyGroupInfo.m_nResAMax = newResA;
        m_MyGroupInfo.m_nResBMax = newResB;
        m_MyGroupInfo.m_nResCMax = newResC;
    }

    #region 舞团成员相关方法
    // 更新舞团成员信息
    public static void UpdateMemberInfo(DanceGroupMember info)
    {
        // For a known role id, the fields are copied into the stored object, so the list and the
        // map keep sharing one instance. For a new id, the member is added to both. In either case
        // the list is re-sorted afterwards.
        if (m_GroupMemberMap.ContainsKey(info.m_nRoleId))
        {
            // 如果成员已经存在，直接更新即可
            DanceGroupMember realMember = m_GroupMemberMap[info.m_nRoleId];
            realMember.m_nPosition = info.m_nPosition;
            realMember.m_nRoleId = info.m_nRoleId;
            realMember.m_strRoleName = info.m_strRoleName;
            realMember.m_nSex = info.m_nSex;
            realMember.m_nLevel = info.m_nLevel;
            realMember.m_nState = info.m_nState;
            realMember.m_nContribution = info.m_nContribution;
            realMember.m_nTotalContibution = info.m_nTotalContibution;
            realMember.m_nLastOffLineTime = info.m_nLastOffLineTime;
            realMember.m_bIsVIP = info.m_bIsVIP;
            realMember.m_nVIPLevel = info.m_nVIPLevel;
            // 是否为自己，如果是的话就设置自己的职位和贡献
            if (info.m_nRoleId == NewPlayer.MainPlayer.RoleAttr.RoleID)
            {
                // 如果是改变职位的信息就广播一下
                if (m_MyPosition != info.m_nPosition)
                {
                    m_MyPosition = info.m_nPosition;
                    info.m_nState = 1; //state强制设置上线，发上了线的通知
                    NewPlayer.MainPlayer.RoleAttr.DanceGroupPos = m_MyPosition;
                    // If the titles have not been built yet, GetPositionTitle returns an empty
                    // string and the tip shows no title.
                    string str = SystemTips.GetTipsContent("DanceGroup_ChangePos", new string[] { null, GetPositionTitle(m_MyPosition) });
                    MainLogic.AddChatHint(ChatChannel.System, str);
                }
                // Contribution is refreshed every time the player's own record arrives, whether or
                // not the position changed.
                m_MyContribution = info.m_nContribution;
            }
        }
        else
        {
            // 加入帮派时候，设置自己的position和贡献
            if (info.m_nRoleId == NewPlayer.MainPlayer.RoleAttr.RoleID)
            {
                // The player's own state is forced to 1 before the member is added, so the sort
                // places the player in the higher-state group.
                m_MyPosition = info.m_nPosition;
                m_MyContribution = info.m_nContribution;
                info.m_nState = 1; //state强制设置上线，发上了线的通知
            }
            // 下列的匹配方式是拿角色id和角色名称匹配的，主要是给上线的时候判断别人根据名称给自己加入舞团用的，不然名称会重名
            for (int i = m_DanceGroupMemberList.Count, index = 0; index < i; index++)
            {
                // Removes the first list entry matching either the role id or the name; an earlier
                // entry with the same name but another id is replaced this way. Only the list is
                // searched here, not the map.
                DanceGroupMember member = m_DanceGroupMemberList[index];
                if (member.m_nRoleId == info.m_nRoleId || member.m_strRoleName == info.m_strRoleName)
                {
                    m_DanceGroupMemberList.Remove(member);
                    break;
                }
            }
            m_DanceGroupMemberList.Add(info);
            // The ContainsKey check above ensures this key is new, so Add does not throw here.
            m_GroupMemberMap.Add(info.m_nRoleId, info);
        }
        // 排序
        m_DanceGroupMemberList.Sort(DanceMemberSort);
    }

    // 移除舞团成员
    public static void RemoveMemberInfo(uint roleID)
    {
        // Unknown ids are ignored. The list removal matches the exact instance taken from the map.
        if (m_GroupMemberMap.ContainsKey(roleID))
        {
            DanceGroupMember value = m_GroupMemberMap[roleID];
            m_GroupMemberMap.Remove(roleID);
            m_DanceGroupMemberList.Remove(value);
        }
    }
    #endregion

    #region 申请列表相关方法
    // 更新申请列表
    public static void UpdateApplyInfo(ApplyMemberInfo info)
    {
        // Works like UpdateMemberInfo: a known role id gets its fields copied into the stored
        // instance, and a new one is added to both the list and the map, followed by a sort by
        // level.
        if (m_ApplyMemberMap.ContainsKey(info.m_nRoleID))
        {
            ApplyMemberInfo applyMember = m_ApplyMemberMap[info.m_nRoleID];
            // 如果已存在的话，更新
            applyMember.m_nRoleID = info.m_nRoleID;
            applyMember.m_strRoleName = info.m_strRoleName;
            applyMember.m_nSex = info.m_nSex;
            applyMember.m_nLevel = info.m_nLevel;
            applyMember.m_nExpiredTime = info.m_nExpiredTime;
        }
        else
        {
            // 添加新的申请成员相关值

            m_ApplyMemberList.Add(info);
            m_ApplyMemberMap.Add(info.m_nRoleID, info);
            // Only a player whose role id equals the group's leader id gets the message box for a
            // new applicant.
            if (m_MyGroupInfo.m_nLeaderRoleID == NewPlayer.MainPlayer.RoleAttr.RoleID)
            {
                MsgBoxData.AddMsg(MsgBoxInfoType.Function, UIFlag.UI_MyDanceGroup, info, info.m_strRoleName);
            }
        }
        // 排序
        m_ApplyMemberList.Sort(ApplyMemberSort);
    }

    // 移除申请列表
    public static void RemoveApplyInfo(uint roleID)
    {
        // Unknown ids are ignored; the list removal uses the same instance that was stored in the
        // map.
        if (m_ApplyMemberMap.ContainsKey(roleID))
        {
            ApplyMemberInfo applyMember = m_ApplyMemberMap[roleID];
            m_ApplyMemberMap.Remove(roleID);
            m_ApplyMemberList.Remove(applyMember);
        }
    }
    #endregion

    // 根据舞团成员id获取舞团成员name
    public static string GetMemberNameById(uint roleID)
    {
        // Returns an empty string for an id that is not in the member map.
        string name = string.Empty;
        if (m_GroupMemberMap.ContainsKey(roleID))
        {
            var member = m_GroupMemberMap[roleID];
            name = member.m_strRoleName;
        }
        return name;
    }

    //判断有没有职位的权力
    public static bool HasPower(AuthorityType authType)
    {
        // Positions 4, 3 and 2 are checked against their own lists, and every other position gets
        // false. For example, position 3 asking for Auth_Dismiss gets false because the vice
        // leader list lacks it.
        bool flag = false;
        switch (m_MyPosition)
        {
            case 4:
                if (m_LeaderAuth.Contains(authType))
                {
                    flag = true;
                }
                break;
            case 3:
                if (m_ViceLeaderAuth.Contains(authType))
                {
                    flag = true;
                }
                break;
            case 2:
                if (m_OperaterAuth.Contains(authType))
                {
                    flag = true;
                }
                break;

            default:
                flag = false;
                break;

        }
        return flag;
    }

    // 得到对应职位名称
    public static string GetPositionTitle(byte pos)
    {
        // Returns an empty string when titles are not built or pos is past the end. pos >= 0
        // always holds for a byte.
        string title = string.Empty;
        if (m_PositionTitle.Count > 0)
        {
            if ((pos >= 0) && (pos < m_PositionTitle.Count))
            {
                title = m_PositionTitle[pos];
            }
        }
        return title;
    }

    // 整理职位权限
    private static void ArrangePositionAuth()
    {
        // A fixed permission table rebuilt on every call, with no input from the server.
        m_LeaderAuth.Clear();//舞长权限
        m_LeaderAuth.Add(AuthorityType.Auth_Briefing);
        m_LeaderAuth.Add(AuthorityType.Auth_ChangeInfo);
        m_LeaderAuth.Add(AuthorityType.Auth_MemberControl);
        m_LeaderAuth.Add(AuthorityType.Auth_Application);
        m_LeaderAuth.Add(AuthorityType.Auth_ChangeLeader);
        m_LeaderAuth.Add(AuthorityType.Auth_Dismiss);
        m_LeaderAuth.Add(AuthorityType.Auth_Upgrade);
        m_LeaderAuth.Add(AuthorityType.Auth_Records);

        m_ViceLeaderAuth.Clear();//副舞长权限
        m_ViceLeaderAuth.Add(AuthorityType.Auth_Briefing);
        m_ViceLeaderAuth.Add(AuthorityType.Auth_MemberControl);
        m_ViceLeaderAuth.Add(AuthorityType.Auth_Application);
        m_ViceLeaderAuth.Add(AuthorityType.Auth_Records);

        m_OperaterAuth.Clear();//管理员权限
        m_OperaterAuth.Add(AuthorityType.Auth_Briefing);
        m_OperaterAuth.Add(AuthorityType.Auth_Application);
        m_OperaterAuth.Add(AuthorityType.Auth_Records);
    }

    // 整理职位名称
    private static void ArrangePositionTitle()
    {
        // Defaults are written back into m_MyGroupInfo. The list is filled in reverse, TitleName5
        // at index 0 through TitleName1 at index 4, so it matches the position numbers:
        // GetPositionTitle(4) returns m_nTitleName1.
        m_PositionTitle.Clear();
        if (string.IsNullOrEmpty(m_MyGroupInfo.m_nTitleName5))
        {
            m_MyGroupInfo.m_nTitleName5 = SystemTips.GetTipsContent("DanceGroup_JuniorMen");
        }
        if (string.IsNullOrEmpty(m_MyGroupInfo.m_nTitleName4))
        {
            m_MyGroupInfo.m_nTitleName4 = SystemTips.GetTipsContent("DanceGroup_SeniorMen");
        }
        if (string.IsNullOrEmpty(m_MyGroupInfo.m_nTitleName3))
        {
            m_MyGroupInfo.m_nTitleName3 = SystemTips.GetTipsContent("DanceGroup_Operater");
        }
        if (string.IsNullOrEmpty(m_MyGroupInfo.m_nTitleName2))
        {
            m_MyGroupInfo.m_nTitleName2 = SystemTips.GetTipsContent("DanceGroup_ViceLeader");
        }
        if (string.IsNullOrEmpty(m_MyGroupInfo.m_nTitleName1))
        {
            m_MyGroupInfo.m_nTitleName1 = SystemTips.GetTipsContent("DanceGroup_Leader");
        }
        m_PositionTitle.Add(m_MyGroupInfo.m_nTitleName5);
        m_PositionTitle.Add(m_MyGroupInfo.m_nTitleName4);
        m_PositionTitle.Add(m_MyGroupInfo.m_nTitleName3);
        m_PositionTitle.Add(m_MyGroupInfo.m_nTitleName2);
        m_PositionTitle.Add(m_MyGroupInfo.m_nTitleName1);
    }
    
    /// <summary>
    /// Orders by higher m_nState first, then higher position, then higher level, and returns 0 on a
    /// full tie. For example, two members with equal state at positions 4 and 0 sort the position 4
    /// member first.
    /// </summary>
    private static int DanceMemberSort(DanceGroupMember x, DanceGroupMember y)
    {
        if (x.m_nState > y.m_nState)
        {
            return -1;
        }
        else if (x.m_nState < y.m_nState)
        {
            return 1;
        }
        else
        {
            if (x.m_nPosition > y.m_nPosition)
                return -1;
            else if (x.m_nPosition < y.m_nPosition)
                return 1;
            else
            {
                if (x.m_nLevel > y.m_nLevel)
                {
                    return -1;
                }
                else if (x.m_nLevel < y.m_nLevel)
                {
                    return 1;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Sorts in descending level order: levels 30 and 20 give -(10), so the level 30 applicant
    /// comes first.
    /// </summary>
    private static int ApplyMemberSort(ApplyMemberInfo x, ApplyMemberInfo y)
    {
        return  -(x.m_nLevel-y.m_nLevel);
    }

    //获得舞长的vip等级
    public static ushort GetLeaderShowVIPLevel()
    {
        // Linear scan of the member list. It returns 0 when the leader is not in the list or is
        // not VIP.
        ushort VipLv = 0;
        foreach(DanceGroupMember member in m_DanceGroupMemberList)
        {
            if (member.m_nRoleId == m_MyGroupInfo.m_nLeaderRoleID)
            {
                if (member.m_bIsVIP)
                {
                    VipLv = member.m_nVIPLevel;
                }
                break;
            }
        }
        return VipLv;
    }
}
