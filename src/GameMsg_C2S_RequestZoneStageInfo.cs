/// <summary>
/// Client request for one zone stage's details, carrying only the stage index byte.
/// </summary>
public class GameMsg_C2S_RequestZoneStageInfo : GameMsgBase
{
	public byte m_StageIndex;
	public GameMsg_C2S_RequestZoneStageInfo() : base(8201)
	{
	}
	public override bool doEncode(NetWriteBuffer DataOut)
	{
		DataOut.PutByte(this.m_StageIndex);
		return true;
	}
}
