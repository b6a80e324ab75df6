/// <summary>
/// Client request to enter a live room: doEncode writes the room ID as a uint, followed by the
/// phone-OS byte.
/// </summary>
public class GameMsg_C2S_EnterLiveRoom : GameMsgBase
{
	public uint m_nRoomID;
	public byte m_nPhoneOS;
	public GameMsg_C2S_EnterLiveRoom() : base(7689)
	{
	}
	public override bool doEncode(NetWriteBuffer DataOut)
	{
		DataOut.PutUInt(this.m_nRoomID);
		DataOut.PutByte(this.m_nPhoneOS);
		return true;
	}
}
