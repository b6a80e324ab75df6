/// <summary>
/// Server failure reply to a stage skip, decoding one error string. Its message type is
/// MSG_S2C_RepeatLanternStageFail.
/// </summary>
public class GameMsg_S2C_SkipStageFail : GameMsgBase
{
	public string m_strError = string.Empty;
	public GameMsg_S2C_SkipStageFail() : base((int)GameMsgType.MSG_S2C_RepeatLanternStageFail)
	{
	}
	public override bool doDecode(NetReadBuffer DataIn)
	{
		this.m_strError = DataIn.GetPerfixString();
		return true;
	}
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SkipStageFail();
	}
}
