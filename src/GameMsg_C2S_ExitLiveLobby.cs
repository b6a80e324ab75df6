/// <summary>
/// Client message for leaving the live lobby with an empty body: doEncode writes no fields and
/// returns true.
/// </summary>
public class GameMsg_C2S_ExitLiveLobby : GameMsgBase
{
	public GameMsg_C2S_ExitLiveLobby() : base(7683)
	{
	}
	public override bool doEncode(NetWriteBuffer DataOut)
	{
		return true;
	}
}
