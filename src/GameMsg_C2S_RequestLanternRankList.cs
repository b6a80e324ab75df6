/// <summary>
/// Client request for a page of the lantern rank list; it writes just the requested page as a
/// ushort.
/// </summary>
public class GameMsg_C2S_RequestLanternRankList : GameMsgBase
{
	public ushort m_RequestPage;
	public GameMsg_C2S_RequestLanternRankList() : base(8213)
	{
	}
	public override bool doEncode(NetWriteBuffer DataOut)
	{
		DataOut.PutUShort(this.m_RequestPage);
		return true;
	}
}
