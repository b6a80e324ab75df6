/*
 * Holds dance group records decoded field by field from a NetReadBuffer. Each decoder reads in a
 * fixed order that must match the sender's layout, because one field read out of place shifts
 * every later value. MyDanceGroupInfo has two layouts: a full one that includes profile and
 * announcement text, and a shorter one without them.
 */
using UnityEngine;

public class MyDanceGroupInfo
{
    public uint m_nGroupID;
    /// <summary>
    /// The string fields start empty rather than null until they are decoded.
    /// </summary>
    public string m_strGroupName = string.Empty;
    public uint m_nLeaderRoleID;
    public string m_strLeaderRoleName = string.Empty;
    public ushort m_nLevel;
    public ushort m_nColor;
    public ushort m_nBadge;
    public ushort m_nEffect;
    public uint m_nResA;
    public uint m_nResB;
    public uint m_nResC;
    public uint m_nResAMax;
    public uint m_nResBMax;
    public uint m_nResCMax;
    public uint m_nHonor;
    public string m_strProfile = string.Empty;
    public string m_strAnnouncement = string.Empty;
    public uint m_nCreateTime;
    public bool m_bCanRequestEnter;
    public float m_nLastDismissTime;
    public float m_nLastCancelDismissTime;

    /// <summary>
    /// Five title name strings, filled in order by both decoders.
    /// </summary>
    public string m_nTitleName1 = string.Empty;
    public string m_nTitleName2 = string.Empty;
    public string m_nTitleName3 = string.Empty;
    public string m_nTitleName4 = string.Empty;
    public string m_nTitleName5 = string.Empty;
    public uint m_nMaxMemberCount;


    public MyDanceGroupInfo()
    { 
    }

    /// <summary>
    /// Full layout: ID, name, leader ID and leader name, four ushorts, six resource uints, honor,
    /// profile, announcement, creation time, join flag, two times, five title names and the member
    /// cap.
    /// </summary>
    public void doDecodeAll(NetReadBuffer DataIn)
    {
        m_nGroupID = DataIn.GetUInt();
        m_strGroupName = DataIn.GetPerfixString();
        m_nLeaderRoleID = DataIn.GetUInt();
        m_strLeaderRoleName = DataIn.GetPerfixString();
        m_nLevel = DataIn.GetUShort();
        m_nColor = DataIn.GetUShort();
        m_nBadge = DataIn.GetUShort();
        m_nEffect = DataIn.GetUShort();
        m_nResA = DataIn.GetUInt();
        m_nResB = DataIn.GetUInt();
        m_nResC = DataIn.GetUInt();
        m_nResAMax = DataIn.GetUInt();
        m_nResBMax = DataIn.GetUInt();
        m_nResCMax = DataIn.GetUInt();
        m_nHonor = DataIn.GetUInt();
        m_strProfile = DataIn.GetPerfixString();
        m_strAnnouncement = DataIn.GetPerfixString();
        m_nCreateTime = DataIn.GetUInt();
        m_bCanRequestEnter = DataIn.GetBool();
        // Both times arrive as uint and are stored in float fields.
        uint time1 = DataIn.GetUInt();
        m_nLastDismissTime = time1;
        uint time2 = DataIn.GetUInt();
        m_nLastCancelDismissTime = time2;
        m_nTitleName1 = DataIn.GetPerfixString();
        m_nTitleName2 = DataIn.GetPerfixString();
        m_nTitleName3 = DataIn.GetPerfixString();
        m_nTitleName4 = DataIn.GetPerfixString();
        m_nTitleName5 = DataIn.GetPerfixString();
        m_nMaxMemberCount = DataIn.GetUInt();
    }

    /// <summary>
    /// Same order as doDecodeAll without profile and announcement. Those two keep their previous
    /// values, which are empty strings on a new object.
    /// </summary>
    public void doDecodeData(NetReadBuffer DataIn)
    {
        m_nGroupID = DataIn.GetUInt();
        m_strGroupName = DataIn.GetPerfixString();
        m_nLeaderRoleID = DataIn.GetUInt();
        m_strLeaderRoleName = DataIn.GetPerfixString();
        m_nLevel = DataIn.GetUShort();
        m_nColor = DataIn.GetUShort();
        m_nBadge = DataIn.GetUShort();
        m_nEffect = DataIn.GetUShort();
        m_nResA = DataIn.GetUInt();
        m_nResB = DataIn.GetUInt();
        m_nResC = DataIn.GetUInt();
        m_nResAMax = DataIn.GetUInt();
        m_nResBMax = DataIn.GetUInt();
        m_nResCMax = DataIn.GetUInt();
        m_nHonor = DataIn.GetUInt();
        m_nCreateTime = DataIn.GetUInt();
        m_bCanRequestEnter = DataIn.GetBool();
        uint time1 = DataIn.GetUInt();
        m_nLastDismissTime = time1;
        uint time2 = DataIn.GetUInt();
        m_nLastCancelDismissTime = time2;
        m_nTitleName1 = DataIn.GetPerfixString();
        m_nTitleName2 = DataIn.GetPerfixString();
        m_nTitleName3 = DataIn.GetPerfixString();
        m_nTitleName4 = DataIn.GetPerfixString();
        m_nTitleName5 = DataIn.GetPerfixString();
        m_nMaxMemberCount = DataIn.GetUInt();
    }
}

public class DanceGroupMember
{
    public byte m_nPosition;
    public uint m_nRoleId;
    public string m_strRoleName = string.Empty;
    public byte m_nSex;
    public ushort m_nLevel;
    public byte m_nState;
    public uint m_nContribution;
    public uint m_nTotalContibution;
    public uint m_nLastOffLineTime;
    public bool m_bIsVIP;
    public ushort m_nVIPLevel;

    public DanceGroupMember()
    {
    }

    /// <summary>
    /// Order: position byte, role ID, name, sex byte, level, state byte, two contribution uints,
    /// last offline time, then the VIP flag and level.
    /// </summary>
    public void doDecode(NetReadBuffer DataIn)
    {
        m_nPosition = DataIn.GetByte();
        m_nRoleId = DataIn.GetUInt();
        m_strRoleName = DataIn.GetPerfixString();
        m_nSex = DataIn.GetByte();
        m_nLevel = DataIn.GetUShort();
        m_nState = DataIn.GetByte();
        m_nContribution = DataIn.GetUInt();
        m_nTotalContibution = DataIn.GetUInt();
        m_nLastOffLineTime = DataIn.GetUInt();
        m_bIsVIP = DataIn.GetBool();
        m_nVIPLevel = DataIn.GetUShort();
    }
}

public class ApplyMemberInfo
{
    public uint m_nRoleID;
    public string m_strRoleName = string.Empty;
    public byte m_nSex;
    public ushort m_nLevel;
    public uint m_nExpiredTime;
    public bool m_bIsVIP;
    public ushort m_nVIPLevel;

    public ApplyMemberInfo()
    {
    }

    /// <summary>
    /// Order: role ID, name, sex, level, expiry time, then the VIP flag and level. It shares the
    /// name, sex, level and VIP fields with DanceGroupMember, but has no position, state or
    /// contribution.
    /// </summary>
    public void doDecode(NetReadBuffer DataIn)
    {
        m_nRoleID = DataIn.GetUInt();
        m_strRoleName = DataIn.GetPerfixString();
        m_nSex = DataIn.GetByte();
        m_nLevel = DataIn.GetUShort();
        m_nExpiredTime = DataIn.GetUInt();
        m_bIsVIP = DataIn.GetBool();
        m_nVIPLevel = DataIn.GetUShort();
    }
}

/// <summary>
/// 舞团活动表现评级基础信息
/// </summary>
public class DanceGroupActivityStarBaseInfo
{
    public ushort m_nStarLevel;
    /// <summary>
    /// m_strName starts as null, unlike the string fields of the other classes here.
    /// </summary>
    public string m_strName;
    public ushort m_nProgressValue;
    public ushort m_conLow;
    public ushort m_conMid;
    public ushort m_conHigh;
}
