/// <summary>
/// Server reply with one zone stage's full details, passed whole to
/// LanternZoneStageCompleteInfo.DoDecode, which fills m_StageInfo.
/// </summary>
public class GameMsg_S2C_SendZoneStageInfo : GameMsgBase
{
	public LanternZoneStageCompleteInfo m_StageInfo = new LanternZoneStageCompleteInfo();
	public GameMsg_S2C_SendZoneStageInfo() : base((int)GameMsgType.MSG_S2C_SendZoneStageInfo)
	{
	}
	public override bool doDecode(NetReadBuffer DataIn)
	{
		this.m_StageInfo.DoDecode(DataIn);
		return true;
	}
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SendZoneStageInfo();
	}
}
