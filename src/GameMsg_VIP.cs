/*
 * Messages for VIP features. Requests claim the daily growth value, report a UC VIP level, or ask
 * for and claim UC VIP gift packs; server replies report the results. Requests without fields
 * never override doEncode, and those with a level write it as one int. Replies decode their fields
 * in wire order, and failures carry a single prefixed string. Two replies declare no fields at
 * all, so a handler reacts to their arrival alone.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 领取VIP每日成长值
/// </summary>
public class GameMSG_C2S_GetVIPExpReward : GameMsgBase
{
	public GameMSG_C2S_GetVIPExpReward() : base( 6157 )
	{
	}
};

/// <summary>
/// 领取VIP成长值成功
/// </summary>
public class GameMSG_S2C_GetVIPExpRewardSuc : GameMsgBase
{
	public int m_nDailyExpBonus;

	public GameMSG_S2C_GetVIPExpRewardSuc() : base( 6158 )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The whole reply is one signed int, with no range check made here.
		m_nDailyExpBonus = DataIn.GetInt();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMSG_S2C_GetVIPExpRewardSuc();
	}
};

public class GameMsg_S2C_GetDailyVIPRewardResult : GameMsgBase
{
	/// <summary>
	/// No doDecode is declared in this class, so it exposes no decoded fields of its own.
	/// </summary>
	public GameMsg_S2C_GetDailyVIPRewardResult() : base( 6153 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetDailyVIPRewardResult();
	}
};

public class GameMsg_S2C_GetYearVIPReward : GameMsgBase
{
	/// <summary>
	/// Like the daily result above, this reply declares no fields; only its id and arrival reach a
	/// handler.
	/// </summary>
	public GameMsg_S2C_GetYearVIPReward() : base( 6154 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetYearVIPReward();
	}
};

/// <summary>
/// 自己的VIP信息
/// </summary>
public class GameMsg_S2C_UpdateVIPInfo : GameMsgBase
{
	/// <summary>
	/// Allocated at construction so that decoding fills an existing object rather than leaving the
	/// field null.
	/// </summary>
	public CVIPInfo m_vipInfo = new CVIPInfo();

	public GameMsg_S2C_UpdateVIPInfo() : base( (int)GameMsgType.MSG_UPDATE_VIP_INFO )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The body is handed whole to CVIPInfo.DoDecode, and true is returned without checking
		// what that call consumed.
		m_vipInfo.DoDecode(DataIn);
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UpdateVIPInfo();
	}
};

/// <summary>
/// VIP升级，奖励按本地VIP特权表显示
/// </summary>
public class GameMSG_S2C_LevelUpReward : GameMsgBase
{
	public ushort m_nVIPLevel;

	public GameMSG_S2C_LevelUpReward() : base( (int)GameMsgType.OP_RcvLvAward )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The level is read as a ushort, the same width used in the role-changed notice below.
		m_nVIPLevel = DataIn.GetUShort();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMSG_S2C_LevelUpReward();
	}
};

/// <summary>
/// 某个玩家的VIP状态变化
/// </summary>
public class GameMSG_S2C_NotifyRoleVIPInfoChanged : GameMsgBase
{
	public uint m_nRoleID;
	public bool m_bIsVIP;
	public ushort m_nVIPLevel;

	public GameMSG_S2C_NotifyRoleVIPInfoChanged() : base( 6159 )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Read order is role id as uint, VIP flag as one byte (any nonzero value is true), then
		// level as ushort; a change in this order would shift every later field.
		m_nRoleID = DataIn.GetUInt();
		m_bIsVIP = DataIn.GetBool();
		m_nVIPLevel = DataIn.GetUShort();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMSG_S2C_NotifyRoleVIPInfoChanged();
	}
};

/// <summary>
/// 上报UC VIP等级，请求各级礼包状态
/// </summary>
public class GameMsg_C2S_GetUCVIPStatue : GameMsgBase
{
	public int level;

	public GameMsg_C2S_GetUCVIPStatue() : base( 7937 )
	{
	}

	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// The level goes out as a four-byte int, the request's only field.
		DataOut.PutInt(level);
		return true;
	}
};

/// <summary>
/// UC VIP各级礼包状态
/// </summary>
public class GameMsg_S2C_UCVIPStateSuc : GameMsgBase
{
	public List<UCVIPInfoMsg> ucvipMsgs = new List<UCVIPInfoMsg>();

	public GameMsg_S2C_UCVIPStateSuc() : base( (int)GameMsgType.OP_GetUCVipStateSuc )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// A ushort count comes before the gift-pack states, and each UCVIPInfoMsg decodes its own
		// entry in turn.
		ushort nCount = DataIn.GetUShort();
		for (int i = 0; i < nCount; ++i)
		{
			UCVIPInfoMsg info = new UCVIPInfoMsg();
			info.doDecode(DataIn);
			ucvipMsgs.Add(info);
		}
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UCVIPStateSuc();
	}
};

public class GameMsg_S2C_UCVIPStateFail : GameMsgBase
{
	public string errorStr = string.Empty;

	public GameMsg_S2C_UCVIPStateFail() : base( (int)GameMsgType.OP_GetUCVipStateFail )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The error text is a ushort-prefixed UTF-8 string; a zero length gives an empty string.
		errorStr = DataIn.GetPerfixString();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UCVIPStateFail();
	}
};

/// <summary>
/// 领取UC VIP礼包
/// </summary>
public class GameMsg_C2S_GetUCVIPReward : GameMsgBase
{
	public int UCVIPlevel;

	public GameMsg_C2S_GetUCVIPReward() : base( 7940 )
	{
	}

	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// Same layout as the state request: one four-byte int, here the level whose pack is
		// claimed.
		DataOut.PutInt(UCVIPlevel);
		return true;
	}
};

public class GameMsg_S2C_GetUCVIPRewardSuc : GameMsgBase
{
	public int mLevel;

	public GameMsg_S2C_GetUCVIPRewardSuc() : base( (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_UCVIP_REWARD_SUC )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The success reply carries back only a level as an int.
		mLevel = DataIn.GetInt();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetUCVIPRewardSuc();
	}
};

public class GameMsg_S2C_GetUCVIPRewardFail : GameMsgBase
{
	public string errorStr = string.Empty;

	public GameMsg_S2C_GetUCVIPRewardFail() : base( (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_UCVIP_REWARD_FAIL )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		errorStr = DataIn.GetPerfixString();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetUCVIPRewardFail();
	}
};

/// <summary>
/// 请求UC VIP礼包内容
/// </summary>
public class GameMsg_C2S_GetUCVIPRewardDetail : GameMsgBase
{
	public int UCVIPlevel;

	public GameMsg_C2S_GetUCVIPRewardDetail() : base( 7941 )
	{
	}

	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// The detail request has the same single-int layout as the claim request.
		DataOut.PutInt(UCVIPlevel);
		return true;
	}
};

/// <summary>
/// UC VIP礼包内容
/// </summary>
public class GameMsg_S2C_GetUCVIPRewardDetailSuc : GameMsgBase
{
	public int mLevel;
	public int lowLevel;
	public List<RewardItemElem> rewardItems = new List<RewardItemElem>();

	public GameMsg_S2C_GetUCVIPRewardDetailSuc() : base( (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_UCVIP_REWARD_DETAIL_SUC )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Two ints come before the item list, mLevel first and then lowLevel; their order must
		// match the server's.
		mLevel = DataIn.GetInt();
		lowLevel = DataIn.GetInt();
		// Item count as a ushort; each RewardItemElem then decodes itself from the same buffer.
		ushort nCount = DataIn.GetUShort();
		for (int i = 0; i < nCount; ++i)
		{
			RewardItemElem info = new RewardItemElem();
			info.doDecode(DataIn);
			rewardItems.Add(info);
		}
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetUCVIPRewardDetailSuc();
	}
};

public class GameMsg_S2C_GetUCVIPRewardDetailFail : GameMsgBase
{
	public string errorStr = string.Empty;

	public GameMsg_S2C_GetUCVIPRewardDetailFail() : base( (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_UCVIP_REWARD_DETAIL_FAIL )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		errorStr = DataIn.GetPerfixString();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetUCVIPRewardDetailFail();
	}
};
