using System;
using System.Collections.Generic;

public class GameMsg_C2S_QueryTimeEggReward : GameMsgBase
{
	public GameMsg_C2S_QueryTimeEggReward() : base( 7458 )
	{
	}
};

public class GameMsg_S2C_QueryTimeEggReward : GameMsgBase
{
	public GameMsg_S2C_QueryTimeEggReward() : base( (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_TIME_EGG )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_QueryTimeEggReward();
	}
};

public class GameMsg_S2C_SyncRoleTimeEggInfo : GameMsgBase
{
	public GameMsg_S2C_SyncRoleTimeEggInfo() : base( (int)GameMsg.MSG_SERVER_TO_CLIENT_SYNC_TIME_EGG )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SyncRoleTimeEggInfo();
	}
};
