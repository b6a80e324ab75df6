/// <summary>
/// Client request for lantern base info, whose only payload is the phone-OS byte.
/// </summary>
public class GameMsg_C2S_RequestLanternBaseInfo : GameMsgBase
{
	public byte m_nPhoneOS;
	public GameMsg_C2S_RequestLanternBaseInfo() : base(8193)
	{
	}
	public override bool doEncode(NetWriteBuffer DataOut)
	{
		DataOut.PutByte(this.m_nPhoneOS);
		return true;
	}
}
