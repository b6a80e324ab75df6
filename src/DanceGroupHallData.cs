/*
 * Holds the dance group hall listing on the client. DanceGroupInfo decodes one group from a
 * NetReadBuffer. DanceGroupHallData merges the groups of each GameMsg_S2C_SendDanceGroupInfoList
 * into a static list and a static dictionary keyed by group id, both holding the same objects, so
 * a group sent twice is updated in place rather than listed twice. It also tracks the server's
 * total, a capped count of groups with pending requests, and the list size after the last
 * addition.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 舞团信息
/// </summary>
public class DanceGroupInfo
{
    /// <summary>
    /// 序号
    /// </summary>
    public int m_index;

    /// <summary>
    /// 舞团ID
    /// </summary>
    public uint m_nGroupID;

    /// <summary>
    /// 舞团名字
    /// </summary>
    public string m_strGroupName = string.Empty; 

    /// <summary>
    /// 团长ID
    /// </summary>
    public uint m_nLeaderRoleID;

    /// <summary>
    /// 团长名字
    /// </summary>
    public string m_strLeaderRoleName = string.Empty;

    /// <summary>
    /// 舞团LEVEL
    /// </summary>
    public ushort m_nGroupLevel;

    /// <summary>
    /// 舞团班徽ID
    /// </summary>
    public ushort m_nGroupLogoID;

    /// <summary>
    /// 舞团荣誉
    /// </summary>
    public uint m_nHonor;

    /// <summary>
    /// 舞团简介
    /// </summary>
    public string m_strGroupIntro = string.Empty;

    /// <summary>
    /// 创建时间
    /// </summary>
    public uint m_strCreateDate;

    /// <summary>
    /// 是否能申请加入
    /// </summary>
    public bool m_bCanRequestEnter;

    /// <summary>
    /// 是否有申请请求
    /// </summary>
    public bool m_bHaveRequest;

    /// <summary>
    /// 舞团人数
    /// </summary>
    public ushort m_nMemberCount;

    /// <summary>
    /// 团长是否是VIP
    /// </summary>
    public bool m_bLeaderIsVIP;

    /// <summary>
    /// 团长VIP等级
    /// </summary>
    public ushort m_nLeaderVIPLevel;

    /// <summary>
    /// 舞团最大成员数
    /// </summary>
    public ushort m_nMaxMemberCount;

    /// <summary>
    /// 舞团称号
    /// </summary>
    public ushort m_nEffectID;

    public DanceGroupInfo()
    { }

    /// <summary>
    /// Reads in wire order, which differs from the field order: the max member count follows the
    /// member count, and the leader VIP flag and level come after it, before the effect id.
    /// </summary>
    public void doDecode(NetReadBuffer DataIn)
    {
        m_nGroupID = DataIn.GetUInt();
        m_strGroupName = DataIn.GetPerfixString();
        m_nLeaderRoleID = DataIn.GetUInt();
        m_strLeaderRoleName = DataIn.GetPerfixString();
        m_nGroupLevel = DataIn.GetUShort();
        m_nGroupLogoID = DataIn.GetUShort();
        m_nHonor = DataIn.GetUInt();
        m_strGroupIntro = DataIn.GetPerfixString();
		m_strCreateDate = DataIn.GetUInt();
		m_bCanRequestEnter = DataIn.GetBool();
		m_bHaveRequest = DataIn.GetBool();
		m_nMemberCount = DataIn.GetUShort();
		m_nMaxMemberCount = DataIn.GetUShort();
		m_bLeaderIsVIP = DataIn.GetBool();
		m_nLeaderVIPLevel = DataIn.GetUShort();
		m_nEffectID = DataIn.GetUShort();
    }
}

public class DanceGroupHallData 
{
	public DanceGroupHallData()
	{
	}

	/// <summary>
	/// Groups in arrival order; m_GroupInfoMap holds the same objects keyed by group id, and
	/// AddNewInfo keeps the two in step.
	/// </summary>
	public static List<DanceGroupInfo> m_DanceGroupList = new List<DanceGroupInfo>(); 
	public static Dictionary<uint, DanceGroupInfo> m_GroupInfoMap = new Dictionary<uint, DanceGroupInfo>();
	public static uint m_MaxCount = 0;
	public static int m_ApplyCount = 0;
	public static int m_RequestIndex = 0;
	public static List<DanceGroupInfo> GetDanceGroupList()
	{
		return m_DanceGroupList;
	}

	/// <summary>
	/// Linear search of the list, not the map; returns null when no group has the id.
	/// </summary>
	public static DanceGroupInfo GetDanceGroupInfoById(uint id)
	{
		DanceGroupInfo info = null;
		foreach(DanceGroupInfo tempInfo in m_DanceGroupList)
		{
			if(tempInfo.m_nGroupID == id)
			{
				info = tempInfo;
				break;
			}
		}
		return info;
	}

	/// <summary>
	/// Each group with a pending request raises m_ApplyCount by one up to 5, so seven such groups
	/// give 5; the count runs before the duplicate check, so a group sent again counts again. A
	/// null message changes nothing.
	/// </summary>
	public static void AddDanceGroupInfoList(GameMsg_S2C_SendDanceGroupInfoList  msg)
	{
		if(msg != null)
		{
			
			foreach(DanceGroupInfo info in msg.m_GroupInfoList)
			{
				if(info.m_bHaveRequest)
				{
					if(m_ApplyCount < 5)
					{
						m_ApplyCount = m_ApplyCount + 1;
					}
				}
				AddNewInfo(info);
			}
			// m_MaxCount takes the server's total, not the number of groups held.
			m_MaxCount = msg.m_nTotal;
		}
	}

	/// <summary>
	/// m_RequestIndex keeps its value here.
	/// </summary>
	public static void ClearDanceGroupHallCache()
	{
		m_MaxCount = 0;
		m_ApplyCount = 0;
		m_DanceGroupList.Clear();
		m_GroupInfoMap.Clear();
	}

	/// <summary>
	/// A new id gets a 1-based m_index one past the current count (3 groups held gives 4), and
	/// m_RequestIndex becomes the new count. For a known id the fields are copied into the stored
	/// object, which keeps its m_index and list place; the passed object is not stored.
	/// </summary>
	public static void AddNewInfo(DanceGroupInfo info)
	{
		if(m_GroupInfoMap.ContainsKey(info.m_nGroupID) == false)
		{
			info.m_index = m_DanceGroupList.Count +1;
			m_DanceGroupList.Add(info);
			m_GroupInfoMap.Add(info.m_nGroupID, info);
			m_RequestIndex = m_DanceGroupList.Count;
		}
		else
		{
			DanceGroupInfo groupInfo = m_GroupInfoMap[info.m_nGroupID];
			groupInfo.m_nGroupID = info.m_nGroupID;
			groupInfo.m_strGroupName = info.m_strGroupName;
			groupInfo.m_nLeaderRoleID = info.m_nLeaderRoleID;
			groupInfo.m_strLeaderRoleName = info.m_strLeaderRoleName;
			groupInfo.m_nGroupLevel = info.m_nGroupLevel;
			groupInfo.m_nGroupLogoID = info.m_nGroupLogoID;
			groupInfo.m_nHonor = info.m_nHonor;
			groupInfo.m_strGroupIntro = info.m_strGroupIntro;
			groupInfo.m_strCreateDate = info.m_strCreateDate;
			groupInfo.m_bCanRequestEnter = info.m_bCanRequestEnter;
			groupInfo.m_bHaveRequest = info.m_bHaveRequest;
			groupInfo.m_nMemberCount = info.m_nMemberCount ;
			groupInfo.m_nMaxMemberCount = info.m_nMaxMemberCount;
			groupInfo.m_nEffectID = info.m_nEffectID;
		}
	}
}
