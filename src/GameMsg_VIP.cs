using System;
using System.Collections.Generic;

public class GameMSG_C2S_GetVIPExpReward : GameMsgBase
{
	public GameMSG_C2S_GetVIPExpReward() : base( 6157 )
	{
	}
};

public class GameMSG_S2C_GetVIPExpRewardSuc : GameMsgBase
{
	public GameMSG_S2C_GetVIPExpRewardSuc() : base( 6158 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMSG_S2C_GetVIPExpRewardSuc();
	}
};

public class GameMSG_S2C_LevelUpReward : GameMsgBase
{
	public GameMSG_S2C_LevelUpReward() : base( 6156 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMSG_S2C_LevelUpReward();
	}
};

public class GameMSG_S2C_NotifyRoleVIPInfoChanged : GameMsgBase
{
	public GameMSG_S2C_NotifyRoleVIPInfoChanged() : base( 6159 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMSG_S2C_NotifyRoleVIPInfoChanged();
	}
};

public class GameMsg_C2S_GetUCVIPReward : GameMsgBase
{
	public GameMsg_C2S_GetUCVIPReward() : base( 7940 )
	{
	}
};

public class GameMsg_C2S_GetUCVIPRewardDetail : GameMsgBase
{
	public GameMsg_C2S_GetUCVIPRewardDetail() : base( 7941 )
	{
	}
};

public class GameMsg_C2S_GetUCVIPStatue : GameMsgBase
{
	public GameMsg_C2S_GetUCVIPStatue() : base( 7937 )
	{
	}
};

public class GameMsg_S2C_GetDailyVIPRewardResult : GameMsgBase
{
	public GameMsg_S2C_GetDailyVIPRewardResult() : base( 6153 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetDailyVIPRewardResult();
	}
};

public class GameMsg_S2C_GetUCVIPRewardDetailFail : GameMsgBase
{
	public GameMsg_S2C_GetUCVIPRewardDetailFail() : base( (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_UCVIP_REWARD_DETAIL_FAIL )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetUCVIPRewardDetailFail();
	}
};

public class GameMsg_S2C_GetUCVIPRewardDetailSuc : GameMsgBase
{
	public GameMsg_S2C_GetUCVIPRewardDetailSuc() : base( (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_UCVIP_REWARD_DETAIL_SUC )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetUCVIPRewardDetailSuc();
	}
};

public class GameMsg_S2C_GetUCVIPRewardFail : GameMsgBase
{
	public GameMsg_S2C_GetUCVIPRewardFail() : base( (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_UCVIP_REWARD_FAIL )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetUCVIPRewardFail();
	}
};

public class GameMsg_S2C_GetUCVIPRewardSuc : GameMsgBase
{
	public GameMsg_S2C_GetUCVIPRewardSuc() : base( (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_UCVIP_REWARD_SUC )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetUCVIPRewardSuc();
	}
};

public class GameMsg_S2C_GetYearVIPReward : GameMsgBase
{
	public GameMsg_S2C_GetYearVIPReward() : base( 6154 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetYearVIPReward();
	}
};

public class GameMsg_S2C_UCVIPStateFail : GameMsgBase
{
	public GameMsg_S2C_UCVIPStateFail() : base( 7939 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UCVIPStateFail();
	}
};

public class GameMsg_S2C_UCVIPStateSuc : GameMsgBase
{
	public GameMsg_S2C_UCVIPStateSuc() : base( 7938 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UCVIPStateSuc();
	}
};

public class GameMsg_S2C_UpdateVIPInfo : GameMsgBase
{
	public GameMsg_S2C_UpdateVIPInfo() : base( 6155 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UpdateVIPInfo();
	}
};
