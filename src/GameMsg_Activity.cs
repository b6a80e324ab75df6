/*
 * Defines the festival, newcomer, compensation and first-payment messages. Outgoing requests carry
 * either nothing or one or two small fields written in doEncode. Replies decode in doDecode and
 * come as Suc/Fail pairs, where a Fail carries either a byte error type or a text error. Reward
 * lists share one wire form: a ushort count followed by that many RewardItemElem records, each
 * read by RewardItemElem.doDecode. A count of 0 leaves the list empty, and the next field is read
 * right after the count. Lists are created with the object and only appended to.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 领取节日免费赠品成功
/// </summary>
public class GameMsg_S2C_GetFestivalGiftSuc : GameMsgBase
{
	public byte m_Index;
	public int m_GiftMoney;
	public List<RewardItemElem> m_GiftList = new List<RewardItemElem>();

	public GameMsg_S2C_GetFestivalGiftSuc() : base( (int)GameMsgType.MSG_S2C_GetFestivalGiftSuc )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Wire order is the index byte, then the money int, then the counted item list.
		m_Index = DataIn.GetByte();
		m_GiftMoney = DataIn.GetInt();
		ushort nCount = DataIn.GetUShort();
		// For example, a count of 2 decodes two RewardItemElem records in a row and adds them in
		// arrival order.
		for (int i = 0; i < nCount; ++i)
		{
			RewardItemElem info = new RewardItemElem();
			info.doDecode(DataIn);
			m_GiftList.Add(info);
		}
		return true;
	}

	/// <summary>
	/// Returns a fresh instance with empty lists, ready for one doDecode.
	/// </summary>
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetFestivalGiftSuc();
	}
};

public class GameMsg_S2C_GetFestivalGiftFail : GameMsgBase
{
	/// <summary>
	/// The error arrives as a byte code, not text; compare GetFresherRewardFail, which decodes a
	/// string.
	/// </summary>
	public byte m_ErrorType;

	public GameMsg_S2C_GetFestivalGiftFail() : base( (int)GameMsgType.MSG_S2C_GetFestivalGiftFail )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_ErrorType = DataIn.GetByte();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetFestivalGiftFail();
	}
};

/// <summary>
/// 节日许愿
/// </summary>
public class GameMsg_C2S_FestivalWish : GameMsgBase
{
	/// <summary>
	/// Carries no fields and has no doEncode override.
	/// </summary>
	public GameMsg_C2S_FestivalWish() : base( 6689 )
	{
	}
};

/// <summary>
/// 许愿所得和下次许愿的奖励
/// </summary>
public class GameMsg_S2C_FestivalWishSuc : GameMsgBase
{
	public int m_GiftMoney;
	public List<RewardItemElem> m_GiftList = new List<RewardItemElem>();
	public int m_NextGiftMoney;
	public List<RewardItemElem> m_NextGiftList = new List<RewardItemElem>();
	public bool m_NextMysterious;
	public ushort m_NextCount;
	public ushort m_NextCard;

	public GameMsg_S2C_FestivalWishSuc() : base( (int)GameMsgType.MSG_S2C_FestivalWishSuc )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Two reward blocks follow each other: this wish's money and items, then the next wish's
		// money and items, each with its own ushort count.
		m_GiftMoney = DataIn.GetInt();
		ushort nCount = DataIn.GetUShort();
		// The loop index is an int compared with a ushort count, so counts up to 65535 are read
		// without overflow.
		for (int i = 0; i < nCount; ++i)
		{
			RewardItemElem info = new RewardItemElem();
			info.doDecode(DataIn);
			m_GiftList.Add(info);
		}
		m_NextGiftMoney = DataIn.GetInt();
		// nCount is reused for the second list. It must be read again here, or the second loop
		// would run with the first list's length and misalign every later field.
		nCount = DataIn.GetUShort();
		for (int i = 0; i < nCount; ++i)
		{
			RewardItemElem info = new RewardItemElem();
			info.doDecode(DataIn);
			m_NextGiftList.Add(info);
		}
		// Three trailing fields follow both lists: a bool, then two ushorts, read in that order.
		m_NextMysterious = DataIn.GetBool();
		m_NextCount = DataIn.GetUShort();
		m_NextCard = DataIn.GetUShort();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_FestivalWishSuc();
	}
};

/// <summary>
/// Has the same byte error-code shape as the festival gift failure.
/// </summary>
public class GameMsg_S2C_FestivalWishFail : GameMsgBase
{
	public byte m_ErrorType;

	public GameMsg_S2C_FestivalWishFail() : base( (int)GameMsgType.MSG_S2C_FestivalWishFail )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_ErrorType = DataIn.GetByte();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_FestivalWishFail();
	}
};

/// <summary>
/// 领取祝福奖励
/// </summary>
public class GameMsg_C2S_GetFestivalBlessReward : GameMsgBase
{
	/// <summary>
	/// Written as a single byte; GetFestivalBlessRewardSuc decodes a byte field of the same name.
	/// </summary>
	public byte m_Index;

	public GameMsg_C2S_GetFestivalBlessReward() : base( 6692 )
	{
	}

	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutByte(m_Index);
		return true;
	}
};

public class GameMsg_S2C_GetFestivalBlessRewardSuc : GameMsgBase
{
	public byte m_Index;

	public GameMsg_S2C_GetFestivalBlessRewardSuc() : base( (int)GameMsgType.MSG_S2C_GetFestivalBlessRewardSuc )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Only the byte index is decoded on success.
		m_Index = DataIn.GetByte();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetFestivalBlessRewardSuc();
	}
};

public class GameMsg_S2C_GetFestivalBlessRewardFail : GameMsgBase
{
	public byte m_ErrorType;

	public GameMsg_S2C_GetFestivalBlessRewardFail() : base( (int)GameMsgType.MSG_S2C_GetFestivalBlessRewardFail )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_ErrorType = DataIn.GetByte();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetFestivalBlessRewardFail();
	}
};

/// <summary>
/// 祝福好友
/// </summary>
public class GameMsg_C2S_BlessFriend : GameMsgBase
{
	public uint m_FriendId;
	public byte m_BlessWord;

	public GameMsg_C2S_BlessFriend() : base( 6695 )
	{
	}

	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// The friend id goes first as a uint, then the bless word as a byte.
		DataOut.PutUInt(m_FriendId);
		DataOut.PutByte(m_BlessWord);
		return true;
	}
};

/// <summary>
/// 祝福好友的奖励
/// </summary>
public class GameMsg_S2C_BlessFriendSuc : GameMsgBase
{
	public int m_RewardMoney;
	public List<RewardItemElem> m_RewardList = new List<RewardItemElem>();

	public GameMsg_S2C_BlessFriendSuc() : base( (int)GameMsgType.MSG_S2C_BlessFriendSuc )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Money comes before the counted reward list, the same shape as the festival gift reply
		// minus the index.
		m_RewardMoney = DataIn.GetInt();
		ushort nCount = DataIn.GetUShort();
		for (int i = 0; i < nCount; ++i)
		{
			RewardItemElem info = new RewardItemElem();
			info.doDecode(DataIn);
			m_RewardList.Add(info);
		}
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_BlessFriendSuc();
	}
};

/// <summary>
/// Has the same byte error-code shape as the other festival failures.
/// </summary>
public class GameMsg_S2C_BlessFriendFail : GameMsgBase
{
	public byte m_ErrorType;

	public GameMsg_S2C_BlessFriendFail() : base( (int)GameMsgType.MSG_S2C_BlessFriendFail )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_ErrorType = DataIn.GetByte();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_BlessFriendFail();
	}
};

/// <summary>
/// 收到好友祝福
/// </summary>
public class GameMsg_S2C_GetBlessFromFriend : GameMsgBase
{
	public string m_FriendName = string.Empty;
	public byte m_BlessType;

	public GameMsg_S2C_GetBlessFromFriend() : base( (int)GameMsgType.MSG_S2C_GetFestivalBless )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The name string comes first, then the bless type byte.
		m_FriendName = DataIn.GetPerfixString();
		m_BlessType = DataIn.GetByte();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetBlessFromFriend();
	}
};

/// <summary>
/// 领取新手七天奖励
/// </summary>
public class GameMsg_C2S_GetFresherReward : GameMsgBase
{
	public byte m_nID;

	public GameMsg_C2S_GetFresherReward() : base( 6712 )
	{
	}

	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// The id goes out as one byte; GetFresherRewardSuc decodes a byte field of the same name.
		DataOut.PutByte(m_nID);
		return true;
	}
};

public class GameMsg_S2C_GetFresherRewardSuc : GameMsgBase
{
	public byte m_nID;

	public GameMsg_S2C_GetFresherRewardSuc() : base( (int)GameMsgType.MSG_S2C_GetFresherRewardSuc )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nID = DataIn.GetByte();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetFresherRewardSuc();
	}
};

public class GameMsg_S2C_GetFresherRewardFail : GameMsgBase
{
	/// <summary>
	/// Unlike the festival failures, the error here is text, not a code.
	/// </summary>
	public string m_strError = string.Empty;

	public GameMsg_S2C_GetFresherRewardFail() : base( (int)GameMsgType.MSG_S2C_GetFresherRewardFail )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetFresherRewardFail();
	}
};

/// <summary>
/// Declares no fields and no doDecode override.
/// </summary>
public class GameMsg_S2C_GetFresherAllSignReward : GameMsgBase
{
	public GameMsg_S2C_GetFresherAllSignReward() : base( (int)GameMsgType.MSG_S2C_SignFresherAllReward )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetFresherAllSignReward();
	}
};

/// <summary>
/// 请求额外活动信息
/// </summary>
public class GameMsg_C2S_GetExtraActivityInfo : GameMsgBase
{
	public GameMsg_C2S_GetExtraActivityInfo() : base( 6716 )
	{
	}
};

/// <summary>
/// 额外活动所在的游乐场景
/// </summary>
public class GameMsg_S2C_GetExtraActivityInfoSuc : GameMsgBase
{
	/// <summary>
	/// Only a byte scene id is decoded.
	/// </summary>
	public byte m_AmuseSceneID;

	public GameMsg_S2C_GetExtraActivityInfoSuc() : base( (int)GameMsgType.OP_Ntf_ActivityExtraData )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_AmuseSceneID = DataIn.GetByte();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetExtraActivityInfoSuc();
	}
};

public class GameMsg_S2C_SyncRecompenstateData : GameMsgBase
{
	public GameMsg_S2C_SyncRecompenstateData() : base( (int)GameMsgType.OP_Dispatch_returnAwardInfo )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SyncRecompenstateData();
	}
};

/// <summary>
/// 领取补偿
/// </summary>
public class GameMsg_C2S_GetRecompenstate : GameMsgBase
{
	public GameMsg_C2S_GetRecompenstate() : base( 6719 )
	{
	}
};

/// <summary>
/// 补偿内容
/// </summary>
public class GameMsg_S2C_GetRecompenstateSuc : GameMsgBase
{
	public string m_strTitle = string.Empty;
	public string m_strContent = string.Empty;
	public int m_nMoney;
	public List<RewardItemElem> mListReward = new List<RewardItemElem>();

	public GameMsg_S2C_GetRecompenstateSuc() : base( (int)GameMsgType.OP_Activity_Get_returnAwardInfo_Response )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The title and content strings come first, then the money, then the counted reward list.
		m_strTitle = DataIn.GetPerfixString();
		m_strContent = DataIn.GetPerfixString();
		m_nMoney = DataIn.GetInt();
		ushort nCount = DataIn.GetUShort();
		for (int i = 0; i < nCount; ++i)
		{
			RewardItemElem info = new RewardItemElem();
			info.doDecode(DataIn);
			mListReward.Add(info);
		}
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetRecompenstateSuc();
	}
};

public class GameMsg_S2C_GetRecompenstateFail : GameMsgBase
{
	public string m_strError = string.Empty;

	/// <summary>
	/// The error is text, as in the fresher reward failure.
	/// </summary>
	public GameMsg_S2C_GetRecompenstateFail() : base( (int)GameMsgType.OP_Access_returnAward_ResponseFail )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetRecompenstateFail();
	}
};

/// <summary>
/// 完成首充的奖励
/// </summary>
public class GameMsg_S2C_FinishedFirstPayment : GameMsgBase
{
	public int m_Money;
	public int m_Mcoin;
	public List<RewardItemElem> m_listRewards = new List<RewardItemElem>();

	public GameMsg_S2C_FinishedFirstPayment() : base( (int)GameMsgType.OP_NotifyFinFirstChargeGift )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Two ints come before the reward list, m_Money then m_Mcoin; swapping the reads would
		// swap the two amounts.
		m_Money = DataIn.GetInt();
		m_Mcoin = DataIn.GetInt();
		ushort nCount = DataIn.GetUShort();
		for (int i = 0; i < nCount; ++i)
		{
			RewardItemElem info = new RewardItemElem();
			info.doDecode(DataIn);
			m_listRewards.Add(info);
		}
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_FinishedFirstPayment();
	}
};

/// <summary>
/// 请求首充奖励规则
/// </summary>
public class GameMsg_C2S_GetFirstPaymentRewards : GameMsgBase
{
	public GameMsg_C2S_GetFirstPaymentRewards() : base( 1358 )
	{
	}
};

/// <summary>
/// 首充奖励规则和物品
/// </summary>
public class GameMsg_S2C_GetFirstPaymentRewardsRes : GameMsgBase
{
	public List<ChargeRuleMsg> m_RuleList = new List<ChargeRuleMsg>();
	public List<RewardItemElem> m_listRewards = new List<RewardItemElem>();

	public GameMsg_S2C_GetFirstPaymentRewardsRes() : base( (int)GameMsgType.MSG_S2C_GetFirstPaymentRewardsRes )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Rules are decoded before rewards, each block with its own count, and
		// ChargeRuleMsg.doDecode reads each rule.
		ushort nCount = DataIn.GetUShort();
		for (int i = 0; i < nCount; ++i)
		{
			ChargeRuleMsg info = new ChargeRuleMsg();
			info.doDecode(DataIn);
			m_RuleList.Add(info);
		}
		// Read again for the reward block. For example, 3 rules and 0 rewards reads three rule
		// records, then a count of 0, and stops.
		nCount = DataIn.GetUShort();
		for (int i = 0; i < nCount; ++i)
		{
			RewardItemElem info = new RewardItemElem();
			info.doDecode(DataIn);
			m_listRewards.Add(info);
		}
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetFirstPaymentRewardsRes();
	}
};

/// <summary>
/// 首充奖励是否开放
/// </summary>
public class GameMsg_S2C_FirstPaymentStateChange : GameMsgBase
{
	public bool m_bFirstPaymentRewardsIsOpen;

	public GameMsg_S2C_FirstPaymentStateChange() : base( (int)GameMsgType.OP_NotifyChangeFirstRechargeGiftDisplayState )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// A single bool carries the open state.
		m_bFirstPaymentRewardsIsOpen = DataIn.GetBool();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_FirstPaymentStateChange();
	}
};

/// <summary>
/// 询问充值奖励是否开放
/// </summary>
public class GameMsg_C2S_RechargeRewardEnable : GameMsgBase
{
	public GameMsg_C2S_RechargeRewardEnable() : base( 1408 )
	{
	}
};

public class GameMsg_S2C_RechargeRewardsEnableSuc : GameMsgBase
{
	public bool m_bRewardOpenFlag;

	/// <summary>
	/// Its id comes from the GameMsg enum, not from GameMsgType like the other messages here.
	/// </summary>
	public GameMsg_S2C_RechargeRewardsEnableSuc() : base( (int)GameMsg.MSG_SERVER_TO_CLIENT_RECHARGE_REWARDS_ENABLE_SUC )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_bRewardOpenFlag = DataIn.GetBool();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RechargeRewardsEnableSuc();
	}
};

public class GameMsg_C2S_GetRechargeRewardsRules : GameMsgBase
{
	public GameMsg_C2S_GetRechargeRewardsRules() : base( 1421 )
	{
	}
};

/// <summary>
/// 充值奖励规则
/// </summary>
public class GameMsg_S2C_GetRechargeRewardsRulesSuc : GameMsgBase
{
	public List<ChargeRuleMsg> m_RuleList = new List<ChargeRuleMsg>();

	public GameMsg_S2C_GetRechargeRewardsRulesSuc() : base( (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_RECHARGE_REWARDS_RULES_SUC )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Uses the same counted ChargeRuleMsg block as the first-payment rules, with no reward
		// list after it.
		ushort nCount = DataIn.GetUShort();
		for (int i = 0; i < nCount; ++i)
		{
			ChargeRuleMsg info = new ChargeRuleMsg();
			info.doDecode(DataIn);
			m_RuleList.Add(info);
		}
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetRechargeRewardsRulesSuc();
	}
};
