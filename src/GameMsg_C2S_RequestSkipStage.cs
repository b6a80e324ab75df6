/// <summary>
/// Client request to skip a lantern stage, carrying only the stage index byte.
/// </summary>
public class GameMsg_C2S_RequestSkipStage : GameMsgBase
{
	public byte m_StageIndex;
	public GameMsg_C2S_RequestSkipStage() : base(8220)
	{
	}
	public override bool doEncode(NetWriteBuffer DataOut)
	{
		DataOut.PutByte(this.m_StageIndex);
		return true;
	}
}
