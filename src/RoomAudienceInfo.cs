/// <summary>
/// Audience member record in a live room: role ID, name, sex byte, VIP flag and VIP level. Clone
/// turns it into a RoomPlayerInfo for the room's audience list.
/// </summary>
public class RoomAudienceInfo
{
	public uint m_nRoleID;
	public byte m_bSex;
	public bool m_bIsVIP;
	public ushort m_nVIPLevel;
	public string m_strRoleName = string.Empty;
	public void doDecode(NetReadBuffer DataIn)
	{
		this.m_nRoleID = DataIn.GetUInt();
		this.m_strRoleName = DataIn.GetPerfixString();
		this.m_bSex = DataIn.GetByte();
		this.m_bIsVIP = DataIn.GetBool();
		this.m_nVIPLevel = DataIn.GetUShort();
	}
	/// <summary>
	/// Copies only the ID, name, VIP flag and VIP level. m_bSex is not carried over, and other
	/// RoomPlayerInfo fields keep their defaults.
	/// </summary>
	public RoomPlayerInfo Clone()
	{
		return new RoomPlayerInfo
		{
			m_nRoleID = this.m_nRoleID,
			m_strRoleName = this.m_strRoleName,
			m_bIsVIP = this.m_bIsVIP,
			m_nVIPLevel = this.m_nVIPLevel
		};
	}
}
