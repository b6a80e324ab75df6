/*
 * One live-room entry in the room list: ID, name, status, mode, audience count, extra content,
 * then a counted list of player names.
 */
using System.Collections.Generic;
public class LiveRoomBriefInfo
{
	public uint m_nRoomID;
	public string m_nRoomName = string.Empty;
	public byte m_RoomStatus;
	/// <summary>
	/// The default of 3 is overwritten by every decode.
	/// </summary>
	public byte m_nModeID = 3;
	public ushort m_nAudienceCount;
	public string m_strOtherContent = string.Empty;
	public List<string> m_szPlayerName = new List<string>();
	public void doDecode(NetReadBuffer DataIn)
	{
		this.m_nRoomID = DataIn.GetUInt();
		this.m_nRoomName = DataIn.GetPerfixString();
		this.m_RoomStatus = DataIn.GetByte();
		this.m_nModeID = DataIn.GetByte();
		this.m_nAudienceCount = DataIn.GetUShort();
		this.m_strOtherContent = DataIn.GetPerfixString();
		// Names are appended after a ushort count, so decoding twice into one object keeps the
		// earlier names.
		ushort num = DataIn.GetUShort();
		for (int i = 0; i < (int)num; i++)
		{
			this.m_szPlayerName.Add(DataIn.GetPerfixString());
		}
	}
}
