/// <summary>
/// One row of the live-room audition score list: role ID, role name, place, score and a tide byte,
/// read in that order.
/// </summary>
public class LiveRoomAuditionScoreInfo
{
	public uint m_RoleID;
	public string m_RoleName = string.Empty;
	public ushort m_Place;
	public uint m_Score;
	public LiveRoomAuditionScoreTide m_bTide;
	public void doDecode(NetReadBuffer DataIn)
	{
		this.m_RoleID = DataIn.GetUInt();
		this.m_RoleName = DataIn.GetPerfixString();
		this.m_Place = DataIn.GetUShort();
		this.m_Score = DataIn.GetUInt();
		// The byte is cast straight to LiveRoomAuditionScoreTide, and C# keeps values with no
		// named member as they are.
		this.m_bTide = (LiveRoomAuditionScoreTide)DataIn.GetByte();
	}
}
