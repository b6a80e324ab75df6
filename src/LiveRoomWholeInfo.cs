/*
 * Full state of a live room as decoded from the server: room scalars, then dancers, operators and,
 * only for operators, the audience. Each player list is a ushort count followed by RoomPlayerInfo
 * or RoomAudienceInfo records. Each entry is adjusted after decoding, before it is stored.
 */
using System.Collections.Generic;
public class LiveRoomWholeInfo
{
	public uint m_nRoomID;
	public byte m_RoomStatus;
	public byte m_nScene;
	public short m_nMusic;
	public byte m_nMode;
	public byte m_nLevel;
	public bool m_bOpenVote;
	public bool m_bUseDefaultCloth;
	public byte m_bSelfRoomType;
	public bool m_bIsOperator;
	public string m_strRoomName = string.Empty;
	public byte m_RoomType = 3;
	public List<RoomPlayerInfo> m_lstDancer = new List<RoomPlayerInfo>();
	public List<RoomPlayerInfo> m_lstOperator = new List<RoomPlayerInfo>();
	public List<RoomPlayerInfo> m_lstAudience = new List<RoomPlayerInfo>();
	public void doDecode(NetReadBuffer DataIn)
	{
		this.m_nRoomID = DataIn.GetUInt();
		// The wire order differs from the declaration order: the name follows the ID, and the room
		// type follows the name.
		this.m_strRoomName = DataIn.GetPerfixString();
		this.m_RoomType = DataIn.GetByte();
		this.m_RoomStatus = DataIn.GetByte();
		this.m_nScene = DataIn.GetByte();
		this.m_nMusic = DataIn.GetShort();
		this.m_nMode = DataIn.GetByte();
		this.m_nLevel = DataIn.GetByte();
		this.m_bOpenVote = DataIn.GetBool();
		this.m_bUseDefaultCloth = DataIn.GetBool();
		this.m_bSelfRoomType = DataIn.GetByte();
		ushort num = DataIn.GetUShort();
		for (int i = 0; i < (int)num; i++)
		{
			RoomPlayerInfo roomPlayerInfo = new RoomPlayerInfo();
			roomPlayerInfo.doDecode(DataIn);
			// Dancers always end up with m_bIsHost false, regardless of the value decoded.
			roomPlayerInfo.m_bIsHost = false;
			this.m_lstDancer.Add(roomPlayerInfo);
		}
		ushort num2 = DataIn.GetUShort();
		for (int j = 0; j < (int)num2; j++)
		{
			RoomPlayerInfo roomPlayerInfo2 = new RoomPlayerInfo();
			roomPlayerInfo2.doDecode(DataIn);
			// Operator names get a "GM:" prefix; for example, "x" becomes "GM:x".
			roomPlayerInfo2.m_strRoleName = "GM:" + roomPlayerInfo2.m_strRoleName;
			this.m_lstOperator.Add(roomPlayerInfo2);
		}
		this.m_bIsOperator = DataIn.GetBool();
		// The audience section is present only when this flag is true. When it is false, nothing
		// more is read and m_lstAudience stays empty.
		if (this.m_bIsOperator)
		{
			ushort num3 = DataIn.GetUShort();
			for (int k = 0; k < (int)num3; k++)
			{
				RoomAudienceInfo roomAudienceInfo = new RoomAudienceInfo();
				roomAudienceInfo.doDecode(DataIn);
				// Each audience record is converted through Clone, then marked non-host with
				// m_nRoleType set to 2.
				RoomPlayerInfo item = roomAudienceInfo.Clone();
				item.m_bIsHost = false;
				item.m_nRoleType = 2;
				this.m_lstAudience.Add(item);
			}
		}
	}
}
