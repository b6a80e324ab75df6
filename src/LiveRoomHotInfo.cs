/// <summary>
/// One hot-list row: role ID, role name, place and hot value. doDecode always returns true, and
/// GameMsg_S2C_GetLiveRoomHotListRes sorts the rows by place.
/// </summary>
public class LiveRoomHotInfo
{
	public uint m_RoleID;
	public string m_RoleName = string.Empty;
	public ushort m_Place;
	public uint m_Hot;
	public bool doDecode(NetReadBuffer DataIn)
	{
		this.m_RoleID = DataIn.GetUInt();
		this.m_RoleName = DataIn.GetPerfixString();
		this.m_Place = DataIn.GetUShort();
		this.m_Hot = DataIn.GetUInt();
		return true;
	}
}
