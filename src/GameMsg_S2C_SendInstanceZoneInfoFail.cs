/// <summary>
/// Server failure reply to an instance zone info request, decoding just an error string with
/// GetPerfixString.
/// </summary>
public class GameMsg_S2C_SendInstanceZoneInfoFail : GameMsgBase
{
	public string m_strError = string.Empty;
	public GameMsg_S2C_SendInstanceZoneInfoFail() : base((int)GameMsgType.MSG_S2C_SendInstanceZoneInfoFail)
	{
	}
	public override bool doDecode(NetReadBuffer DataIn)
	{
		this.m_strError = DataIn.GetPerfixString();
		return true;
	}
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SendInstanceZoneInfoFail();
	}
}
