/// <summary>
/// Client request for one instance zone's details, sending only the zone index byte.
/// </summary>
public class GameMsg_C2S_RequestInstanceZoneInfo : GameMsgBase
{
	public byte m_ZoneIndex;
	public GameMsg_C2S_RequestInstanceZoneInfo() : base(8198)
	{
	}
	public override bool doEncode(NetWriteBuffer DataOut)
	{
		DataOut.PutByte(this.m_ZoneIndex);
		return true;
	}
}
