/// <summary>
/// Server failure reply to a crystal purchase. doDecode reads only an error string, and CreateMsg
/// returns a new empty instance.
/// </summary>
public class GameMsg_S2C_BuyCrystalFail : GameMsgBase
{
	public string m_strError = string.Empty;
	public GameMsg_S2C_BuyCrystalFail() : base((int)GameMsgType.BuyCrystalFail)
	{
	}
	public override bool doDecode(NetReadBuffer DataIn)
	{
		this.m_strError = DataIn.GetPerfixString();
		return true;
	}
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_BuyCrystalFail();
	}
}
