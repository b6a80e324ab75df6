/*
 * Server reply with the player's lantern state: stars, star rewards, star dust, crystals, crystal
 * trades, stage help props and instance zones. doDecode reads a fixed sequence of scalars and four
 * counted lists. It builds each list element with that element type's own DoDecode on the same
 * buffer.
 */
using System.Collections.Generic;
public class GameMsg_S2C_GetLanternBaseInfoResult : GameMsgBase
{
	public ushort m_StarCount;
	public ushort m_StarDustDemanded;
	public ushort m_StarDustCount;
	public bool m_StarDustStroy;
	public ushort m_CurCrystalCount;
	public ushort m_MaxCrystalCount;
	public float m_CrystalCountdown;
	public List<LanternStarRewardInfo> m_StarRewardList = new List<LanternStarRewardInfo>();
	public string m_StarDustName = string.Empty;
	public string m_StarDustPicName = string.Empty;
	public List<LanternCrystalTradeInfo> m_CrystalTradeList = new List<LanternCrystalTradeInfo>();
	public List<ushort> m_StageHelpPropList = new List<ushort>();
	public List<LanternInstanceZoneBriefInfo> m_InstanceZoneList = new List<LanternInstanceZoneBriefInfo>();
	public GameMsg_S2C_GetLanternBaseInfoResult() : base((int)GameMsgType.MSG_S2C_GetLanternBaseInfoResult)
	{
	}
	public override bool doDecode(NetReadBuffer DataIn)
	{
		m_StarCount = DataIn.GetUShort();
		// Every list is a ushort count, then that many entries. A count of 0 leaves the list
		// empty, and entries are appended after any already present.
		ushort num = DataIn.GetUShort();
		for (int i = 0; i < (int)num; i++)
		{
			LanternStarRewardInfo lanternStarRewardInfo = new LanternStarRewardInfo();
			lanternStarRewardInfo.DoDecode(DataIn);
			this.m_StarRewardList.Add(lanternStarRewardInfo);
		}
		// The star dust name and picture strings are read before the demanded and owned counts,
		// unlike the declaration order.
		this.m_StarDustName = DataIn.GetPerfixString();
		this.m_StarDustPicName = DataIn.GetPerfixString();
		this.m_StarDustDemanded = DataIn.GetUShort();
		this.m_StarDustCount = DataIn.GetUShort();
		this.m_StarDustStroy = DataIn.GetBool();
		// The current and max crystal counts are ushorts, followed by the countdown as a float.
		this.m_CurCrystalCount = DataIn.GetUShort();
		this.m_MaxCrystalCount = DataIn.GetUShort();
		this.m_CrystalCountdown = DataIn.GetFloat();
		num = DataIn.GetUShort();
		for (int j = 0; j < (int)num; j++)
		{
			LanternCrystalTradeInfo lanternCrystalTradeInfo = new LanternCrystalTradeInfo();
			lanternCrystalTradeInfo.DoDecode(DataIn);
			this.m_CrystalTradeList.Add(lanternCrystalTradeInfo);
		}
		num = DataIn.GetUShort();
		// Help props are bare ushort IDs, with no per-item DoDecode.
		for (int k = 0; k < (int)num; k++)
		{
			ushort item = DataIn.GetUShort();
			this.m_StageHelpPropList.Add(item);
		}
		num = DataIn.GetUShort();
		for (int l = 0; l < (int)num; l++)
		{
			LanternInstanceZoneBriefInfo lanternInstanceZoneBriefInfo = new LanternInstanceZoneBriefInfo();
			lanternInstanceZoneBriefInfo.DoDecode(DataIn);
			this.m_InstanceZoneList.Add(lanternInstanceZoneBriefInfo);
		}
		return true;
	}
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetLanternBaseInfoResult();
	}
}
