/*
 * Reward and activity messages: timed online rewards, the extra-experience activity window, the
 * online-reward sequence, level-up rewards and gifts. Replies are read by doDecode in a fixed
 * field order. Their item lists follow one pattern: a ushort count, then that many RewardItemElem
 * records, each decoding itself from the same buffer. OnLineRewardInfo is a small nested reader
 * used inside two replies. The online-reward request has no payload, and the gift request sends an
 * int index.
 */
using System.Collections.Generic;

public class GameMsg_S2C_InTimeOnlineReward : GameMsgBase
{
	public byte m_nRewardHour;
	public byte m_nRewardMinute;
	public int m_nRewardMoney;
	public List<RewardItemElem> m_RewardItemList = new List<RewardItemElem>();

	public GameMsg_S2C_InTimeOnlineReward() : base((ushort)GameMsgType.GM_IN_TIME_ONLINE_REWARD){}
	public override bool doDecode(NetReadBuffer DataIn)
	{
		m_nRewardHour = DataIn.GetByte();
		m_nRewardMinute = DataIn.GetByte();
		m_nRewardMoney = DataIn.GetInt();
		ushort nSize = DataIn.GetUShort();
		// Items are appended without clearing, so the list shows a single message only if the
		// instance is new.
		for ( int i = 0; i < nSize; ++i )
		{
			RewardItemElem element = new RewardItemElem();
			element.doDecode(DataIn);
			m_RewardItemList.Add(element);
		}
		
		return true; 
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_InTimeOnlineReward();
	}

}

public class GameMsg_S2C_UpdateExtraExpActivityState : GameMsgBase
{
	public int m_nActivityID;	// 活动id
	public	bool m_bOpening;		//是否开启活动
	public byte m_nStartHour;	//开启时间
	public byte m_nStartMinute;
	
	public byte m_nStopHour;		//关闭时间
	public byte m_nStopMinute;

	public ushort m_nRewardExpRate;		// 在线额外exp获取倍率

	public GameMsg_S2C_UpdateExtraExpActivityState() : base((ushort)GameMsgType.GM_UPDATE_EXTRA_EXP_ACTIVITY_STATE){}
	public override bool doDecode(NetReadBuffer DataIn)
	{
		// Start and stop times arrive as separate hour and minute bytes, for example 20 and 30 for
		// 20:30. The ushort rate follows them.
		m_nActivityID = DataIn.GetInt();
		m_bOpening = DataIn.GetBool();
		m_nStartHour = DataIn.GetByte();
		m_nStartMinute = DataIn.GetByte();
		m_nStopHour = DataIn.GetByte();
		m_nStopMinute = DataIn.GetByte();
		m_nRewardExpRate = DataIn.GetUShort();	
		
		return true; 
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UpdateExtraExpActivityState();
	}

}

public class OnLineRewardInfo
{
	public ushort m_nIndex;
	public uint m_nRemainTime;

	/// <summary>
	/// Reads a ushort index, then a uint remaining time. It returns nothing and leaves the buffer
	/// just past these values for the caller to keep reading.
	/// </summary>
	public void doDecode(NetReadBuffer DataIn)
	{
		m_nIndex = DataIn.GetUShort();
		m_nRemainTime = DataIn.GetUInt();
	}
}

public class GameMsg_C2S_GetOnlineReward : GameMsgBase
{
	public GameMsg_C2S_GetOnlineReward() : base((ushort)GameMsgType.GM_GET_ONLINE_REWARD){}
	public override bool doEncode(NetWriteBuffer DataOut)
	{
		// The request carries nothing beyond its message type.
		return true;
	}
}

public class GameMsg_S2C_GetOnlineRewardSuc : GameMsgBase
{
	public ushort m_CurIndex;
	public OnLineRewardInfo m_NextInfo = new OnLineRewardInfo();
	
	public GameMsg_S2C_GetOnlineRewardSuc() : base((ushort)GameMsgType.GM_GET_ONLINE_REWARD_SUC){}
	public override bool doDecode(NetReadBuffer DataIn)
	{
		// The current index comes first, then the next reward's index and remaining time via
		// OnLineRewardInfo.
		m_CurIndex = DataIn.GetUShort();
		
		m_NextInfo.doDecode(DataIn);
		
		return true; 
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetOnlineRewardSuc();
	}

}

public class GameMsg_S2C_GetOnlineRewardFail : GameMsgBase
{
	public string m_strErr = string.Empty;
	
	public GameMsg_S2C_GetOnlineRewardFail() : base((ushort)GameMsgType.GM_GET_ONLINE_REWARD_FAIL){}
	public override bool doDecode(NetReadBuffer DataIn)
	{
		m_strErr = DataIn.GetPerfixString();

		return true; 
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetOnlineRewardFail();
	}

}


public class GameMsg_S2C_UpdateOnlineRewardInfo : GameMsgBase
{
	public OnLineRewardInfo m_NewInfo = new OnLineRewardInfo();
	
	public GameMsg_S2C_UpdateOnlineRewardInfo() : base((ushort)GameMsgType.GM_UPDATE_ONLINE_REWARD_INFO) {}
	public override bool doDecode(NetReadBuffer DataIn)
	{
		// The whole body is one OnLineRewardInfo.
		m_NewInfo.doDecode(DataIn);
		return true; 
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UpdateOnlineRewardInfo();
	}
};

public class GameMsg_S2C_LevelUpRewardInfo : GameMsgBase
{
	public ushort m_nCurLevel;
	public int m_nCurMoney;
	public List<RewardItemElem> m_CurRewardList = new List<RewardItemElem>();
	
	public ushort m_nNextLevel;
	public int m_nNextMoney;
	public List<RewardItemElem> m_NextRewardList = new List<RewardItemElem>();
	
	public GameMsg_S2C_LevelUpRewardInfo() : base((ushort)GameMsgType.GM_GET_LEVEL_UP_REWARD_INFO) {}
	public override bool doDecode(NetReadBuffer DataIn)
	{
		m_nCurLevel = DataIn.GetUShort();
		m_nCurMoney = DataIn.GetInt();
		// Both lists are cleared first, so a reused instance holds only this message's rewards.
		// The current-level block must be read in full before the next-level block starts.
		m_CurRewardList.Clear();
		ushort nCurSize = DataIn.GetUShort();
		for ( int i = 0; i < nCurSize; ++i )
		{
			RewardItemElem element = new RewardItemElem();
			element.doDecode(DataIn);
			m_CurRewardList.Add(element);
		}
		
		m_nNextLevel = DataIn.GetUShort();
		m_nNextMoney = DataIn.GetInt();
		m_NextRewardList.Clear();
		ushort nNextSize = DataIn.GetUShort();
		for ( int i = 0; i < nNextSize; ++i )
		{
			RewardItemElem element = new RewardItemElem();
			element.doDecode(DataIn);
			m_NextRewardList.Add(element);
		}
		
		return true; 
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_LevelUpRewardInfo();
	}
};


public class GameMsg_S2C_UpgradeInstanller: GameMsgBase
{
	public GameMsg_S2C_UpgradeInstanller() : base((ushort)GameMsgType.GM_UPGRADE_INSTALLER) {}
	public override bool doDecode(NetReadBuffer DataIn)
	{
		// The message has no body, so only its arrival carries meaning.
		return true; 
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UpgradeInstanller();
	}
};

//服务器送礼
public class GameMsg_S2C_SendGift : GameMsgBase
{
    public int 							m_nGiftID;
    public int							m_nRewardMoney;
    public string m_strMessage = string.Empty;
	public List<RewardItemElem>	m_RewardList = new List<RewardItemElem>();
	 
    public GameMsg_S2C_SendGift() : base((ushort)GameMsgType.GM_SEND_GIFT){}
 
	public override bool doDecode(NetReadBuffer DataIn)
	{
		// Gift ID, money and message text are read before the item list, whose count prefix
		// follows the string.
		m_nGiftID = DataIn.GetInt();			//礼包ID
		m_nRewardMoney = DataIn.GetInt();	//福利豆
		m_strMessage = DataIn.GetPerfixString();	//话语感谢
		
		m_RewardList.Clear();
		ushort nCurSize = DataIn.GetUShort();
		for ( int i = 0; i < nCurSize; ++i )
		{
			RewardItemElem element = new RewardItemElem();
			element.doDecode(DataIn);
			m_RewardList.Add(element);
		}		
		
		return true; 
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SendGift();
	}
}
//更新礼包
public class GameMsg_S2C_UpdateGiftInfo : GameMsgBase
{
    public int							m_nIndexID;						//礼包获取索引
    public int 							m_nGiftID;						//服务器后台礼品ID
    public uint   						m_nExpiredTime;					
    public int							m_nRewardMoney;
    
    public List<RewardItemElem>	m_RewardList = new List<RewardItemElem>();
    
    public GameMsg_S2C_UpdateGiftInfo() : base((ushort)GameMsgType.GM_UPDATE_GIFT_INFO){}

	public override bool doDecode(NetReadBuffer DataIn)
	{
		// The order matches the gift message above, except that an index and an expiry time come
		// first and there is no message text.
		m_nIndexID = DataIn.GetInt();
		m_nGiftID= DataIn.GetInt();
		m_nExpiredTime = DataIn.GetUInt();
		m_nRewardMoney = DataIn.GetInt();	//福利豆
		m_RewardList.Clear();
		ushort nCurSize = DataIn.GetUShort();
		for ( int i = 0; i < nCurSize; ++i )
		{
			RewardItemElem element = new RewardItemElem();
			element.doDecode(DataIn);
			m_RewardList.Add(element);
		}		
		
		return true; 
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UpdateGiftInfo();
	}
}

// 用户领取礼包
public class GameMsg_C2S_GetGift : GameMsgBase
{
	public int		m_nIndex;

	public GameMsg_C2S_GetGift() : base((ushort)GameMsgType.GM_GET_GIFT){}
	public override bool doEncode(NetWriteBuffer DataOut)
	{
		// The index goes out as a four-byte signed int.
		DataOut.PutInt(m_nIndex);
		
		return true; 
	}
};

public class GameMsg_S2C_GetGiftResult : GameMsgBase
{
	public int				m_nIndexID;			//礼包获取索引
	public int				m_nResult;			//领取结果，0表示成功领取；1 表示领取出现错误；2 表示要领取的礼包不存在；3礼包已过期，领取失败；4 表示礼包已经发送完毕。

	public GameMsg_S2C_GetGiftResult() : base((ushort)GameMsgType.GM_GET_GIFT_RESULT){}
	public override bool doDecode(NetReadBuffer DataIn)
	{
		// Both fields are ints read in the order index, then result. The private enum below names
		// result values 0 through 4.
		m_nIndexID = DataIn.GetInt();
		m_nResult= DataIn.GetInt();
		
		return true; 
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetGiftResult();
	}

	private enum EGetGiftResult : int
	{
		EGetGiftResult_Success = 0,
		EGetGiftResult_Error = 1,
		EGetGiftResult_DoNotHav = 2,
		EGetGiftResult_Expired = 3,
		EGetGiftResult_GiftEmpty = 4,
	}

}
