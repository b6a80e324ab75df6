/*
 * Decodes a success flag, stars earned, the new active zone and stage, player scores, NPC scores,
 * targets, the star total, exp, money, rewards and a trailing story flag. Each list element type
 * decodes itself from the same buffer, so the reads here and in those types form one continuous
 * sequence.
 */
using System.Collections.Generic;
/// <summary>
/// End-of-stage result.
/// </summary>
public class GameMsg_S2C_LanternStageEnd : GameMsgBase
{
	public bool m_IsSuc;
	public byte m_StarCount;
	public byte m_NewActivedZone;
	public byte m_NewActivedStage;
	public ushort m_TotalStarCount;
	public uint m_Exp;
	public int m_Money;
	public bool m_HasStroy;
	public List<LanternStageEndInfo> m_PlayerScore = new List<LanternStageEndInfo>();
	public List<uint> m_NpcScore = new List<uint>();
	public List<LanternTargetInfo> m_TargetInfo = new List<LanternTargetInfo>();
	public List<RewardItemElem> m_RewardList = new List<RewardItemElem>();
	public GameMsg_S2C_LanternStageEnd() : base((int)GameMsgType.OP_Dispatch_Stage_Win_Notify)
	{
	}
	public override bool doDecode(NetReadBuffer DataIn)
	{
		this.m_IsSuc = DataIn.GetBool();
		this.m_StarCount = DataIn.GetByte();
		this.m_NewActivedZone = DataIn.GetByte();
		this.m_NewActivedStage = DataIn.GetByte();
		// Four counted lists follow. The total stars, exp and money sit between the target list and
		// the reward list.
		ushort num = DataIn.GetUShort();
		for (int i = 0; i < (int)num; i++)
		{
			LanternStageEndInfo lanternStageEndInfo = new LanternStageEndInfo();
			lanternStageEndInfo.DoDecode(DataIn);
			this.m_PlayerScore.Add(lanternStageEndInfo);
		}
		num = DataIn.GetUShort();
		for (int j = 0; j < (int)num; j++)
		{
			// NPC scores are bare uints, one per counted entry, with no element decoder.
			uint item = DataIn.GetUInt();
			this.m_NpcScore.Add(item);
		}
		num = DataIn.GetUShort();
		for (int k = 0; k < (int)num; k++)
		{
			LanternTargetInfo lanternTargetInfo = new LanternTargetInfo();
			lanternTargetInfo.DoDecode(DataIn);
			this.m_TargetInfo.Add(lanternTargetInfo);
		}
		this.m_TotalStarCount = DataIn.GetUShort();
		this.m_Exp = DataIn.GetUInt();
		// Money is read as a signed int, unlike the unsigned exp, so it can carry negative values.
		this.m_Money = DataIn.GetInt();
		num = DataIn.GetUShort();
		for (int l = 0; l < (int)num; l++)
		{
			RewardItemElem rewardItemElem = new RewardItemElem();
			rewardItemElem.doDecode(DataIn);
			// RewardItemElem is decoded with a lowercase doDecode, unlike the other element types
			// here.
			this.m_RewardList.Add(rewardItemElem);
		}
		// The story flag is the last field, after the reward list, and is read correctly only if
		// every earlier count matched its items.
		this.m_HasStroy = DataIn.GetBool();
		return true;
	}
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_LanternStageEnd();
	}
}
