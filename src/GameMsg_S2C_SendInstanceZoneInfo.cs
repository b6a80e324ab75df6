/// <summary>
/// Server reply with one instance zone's full details; LanternInstanceZoneCompleteInfo.DoDecode
/// reads them from the buffer into m_ZoneInfo.
/// </summary>
public class GameMsg_S2C_SendInstanceZoneInfo : GameMsgBase
{
	public LanternInstanceZoneCompleteInfo m_ZoneInfo = new LanternInstanceZoneCompleteInfo();
	public GameMsg_S2C_SendInstanceZoneInfo() : base((int)GameMsgType.MSG_S2C_SendInstanceZoneInfo)
	{
	}
	public override bool doDecode(NetReadBuffer DataIn)
	{
		this.m_ZoneInfo.DoDecode(DataIn);
		return true;
	}
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SendInstanceZoneInfo();
	}
}
