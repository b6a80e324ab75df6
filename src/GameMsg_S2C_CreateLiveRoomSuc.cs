/// <summary>
/// Server success reply to live-room creation. doDecode hands the whole body to
/// LiveRoomWholeInfo.doDecode, which fills m_RoomInfo.
/// </summary>
public class GameMsg_S2C_CreateLiveRoomSuc : GameMsgBase
{
	public LiveRoomWholeInfo m_RoomInfo = new LiveRoomWholeInfo();
	public GameMsg_S2C_CreateLiveRoomSuc() : base((int)GameMsgType.OP_Ans_CreateLiveRoomSuccess)
	{
	}
	public override bool doDecode(NetReadBuffer DataIn)
	{
		this.m_RoomInfo.doDecode(DataIn);
		return true;
	}
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_CreateLiveRoomSuc();
	}
}
