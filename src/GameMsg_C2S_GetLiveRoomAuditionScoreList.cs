/// <summary>
/// Client request for one page of live-room audition scores, encoded as the ushort page number and
/// then the first-open flag.
/// </summary>
public class GameMsg_C2S_GetLiveRoomAuditionScoreList : GameMsgBase
{
	public ushort m_nPage;
	public bool m_bIsFirstOpen;
	public GameMsg_C2S_GetLiveRoomAuditionScoreList() : base(7713)
	{
	}
	public override bool doEncode(NetWriteBuffer DataOut)
	{
		DataOut.PutUShort(this.m_nPage);
		DataOut.PutBool(this.m_bIsFirstOpen);
		return true;
	}
}
