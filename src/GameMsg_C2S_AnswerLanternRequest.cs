/// <summary>
/// Client message that answers a lantern invitation. doEncode writes the invite ID, the accept
/// flag, then the zone, stage and phone-OS bytes in that order.
/// </summary>
public class GameMsg_C2S_AnswerLanternRequest : GameMsgBase
{
	public uint m_InviteID;
	public bool m_Accept;
	public byte m_ZoneIndex;
	public byte m_StageIndex;
	public byte m_nPhoneOS;
	public GameMsg_C2S_AnswerLanternRequest() : base(8211)
	{
	}
	public override bool doEncode(NetWriteBuffer DataOut)
	{
		DataOut.PutUInt(this.m_InviteID);
		DataOut.PutBool(this.m_Accept);
		DataOut.PutByte(this.m_ZoneIndex);
		DataOut.PutByte(this.m_StageIndex);
		DataOut.PutByte(this.m_nPhoneOS);
		return true;
	}
}
