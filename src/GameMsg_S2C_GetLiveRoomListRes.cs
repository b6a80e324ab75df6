/*
 * Server reply with a page of the live-room list: current page, total count, then a ushort count
 * of LiveRoomBriefInfo entries, each decoded in turn.
 */
using System.Collections.Generic;
public class GameMsg_S2C_GetLiveRoomListRes : GameMsgBase
{
	public ushort m_nCurPage;
	public ushort m_nTotalCount;
	public List<LiveRoomBriefInfo> m_RoomInfoList = new List<LiveRoomBriefInfo>();
	public GameMsg_S2C_GetLiveRoomListRes() : base((int)GameMsgType.GET_LIVEROOM_LIST_RES)
	{
	}
	public override bool doDecode(NetReadBuffer DataIn)
	{
		this.m_nCurPage = DataIn.GetUShort();
		this.m_nTotalCount = DataIn.GetUShort();
		ushort num = DataIn.GetUShort();
		// Unlike the hot list, this list is not cleared first, so decoding one instance twice
		// keeps the old entries. The entries keep the server's order.
		for (int i = 0; i < (int)num; i++)
		{
			LiveRoomBriefInfo liveRoomBriefInfo = new LiveRoomBriefInfo();
			liveRoomBriefInfo.doDecode(DataIn);
			this.m_RoomInfoList.Add(liveRoomBriefInfo);
		}
		return true;
	}
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetLiveRoomListRes();
	}
}
