/// <summary>
/// Server update of crystal recovery: the current crystal count as a ushort, then the countdown as
/// a float. CreateMsg returns a fresh instance to decode into.
/// </summary>
public class GameMsg_S2C_CrystalRecover : GameMsgBase
{
	public ushort m_CurCrystal;
	public float m_Countdown;
	public GameMsg_S2C_CrystalRecover() : base((int)GameMsgType.MSG_S2C_CrystalRecover)
	{
	}
	public override bool doDecode(NetReadBuffer DataIn)
	{
		this.m_CurCrystal = DataIn.GetUShort();
		this.m_Countdown = DataIn.GetFloat();
		return true;
	}
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_CrystalRecover();
	}
}
