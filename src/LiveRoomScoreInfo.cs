/// <summary>
/// One row of a live room's score list.
/// </summary>
public class LiveRoomScoreInfo
{
	public ushort m_Place;
	/// <summary>
	/// Starts empty, so a row that is never decoded still has a non-null name.
	/// </summary>
	public string m_RoleName = string.Empty;
	public uint m_PerfectCount;
	public uint m_GoodCount;
	public uint m_Special;
	public uint m_Mark;

	/// <summary>
	/// Reads the row in the server's order: place, name, then four unsigned counts. Moving any read
	/// shifts every field after it.
	/// </summary>
	public void doDecode(NetReadBuffer DataIn)
	{
		this.m_Place = DataIn.GetUShort();
		this.m_RoleName = DataIn.GetPerfixString();
		this.m_PerfectCount = DataIn.GetUInt();
		this.m_GoodCount = DataIn.GetUInt();
		this.m_Special = DataIn.GetUInt();
		this.m_Mark = DataIn.GetUInt();
	}
}
