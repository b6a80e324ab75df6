/// <summary>
/// Server success reply to a stage skip, reading the new active zone byte and then the new active
/// stage byte.
/// </summary>
public class GameMsg_S2C_SkipStageSuc : GameMsgBase
{
	public byte m_NewActivedZone;
	public byte m_NewActivedStage;
	public GameMsg_S2C_SkipStageSuc() : base((int)GameMsgType.OP_Request_Boss_Skip_Responce)
	{
	}
	public override bool doDecode(NetReadBuffer DataIn)
	{
		this.m_NewActivedZone = DataIn.GetByte();
		this.m_NewActivedStage = DataIn.GetByte();
		return true;
	}
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SkipStageSuc();
	}
}
