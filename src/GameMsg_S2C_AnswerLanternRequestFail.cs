/// <summary>
/// Server failure reply to a lantern-invitation answer. doDecode reads one error string with
/// GetPerfixString, and CreateMsg builds a fresh instance.
/// </summary>
public class GameMsg_S2C_AnswerLanternRequestFail : GameMsgBase
{
	public string m_strError = string.Empty;
	public GameMsg_S2C_AnswerLanternRequestFail() : base((int)GameMsgType.MSG_S2C_AnswerLanternRequestFail)
	{
	}
	public override bool doDecode(NetReadBuffer DataIn)
	{
		this.m_strError = DataIn.GetPerfixString();
		return true;
	}
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_AnswerLanternRequestFail();
	}
}
