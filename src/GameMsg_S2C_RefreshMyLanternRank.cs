/// <summary>
/// Server notice refreshing the player's lantern rank: rank as a ushort, then best zone and best
/// stage bytes. These are the same three fields that close the rank-list reply.
/// </summary>
public class GameMsg_S2C_RefreshMyLanternRank : GameMsgBase
{
	public ushort m_MyRank;
	public byte m_MyBestZone;
	public byte m_MyBestStage;
	public GameMsg_S2C_RefreshMyLanternRank() : base((int)GameMsgType.OP_Refresh_Lantern_Rank_Notify)
	{
	}
	public override bool doDecode(NetReadBuffer DataIn)
	{
		this.m_MyRank = DataIn.GetUShort();
		this.m_MyBestZone = DataIn.GetByte();
		this.m_MyBestStage = DataIn.GetByte();
		return true;
	}
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RefreshMyLanternRank();
	}
}
