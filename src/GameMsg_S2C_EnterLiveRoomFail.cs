/// <summary>
/// Server failure reply to entering a live room, decoding a single error string into mErrorString.
/// </summary>
public class GameMsg_S2C_EnterLiveRoomFail : GameMsgBase
{
	public string mErrorString = string.Empty;
	public GameMsg_S2C_EnterLiveRoomFail() : base((int)GameMsgType.ENTER_LIVEROOM_FAIL)
	{
	}
	public override bool doDecode(NetReadBuffer DataIn)
	{
		this.mErrorString = DataIn.GetPerfixString();
		return true;
	}
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_EnterLiveRoomFail();
	}
}
