/*
 * Server reply on entering the live lobby. It carries a GM flag, the room title and rule strings,
 * counted lists of default cloth IDs (male, then female) and a trailing error string.
 */
using System.Collections.Generic;
public class GameMsg_S2C_EnterLiveLobbyRes : GameMsgBase
{
	public bool m_bIsGM;
	public string mLiveRoomTitle = string.Empty;
	public string mLiveRoomRule = string.Empty;
	public List<ushort> m_MaleDefaultCloth = new List<ushort>();
	public List<ushort> m_FemaleDefaultCloth = new List<ushort>();
	public string m_strError = string.Empty;
	public GameMsg_S2C_EnterLiveLobbyRes() : base((int)GameMsgType.ENTER_LIVELOBBY_RESDATA)
	{
	}
	public override bool doDecode(NetReadBuffer DataIn)
	{
		this.m_bIsGM = DataIn.GetBool();
		this.mLiveRoomTitle = DataIn.GetPerfixString();
		this.mLiveRoomRule = DataIn.GetPerfixString();
		// Each list is a ushort count followed by that many ushort IDs, and a zero count leaves
		// the list empty. Items are appended, so decoding twice into one instance keeps the
		// earlier entries.
		ushort num = DataIn.GetUShort();
		for (int i = 0; i < (int)num; i++)
		{
			this.m_MaleDefaultCloth.Add(DataIn.GetUShort());
		}
		num = DataIn.GetUShort();
		for (int j = 0; j < (int)num; j++)
		{
			this.m_FemaleDefaultCloth.Add(DataIn.GetUShort());
		}
		// The error string is read after both lists, so a wrong list count shifts where it is read
		// from.
		this.m_strError = DataIn.GetPerfixString();
		return true;
	}
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_EnterLiveLobbyRes();
	}
}
