/*
 * Server reply with a page of the live-room hot list: current page, total count, then a counted
 * list of LiveRoomHotInfo sorted by place.
 */
using System;
using System.Collections.Generic;
public class GameMsg_S2C_GetLiveRoomHotListRes : GameMsgBase
{
	public ushort m_nCurPage;
	public ushort m_nTotalCount;
	public List<LiveRoomHotInfo> mLiveRoomHotList = new List<LiveRoomHotInfo>();
	public GameMsg_S2C_GetLiveRoomHotListRes() : base((int)GameMsgType.S2C_GETLIVEHOTLIST)
	{
	}
	public override bool doDecode(NetReadBuffer DataIn)
	{
		this.m_nCurPage = DataIn.GetUShort();
		this.m_nTotalCount = DataIn.GetUShort();
		// The list is cleared first, so decoding again into the same instance replaces its
		// contents instead of extending them.
		this.mLiveRoomHotList.Clear();
		ushort num = DataIn.GetUShort();
		for (int i = 0; i < (int)num; i++)
		{
			LiveRoomHotInfo liveRoomHotInfo = new LiveRoomHotInfo();
			liveRoomHotInfo.doDecode(DataIn);
			this.mLiveRoomHotList.Add(liveRoomHotInfo);
		}
		// Rows are sorted ascending by m_Place; for example, places 3, 1, 2 become 1, 2, 3.
		// List.Sort is not stable, so rows with equal places may swap.
		this.mLiveRoomHotList.Sort(delegate(LiveRoomHotInfo a, LiveRoomHotInfo b)
		{
			return a.m_Place.CompareTo(b.m_Place);
		});
		return true;
	}
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetLiveRoomHotListRes();
	}
}
