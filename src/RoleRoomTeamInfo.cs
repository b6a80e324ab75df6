/*
 * Holds small records for room teams, team scores and heartbeat pairing. Each doDecode reads only
 * its own fields in a fixed order, so records can be decoded back to back from one shared buffer.
 */
using System;
using System.Collections.Generic;


public class RoleRoomTeamInfo
{
	public uint					m_nRoleID;							//角色id
	public byte					m_eRoomTeamMode;					//角色房间团队模式
    public byte                 m_eRoomTeamColor;                   //角色团队颜色

	public RoleRoomTeamInfo(){}

	public void doDecode(NetReadBuffer DataIn)
	{
		m_nRoleID			= DataIn.GetUInt();
		m_eRoomTeamMode		= DataIn.GetByte();
        m_eRoomTeamColor    = DataIn.GetByte();
	}
}
public class RoleTeamMarkInfo
{
    public byte m_eRoomTeamColor;
    public Int32 m_TeamMark;

    public RoleTeamMarkInfo() { }

    public void doDecode(NetReadBuffer DataIn)
    {
        m_eRoomTeamColor = DataIn.GetByte();
        m_TeamMark = DataIn.GetInt();
    }
    public override string ToString()
    {
        // For example, color 2 and mark 150 give "TeamColor2 TeamMark:150", with no separator
        // after TeamColor.
        return "TeamColor" + m_eRoomTeamColor + " TeamMark:" + m_TeamMark;
    }
}

public class HeartBeatTeamInfo
{
    public byte m_HeartBeatTeam;
    public bool m_SelectEachOther;
    public List<UInt32> m_TeamMember = new List<uint>();
    public HeartBeatTeamInfo()
    {
    }
    public void doDecode(NetReadBuffer DataIn)
    {
        // Reads the team byte and the mutual-select flag, then a ushort count of uint member IDs,
        // which are appended to m_TeamMember.
        m_HeartBeatTeam = DataIn.GetByte();
        m_SelectEachOther = DataIn.GetBool();
        UInt16 count = DataIn.GetUShort();
        for (int i = 0; i < count; i++)
        {
            UInt32 id = DataIn.GetUInt();
            m_TeamMember.Add(id);
        }
    }
}
public class HeartBeatMarkInfo
{
    public byte m_HeartBeatTeam;
    public UInt32 m_HeartBeatMark;
    public UInt32 m_HeartBeatTeamMark;
    public HeartBeatMarkInfo()
    {
    }
    public void doDecode(NetReadBuffer DataIn)
    {
        // A team byte, then two uints: the individual mark before the team mark.
        m_HeartBeatTeam = DataIn.GetByte();
        m_HeartBeatMark = DataIn.GetUInt();
        m_HeartBeatTeamMark = DataIn.GetUInt();
    }
}

public class HeartBeatEffectInfo
{
    public byte m_EffectLev;
    public Int32 m_HBPoint;
    public HeartBeatEffectInfo()
    {
    }
    public void doDecode(NetReadBuffer DataIn)
    {
        m_EffectLev = DataIn.GetByte();
        m_HBPoint = DataIn.GetInt();
    }
}
