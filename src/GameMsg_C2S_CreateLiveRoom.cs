/// <summary>
/// Client request to create a live room. doEncode writes the mode byte, four player IDs, the extra
/// content string and the phone-OS byte.
/// </summary>
public class GameMsg_C2S_CreateLiveRoom : GameMsgBase
{
	public byte mLiveMode = 3;
	public uint[] mPlayerID = new uint[4];
	public string m_strOtherContent = string.Empty;
	public byte m_nPhoneOS;
	public GameMsg_C2S_CreateLiveRoom() : base(7686)
	{
	}
	public override bool doEncode(NetWriteBuffer DataOut)
	{
		DataOut.PutByte(this.mLiveMode);
		// Exactly four IDs are always written, so mPlayerID must keep at least four entries; unset
		// slots go out as zero.
		for (int i = 0; i < 4; i++)
		{
			DataOut.PutUInt(this.mPlayerID[i]);
		}
		DataOut.PutString(this.m_strOtherContent);
		DataOut.PutByte(this.m_nPhoneOS);
		return true;
	}
}
