using System;
using System.Collections.Generic;

public class GameMsg_C2S_FestivalWish : GameMsgBase
{
	public GameMsg_C2S_FestivalWish() : base( 6689 )
	{
	}
};

public class GameMsg_C2S_GetExtraActivityInfo : GameMsgBase
{
	public GameMsg_C2S_GetExtraActivityInfo() : base( 6716 )
	{
	}
};

public class GameMsg_C2S_GetFestivalBlessReward : GameMsgBase
{
	public GameMsg_C2S_GetFestivalBlessReward() : base( 6692 )
	{
	}
};

public class GameMsg_C2S_GetFirstPaymentRewards : GameMsgBase
{
	public GameMsg_C2S_GetFirstPaymentRewards() : base( 1358 )
	{
	}
};

public class GameMsg_C2S_GetFresherReward : GameMsgBase
{
	public GameMsg_C2S_GetFresherReward() : base( 6712 )
	{
	}
};

public class GameMsg_C2S_GetRecompenstate : GameMsgBase
{
	public GameMsg_C2S_GetRecompenstate() : base( 6719 )
	{
	}
};

public class GameMsg_C2S_RechargeRewardEnable : GameMsgBase
{
	public GameMsg_C2S_RechargeRewardEnable() : base( 1408 )
	{
	}
};

public class GameMsg_S2C_FestivalWishFail : GameMsgBase
{
	public GameMsg_S2C_FestivalWishFail() : base( 6691 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_FestivalWishFail();
	}
};

public class GameMsg_S2C_FestivalWishSuc : GameMsgBase
{
	public GameMsg_S2C_FestivalWishSuc() : base( 6690 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_FestivalWishSuc();
	}
};

public class GameMsg_S2C_FinishedFirstPayment : GameMsgBase
{
	public GameMsg_S2C_FinishedFirstPayment() : base( 1357 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_FinishedFirstPayment();
	}
};

public class GameMsg_S2C_FirstPaymentStateChange : GameMsgBase
{
	public GameMsg_S2C_FirstPaymentStateChange() : base( 1360 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_FirstPaymentStateChange();
	}
};

public class GameMsg_S2C_GetExtraActivityInfoSuc : GameMsgBase
{
	public GameMsg_S2C_GetExtraActivityInfoSuc() : base( 6717 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetExtraActivityInfoSuc();
	}
};

public class GameMsg_S2C_GetFestivalBlessRewardFail : GameMsgBase
{
	public GameMsg_S2C_GetFestivalBlessRewardFail() : base( 6694 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetFestivalBlessRewardFail();
	}
};

public class GameMsg_S2C_GetFestivalBlessRewardSuc : GameMsgBase
{
	public GameMsg_S2C_GetFestivalBlessRewardSuc() : base( 6693 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetFestivalBlessRewardSuc();
	}
};

public class GameMsg_S2C_GetFestivalGiftFail : GameMsgBase
{
	public GameMsg_S2C_GetFestivalGiftFail() : base( 6688 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetFestivalGiftFail();
	}
};

public class GameMsg_S2C_GetFestivalGiftSuc : GameMsgBase
{
	public GameMsg_S2C_GetFestivalGiftSuc() : base( 6687 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetFestivalGiftSuc();
	}
};

public class GameMsg_S2C_GetFirstPaymentRewardsRes : GameMsgBase
{
	public GameMsg_S2C_GetFirstPaymentRewardsRes() : base( 1359 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetFirstPaymentRewardsRes();
	}
};

public class GameMsg_S2C_GetFresherAllSignReward : GameMsgBase
{
	public GameMsg_S2C_GetFresherAllSignReward() : base( 6715 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetFresherAllSignReward();
	}
};

public class GameMsg_S2C_GetFresherRewardFail : GameMsgBase
{
	public GameMsg_S2C_GetFresherRewardFail() : base( 6714 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetFresherRewardFail();
	}
};

public class GameMsg_S2C_GetFresherRewardSuc : GameMsgBase
{
	public GameMsg_S2C_GetFresherRewardSuc() : base( 6713 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetFresherRewardSuc();
	}
};

public class GameMsg_S2C_GetRechargeRewardsRulesSuc : GameMsgBase
{
	public GameMsg_S2C_GetRechargeRewardsRulesSuc() : base( (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_RECHARGE_REWARDS_RULES_SUC )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetRechargeRewardsRulesSuc();
	}
};

public class GameMsg_S2C_GetRecompenstateFail : GameMsgBase
{
	public GameMsg_S2C_GetRecompenstateFail() : base( 6721 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetRecompenstateFail();
	}
};

public class GameMsg_S2C_GetRecompenstateSuc : GameMsgBase
{
	public GameMsg_S2C_GetRecompenstateSuc() : base( 6720 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetRecompenstateSuc();
	}
};

public class GameMsg_S2C_RechargeRewardsEnableSuc : GameMsgBase
{
	public GameMsg_S2C_RechargeRewardsEnableSuc() : base( (int)GameMsg.MSG_SERVER_TO_CLIENT_RECHARGE_REWARDS_ENABLE_SUC )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RechargeRewardsEnableSuc();
	}
};

public class GameMsg_S2C_SyncRecompenstateData : GameMsgBase
{
	public GameMsg_S2C_SyncRecompenstateData() : base( 6718 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SyncRecompenstateData();
	}
};
