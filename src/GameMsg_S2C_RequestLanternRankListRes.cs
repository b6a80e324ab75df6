/*
 * Server reply with a page of the lantern rank list: current page, total count and a counted list
 * of LanternFriendRank entries. It ends with the player's own rank, best zone and best stage.
 */
using System.Collections.Generic;
public class GameMsg_S2C_RequestLanternRankListRes : GameMsgBase
{
	public ushort m_nCurPage;
	public ushort m_nTotalCount;
	public List<LanternFriendRank> m_FriendRankList = new List<LanternFriendRank>();
	public ushort m_MyRank;
	public byte m_MyBestZone;
	public byte m_MyBestStage;
	public GameMsg_S2C_RequestLanternRankListRes() : base((int)GameMsgType.OP_Get_Lantern_Rank_Responce)
	{
	}
	public override bool doDecode(NetReadBuffer DataIn)
	{
		this.m_nCurPage = DataIn.GetUShort();
		this.m_nTotalCount = DataIn.GetUShort();
		ushort num = DataIn.GetUShort();
		for (int i = 0; i < (int)num; i++)
		{
			LanternFriendRank lanternFriendRank = new LanternFriendRank();
			lanternFriendRank.DoDecode(DataIn);
			this.m_FriendRankList.Add(lanternFriendRank);
		}
		// These three trailing fields match the layout of GameMsg_S2C_RefreshMyLanternRank and
		// follow the friend list, so a wrong friend count misreads them.
		this.m_MyRank = DataIn.GetUShort();
		this.m_MyBestZone = DataIn.GetByte();
		this.m_MyBestStage = DataIn.GetByte();
		return true;
	}
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RequestLanternRankListRes();
	}
}
