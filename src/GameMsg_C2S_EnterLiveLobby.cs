/// <summary>
/// Client message for entering the live lobby with an empty body: doEncode writes no fields and
/// returns true.
/// </summary>
public class GameMsg_C2S_EnterLiveLobby : GameMsgBase
{
	public GameMsg_C2S_EnterLiveLobby() : base(7681)
	{
	}
	public override bool doEncode(NetWriteBuffer DataOut)
	{
		return true;
	}
}
