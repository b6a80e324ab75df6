/// <summary>
/// Client request for a lantern story, written as three bytes: story type, zone ID, stage ID. The
/// story reply and story failure messages read these same bytes back first, in the same order.
/// </summary>
public class GameMsg_C2S_RequestLanternStory : GameMsgBase
{
	public byte m_StoryType;
	public byte m_ZoneID;
	public byte m_StageID;
	public GameMsg_C2S_RequestLanternStory() : base(8195)
	{
	}
	public override bool doEncode(NetWriteBuffer DataOut)
	{
		DataOut.PutByte(this.m_StoryType);
		DataOut.PutByte(this.m_ZoneID);
		DataOut.PutByte(this.m_StageID);
		return true;
	}
}
