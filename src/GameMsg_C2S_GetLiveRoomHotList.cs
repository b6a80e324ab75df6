/// <summary>
/// Client request for a page of the live-room hot list: the list type as one byte, then the ushort
/// page.
/// </summary>
public class GameMsg_C2S_GetLiveRoomHotList : GameMsgBase
{
	public HotType m_HotType;
	public ushort m_nPage;
	public GameMsg_C2S_GetLiveRoomHotList() : base(7711)
	{
	}
	public override bool doEncode(NetWriteBuffer DataOut)
	{
		// The enum is cast to a byte, so only values 0 to 255 reach the wire unchanged.
		DataOut.PutByte((byte)this.m_HotType);
		DataOut.PutUShort(this.m_nPage);
		return true;
	}
}
