
/// <summary>
/// Activity and festival messages. Several requests carry no payload, and others send one byte, a
/// level or an index. Replies either decode a nested activity or festival object, or carry a level
/// byte, a count or a length-prefixed error string. The all-activities reply hands decoding to nine
/// activity objects in a fixed order, each reading its own part of the same buffer. That order must
/// match the server's write order exactly.
/// </summary>
public class GameMsg_C2S_GetAllActivitiesInfo : GameMsgBase
{
	public GameMsg_C2S_GetAllActivitiesInfo() : base((ushort)GameMsgType.GM_GET_ALL_ACTIVITIES_INFO){}
	public override bool doEncode(NetWriteBuffer DataOut)
	{
		return true;
	}
}

public class GameMsg_S2C_GetAllActivitiesInfoSuc : GameMsgBase
{
	/// <summary>
	/// Each activity object is created with the message so doDecode can call into it at once.
	/// Leaving one null would make the first decode fail.
	/// </summary>
	public ChargeRewardActivityInfo m_ChargeReward = new ChargeRewardActivityInfo();			// 累积返利缓存
	public ItemRewardActivityInfo m_ItemReward = new ItemRewardActivityInfo();					// 年货返利活动缓存
	public HourlyOnlineActivityInfo m_HourlyOnline = new HourlyOnlineActivityInfo();			// 在线送豆活动缓存
	public PlainTextActivityInfo m_PlainText = new PlainTextActivityInfo();						// 打折活动
	public CDKeyActivityInfo m_CDKey = new CDKeyActivityInfo();									// CDKey活动
	public OnLineTimeRewardInfo m_OnLineTime = new OnLineTimeRewardInfo();						// 在线奖励活动
	public BindInvCodeActivityInfo m_BindInvitationCode = new BindInvCodeActivityInfo();		// 绑定邀请码活动
	public FresherRewardData m_FresherRewardDataInfo = new FresherRewardData();					// 长久运营活动
	public CMallShareActivityInfo m_MallShareActivityInfo = new CMallShareActivityInfo();		// 商城分享活动
	
	public GameMsg_S2C_GetAllActivitiesInfoSuc() : base((ushort)GameMsgType.GM_GET_ALL_ACTIVITIES_INFO_SUC){}
	public override bool doDecode(NetReadBuffer DataIn)
	{
		// Each activity's doDecode reads its own fields and leaves the buffer at the next one.
		// Swapping two of these calls would misread every field after them.
		m_ChargeReward.doDecode(DataIn);
		m_ItemReward.doDecode(DataIn);
		m_HourlyOnline.doDecode(DataIn);
		m_PlainText.doDecode(DataIn);
		m_CDKey.doDecode(DataIn);
		m_OnLineTime.doDecode(DataIn);
		m_BindInvitationCode.doDecode(DataIn);
		m_FresherRewardDataInfo.doDecode(DataIn);
		m_MallShareActivityInfo.doDecode(DataIn);

		return true; 
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetAllActivitiesInfoSuc();
	}
}

public class GameMsg_S2C_GetAllActivitiesInfoFail : GameMsgBase
{
	public string m_strError = string.Empty;
	public GameMsg_S2C_GetAllActivitiesInfoFail() : base((ushort)GameMsgType.GM_GET_ALL_ACTIVITIES_INFO_FAIL){}
	public override bool doDecode(NetReadBuffer DataIn)
	{
		// The failure reason replaces the empty default as a length-prefixed string.
		m_strError = DataIn.GetPerfixString();

		return true; 
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetAllActivitiesInfoFail();
	}

}
//刷新单个活动

public class GameMsg_S2C_UpdateCumulativeActivityState : GameMsgBase
{
	/// <summary>
	/// Created with the message so doDecode can decode into it directly.
	/// </summary>
	public ChargeRewardActivityInfo m_ChargeReward=new ChargeRewardActivityInfo();// 累积返利缓存
	
	public GameMsg_S2C_UpdateCumulativeActivityState() : base((ushort)GameMsgType.GM_UPDATA_CUMULATIVEACTIVITYSTATE) {}
	public override bool doDecode(NetReadBuffer DataIn)
	{
		 // Only the cumulative charge activity is refreshed here, with the same decoder the full
		 // reply uses.
		 m_ChargeReward.doDecode(DataIn);
		return true; 
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UpdateCumulativeActivityState();
	}
	
};

//领取累充奖励物品
public class GameMsg_C2S_GetCumulativeRechargeReward : GameMsgBase
{
    public 	byte 	m_nLevel;

    public GameMsg_C2S_GetCumulativeRechargeReward() : base((ushort)GameMsgType.GM_GET_CUMULATIVERECHARGE_REWARD){}
    public override bool doEncode(NetWriteBuffer DataOut)
    {
        // The level is one byte, which limits it to 0 through 255.
        DataOut.PutByte(m_nLevel);
        
        return true; 
    }
}

public class GameMsg_S2C_GetCumulativeRechargeRewardSuc : GameMsgBase
{
    public byte n_nLevel;	//领取点数品的等级

    public GameMsg_S2C_GetCumulativeRechargeRewardSuc() : base((ushort)GameMsgType.GM_GET_CUMULATIVERECHARGE_REWARD_SUC){}
    public override bool doDecode(NetReadBuffer DataIn)
    {
        // The success reply carries only one level byte.
        n_nLevel = DataIn.GetByte();

        return true; 
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_GetCumulativeRechargeRewardSuc();
    }

}

public class GameMsg_S2C_GetCumulativeRechargeRewardFail : GameMsgBase
{
    public string m_strError = string.Empty;
    public GameMsg_S2C_GetCumulativeRechargeRewardFail() : base((ushort)GameMsgType.GM_GET_CUMULATIVERECHARGE_REWARD_FAIL){}
    public override bool doDecode(NetReadBuffer DataIn)
    {
        // A failure is reported as one length-prefixed string.
        m_strError = DataIn.GetPerfixString();

        return true; 
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_GetCumulativeRechargeRewardFail();
    }

}

//更新累充次数
public class GameMsg_S2C_UpdateCumulativeRechargeNum : GameMsgBase
{
    public  int	n_nRechargeCount;

    public GameMsg_S2C_UpdateCumulativeRechargeNum() : base((ushort)GameMsgType.GM_UPDATE_CUMULATIVERECHARGE_NUM) {}
    public override bool doDecode(NetReadBuffer DataIn)
    {
        // The count is a signed four-byte int.
        n_nRechargeCount = DataIn.GetInt();
        return true; 
    }
	
    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_UpdateCumulativeRechargeNum();
    }
	
};

public class GameMsg_C2S_ExchangeItem: GameMsgBase
{
    public 	byte 	m_nLevel;

    public GameMsg_C2S_ExchangeItem() : base((ushort)GameMsgType.GM_EXCHANGE_ITEM) { }
    public override bool doEncode(NetWriteBuffer DataOut)
    {
        // The level is one byte, the same as in the cumulative recharge request.
        DataOut.PutByte(m_nLevel);
        
        return true; 
    }
}

public class GameMsg_S2C_ExchangeItemSuc : GameMsgBase
{
    public byte n_nLevel;	//领取点数品的等级

    public GameMsg_S2C_ExchangeItemSuc() : base((ushort)GameMsgType.GM_EXCHANGE_ITEM_SUC) { }
    public override bool doDecode(NetReadBuffer DataIn)
    {
        // The success reply again carries only the level byte.
        n_nLevel = DataIn.GetByte();

        return true; 
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_ExchangeItemSuc();
    }

}

public class GameMsg_S2C_ExchangeItemFail : GameMsgBase
{
    public string m_strError = string.Empty;
    public GameMsg_S2C_ExchangeItemFail() : base((ushort)GameMsgType.GM_EXCHANGE_ITEM_FAIL) { }
    public override bool doDecode(NetReadBuffer DataIn)
    {
        // The exchange failure is reported the same way as the recharge failure, as one prefixed
        // string.
        m_strError = DataIn.GetPerfixString();

        return true; 
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_ExchangeItemFail();
    }

}
//节日免费礼品获取
public class GameMsg_C2S_GetFestivalFreeGiftInfo : GameMsgBase
{
    public GameMsg_C2S_GetFestivalFreeGiftInfo() : base((ushort)GameMsgType.GM_GET_FREE_GIFT_INFO) { }
    public override bool doEncode(NetWriteBuffer DataOut)
    {
        // The request has no payload, so the message type alone makes the request.
        return true; 
    }
}

public class GameMsg_S2C_GetFestivalFreeGiftInfoSuc : GameMsgBase
{
    public FestivalFreeGiftInfo m_FreeGift = new FestivalFreeGiftInfo();

    public GameMsg_S2C_GetFestivalFreeGiftInfoSuc() : base((ushort)GameMsgType.GM_GET_FREE_GIFT_INFO_SUC) { }
    public override bool doDecode(NetReadBuffer DataIn)
    {
        // The nested free-gift object decodes the whole body.
        m_FreeGift.doDecode(DataIn);

        return true; 
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_GetFestivalFreeGiftInfoSuc();
    }

}


public class GameMsg_C2S_GetFestivalWishInfo : GameMsgBase
{
    public GameMsg_C2S_GetFestivalWishInfo() : base((ushort)GameMsgType.GM_GET_WISH_INFO) { }
    public override bool doEncode(NetWriteBuffer DataOut)
    {
        // No payload; only the message type is sent.
        return true; 
    }
}

public class GameMsg_S2C_GetFestivalWishInfoSuc : GameMsgBase
{
    public FestivalWishInfo m_Wish = new FestivalWishInfo();
    public GameMsg_S2C_GetFestivalWishInfoSuc() : base((ushort)GameMsgType.GM_GET_WISH_INFO_SUC) { }
    public override bool doDecode(NetReadBuffer DataIn)
    {
        // The nested wish object decodes the whole body.
        m_Wish.doDecode(DataIn);

        return true; 
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_GetFestivalWishInfoSuc();
    }

}

public class GameMsg_C2S_GetFestivalBlessInfo : GameMsgBase
{
    public GameMsg_C2S_GetFestivalBlessInfo() : base((ushort)GameMsgType.GM_GET_BLESS_INFO) { }
    public override bool doEncode(NetWriteBuffer DataOut)
    {
        // No payload; only the message type is sent.
        return true; 
    }
}

public class GameMsg_S2C_GetFestivalBlessInfoSuc : GameMsgBase
{
    public FestivalBlessInfo m_Bless = new FestivalBlessInfo();
    public GameMsg_S2C_GetFestivalBlessInfoSuc() : base((ushort)GameMsgType.GM_GET_BLESS_INFO_SUC) { }
    public override bool doDecode(NetReadBuffer DataIn)
    {
        // The nested bless object decodes the whole body.
        m_Bless.doDecode(DataIn);

        return true; 
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_GetFestivalBlessInfoSuc();
    }

}


public class GameMsg_C2S_GetFestivalGift : GameMsgBase
{
    public 	byte 	m_Index;

    public GameMsg_C2S_GetFestivalGift() : base((ushort)GameMsgType.GM_GET_FESTVAL_GIFT) { }
    public override bool doEncode(NetWriteBuffer DataOut)
    {
        // The index is one byte, so values run from 0 to 255.
        DataOut.PutByte(m_Index);
        
        return true; 
    }
}
