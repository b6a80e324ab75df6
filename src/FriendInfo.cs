/*
 * Holds one player's entry in the friend, blacklist, playmate or chat lists, plus a small record
 * of accepted requests. FriendInfo is filled from different sources: another FriendInfo, a friend
 * message, an online friend message or a player profile. Each source sets a different subset of
 * fields. Online status is derived from the line number.
 */
using System;

public class FriendInfo
{
    public uint m_nRoleID;
    public string m_strRoleName;

    public string m_strNotes;
    public ushort m_nLev;
    public int m_nRoomID;
    public byte m_nSex;
    public byte m_State;
    public bool m_bPlaying;
    public Byte m_bRelationType;
    public Byte m_bSenderCallBy;
    public Byte m_bSenderCallTo;
    public bool m_bIsVIP;
    public UInt16 m_nVIPLevel;
    public Byte m_nConstellation;

    /// <summary>
    /// A line value above -1 means online. Because the default is 0, an object whose line was never
    /// set reports IsOnLine as true.
    /// </summary>
    private int m_nLine;
    public string m_strLineName = string.Empty;

    public bool IsOnLine { get { return (m_nLine > -1); } }

    public int Line { get { return m_nLine; } set { m_nLine = value; } }

    /// <summary>
    /// Copies every field, including the private line. FriendData's update methods use this to
    /// refresh an existing object in place so that list references stay valid.
    /// </summary>
    public void CopyFrom(FriendInfo info)
    {
        this.m_nRoleID = info.m_nRoleID;
        this.m_strRoleName = info.m_strRoleName;
        this.m_strNotes = info.m_strNotes;
        this.m_nLev = info.m_nLev;
        this.m_nSex = info.m_nSex;
        this.m_nLine = info.m_nLine;
        this.m_strLineName = info.m_strLineName;
        this.m_nRoomID = info.m_nRoomID;
        this.m_State = info.m_State;
        this.m_bRelationType = info.m_bRelationType;
        this.m_bSenderCallBy = info.m_bSenderCallBy;
        this.m_bSenderCallTo = info.m_bSenderCallTo;
        this.m_bIsVIP = info.m_bIsVIP;
        this.m_nVIPLevel = info.m_nVIPLevel;
        this.m_bPlaying = info.m_bPlaying;
        this.m_nConstellation = info.m_nConstellation;
    }

    /// <summary>
    /// Leaves line, room, state, playing flag and constellation untouched, because this message
    /// type does not carry them.
    /// </summary>
    public void SetFriendMsgInfo(FriendMsgInfo info)
    {
        this.m_nRoleID = info.m_nRoleID;
        this.m_strRoleName = info.m_strName;
        this.m_strNotes = info.m_strNotes;
        this.m_nLev = info.m_nLevel;
        this.m_nSex = info.m_nSex;
        this.m_bRelationType = info.m_nRelationType;
        this.m_bSenderCallBy = info.m_bCallBy;
        this.m_bSenderCallTo = info.m_bCallTo;
        this.m_bIsVIP = info.m_bIsVIP;
        this.m_nVIPLevel = info.m_nVIPLevel;
    }

    /// <summary>
    /// Also sets line, line name, room and state. The room ID goes through Convert.ToInt32 into the
    /// int field.
    /// </summary>
    public void SetFriendMsgInfo(FriendMsgOnlineInfo info)
    {
        this.m_nRoleID = info.m_nRoleID;
        this.m_strRoleName = info.m_strName;
        this.m_strNotes = info.m_strNotes;
        this.m_nLev = info.m_nLevel;
        this.m_nSex = info.m_nSex;
        this.m_nLine = info.m_nLine;
        this.m_strLineName = info.m_strLineName;
        this.m_nRoomID = Convert.ToInt32(info.m_nRoomID);
        this.m_State = info.m_bState;
        this.m_bRelationType = info.m_nRelationType;
        this.m_bSenderCallBy = info.m_bCallBy;
        this.m_bSenderCallTo = info.m_bCallTo;
        this.m_bIsVIP = info.m_bIsVIP;
        this.m_nVIPLevel = info.m_nVIPLevel;
    }

    /// <summary>
    /// The VIP flag is derived here rather than copied. For example, a VIP level of 0 gives false
    /// and a level of 3 gives true.
    /// </summary>
    public void SetPlayerInfo(PlayerInfo info)
    {
        this.m_nRoleID = info.m_nRoleID;
        this.m_strRoleName = info.m_strName;
        this.m_nLev = info.m_nLevel;
        this.m_nSex = info.m_nSex;
        this.m_nConstellation = info.m_nConstellation;
        this.m_bIsVIP = info.m_nVIPLevel > 0;
        this.m_nVIPLevel = info.m_nVIPLevel;
    }
}

public class FriendUIAcceptData
{
    public uint m_nRoleId;
    public string m_strRoleName;
    public Byte m_CallTo;
    public Byte m_CallBy;
    public bool m_bIsVIP;
    public UInt16 m_nVIPLevel;
}
