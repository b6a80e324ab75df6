/// <summary>
/// Server failure reply to a lantern story request. It echoes story type, zone ID and stage ID as
/// three bytes, in the order the request wrote them, then an error string.
/// </summary>
public class GameMsg_S2C_RequestLanternStoryFail : GameMsgBase
{
	public byte m_StoryType;
	public byte m_ZoneID;
	public byte m_StageID;
	public string m_strError = string.Empty;
	public GameMsg_S2C_RequestLanternStoryFail() : base((int)GameMsgType.MSG_S2C_RequestLanternStoryFail)
	{
	}
	public override bool doDecode(NetReadBuffer DataIn)
	{
		this.m_StoryType = DataIn.GetByte();
		this.m_ZoneID = DataIn.GetByte();
		this.m_StageID = DataIn.GetByte();
		this.m_strError = DataIn.GetPerfixString();
		return true;
	}
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RequestLanternStoryFail();
	}
}
