/// <summary>
/// Failure reply to entering a room, holding the error text.
/// </summary>
public class GameMsg_S2C_EnterLiveRoomFail : GameMsgBase
{
	public string mErrorString = string.Empty;
	public GameMsg_S2C_EnterLiveRoomFail() : base(7690)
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
