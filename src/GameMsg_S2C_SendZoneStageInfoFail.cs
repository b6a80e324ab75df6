/// <summary>
/// Server failure reply to a zone stage info request, decoding just an error string into
/// m_strError.
/// </summary>
public class GameMsg_S2C_SendZoneStageInfoFail : GameMsgBase
{
	public string m_strError = string.Empty;
	public GameMsg_S2C_SendZoneStageInfoFail() : base((int)GameMsgType.MSG_S2C_SendZoneStageInfoFail)
	{
	}
	public override bool doDecode(NetReadBuffer DataIn)
	{
		this.m_strError = DataIn.GetPerfixString();
		return true;
	}
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SendZoneStageInfoFail();
	}
}
