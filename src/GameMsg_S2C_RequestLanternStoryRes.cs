/*
 * Server reply with a lantern story: the echoed story type, zone ID and stage ID, a counted list
 * of NPC bytes, then a counted list of story lines decoded by LanternStroyInfo.
 */
using System.Collections.Generic;
public class GameMsg_S2C_RequestLanternStoryRes : GameMsgBase
{
	public byte m_StoryType;
	public byte m_ZoneID;
	public byte m_StageID;
	public List<byte> m_NpcList = new List<byte>();
	public List<LanternStroyInfo> m_LineList = new List<LanternStroyInfo>();
	public GameMsg_S2C_RequestLanternStoryRes() : base((int)GameMsgType.MSG_S2C_RequestLanternStoryRes)
	{
	}
	public override bool doDecode(NetReadBuffer DataIn)
	{
		this.m_StoryType = DataIn.GetByte();
		this.m_ZoneID = DataIn.GetByte();
		this.m_StageID = DataIn.GetByte();
		// Both counts are ushorts, and a zero count leaves its list empty. NPC entries are single
		// bytes, so each lies in 0 to 255.
		ushort num = DataIn.GetUShort();
		for (int i = 0; i < (int)num; i++)
		{
			byte item = DataIn.GetByte();
			this.m_NpcList.Add(item);
		}
		num = DataIn.GetUShort();
		for (int j = 0; j < (int)num; j++)
		{
			LanternStroyInfo lanternStroyInfo = new LanternStroyInfo();
			lanternStroyInfo.DoDecode(DataIn);
			this.m_LineList.Add(lanternStroyInfo);
		}
		return true;
	}
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RequestLanternStoryRes();
	}
}
