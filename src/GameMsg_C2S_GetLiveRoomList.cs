/// <summary>
/// Client request for a page of the live-room list; the only field written is the ushort page
/// number.
/// </summary>
public class GameMsg_C2S_GetLiveRoomList : GameMsgBase
{
	public ushort m_nPage;
	public GameMsg_C2S_GetLiveRoomList() : base(7684)
	{
	}
	public override bool doEncode(NetWriteBuffer DataOut)
	{
		DataOut.PutUShort(this.m_nPage);
		return true;
	}
}
