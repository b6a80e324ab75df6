/// <summary>
/// Server failure reply to entering a stage: an error-type byte followed by an error string, read
/// in that order.
/// </summary>
public class GameMsg_S2C_EnterStageFail : GameMsgBase
{
	public byte m_ErrorType;
	public string m_strError = string.Empty;
	public GameMsg_S2C_EnterStageFail() : base((int)GameMsgType.MSG_S2C_EnterStageFail)
	{
	}
	public override bool doDecode(NetReadBuffer DataIn)
	{
		this.m_ErrorType = DataIn.GetByte();
		this.m_strError = DataIn.GetPerfixString();
		return true;
	}
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_EnterStageFail();
	}
}
