using System;
using System.Collections.Generic;

public class GameMsg_C2S_AddBlackFriend : GameMsgBase
{
	public GameMsg_C2S_AddBlackFriend() : base( 2301 )
	{
	}
};

public class GameMsg_C2S_AddBlackList : GameMsgBase
{
	public GameMsg_C2S_AddBlackList() : base( 2302 )
	{
	}
};

public class GameMsg_C2S_BlessFriend : GameMsgBase
{
	public GameMsg_C2S_BlessFriend() : base( 6695 )
	{
	}
};

public class GameMsg_C2S_FindPlayer : GameMsgBase
{
	public GameMsg_C2S_FindPlayer() : base( 2308 )
	{
	}
};

public class GameMsg_C2S_GetBlackListOnlineInfo : GameMsgBase
{
	public GameMsg_C2S_GetBlackListOnlineInfo() : base( 2306 )
	{
	}
};

public class GameMsg_C2S_GetNearbyPlayers : GameMsgBase
{
	public GameMsg_C2S_GetNearbyPlayers() : base( 1412 )
	{
	}
};

public class GameMsg_C2S_GetTempListPlayerOnlineInfo : GameMsgBase
{
	public GameMsg_C2S_GetTempListPlayerOnlineInfo() : base( 2307 )
	{
	}
};

public class GameMsg_C2S_RefuseApplication : GameMsgBase
{
	public GameMsg_C2S_RefuseApplication() : base( 2305 )
	{
	}
};

public class GameMsg_C2S_RemoveBlackList : GameMsgBase
{
	public GameMsg_C2S_RemoveBlackList() : base( 2303 )
	{
	}
};

public class GameMsg_C2S_RemoveFriend : GameMsgBase
{
	public GameMsg_C2S_RemoveFriend() : base( 2304 )
	{
	}
};

public class GameMsg_C2S_ReworkFriendNotes : GameMsgBase
{
	public GameMsg_C2S_ReworkFriendNotes() : base( 2309 )
	{
	}
};

public class GameMsg_C2S_SendFriendDesire : GameMsgBase
{
	public GameMsg_C2S_SendFriendDesire() : base( 4887 )
	{
	}
};

public class GameMsg_S2C_AcceptApplicationFail : GameMsgBase
{
	public GameMsg_S2C_AcceptApplicationFail() : base( 2321 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_AcceptApplicationFail();
	}
};

public class GameMsg_S2C_AcceptApplicationSuc : GameMsgBase
{
	public GameMsg_S2C_AcceptApplicationSuc() : base( 2320 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_AcceptApplicationSuc();
	}
};

public class GameMsg_S2C_AddBlackFriendFail : GameMsgBase
{
	public GameMsg_S2C_AddBlackFriendFail() : base( 2319 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_AddBlackFriendFail();
	}
};

public class GameMsg_S2C_AddBlackListFail : GameMsgBase
{
	public GameMsg_S2C_AddBlackListFail() : base( 2328 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_AddBlackListFail();
	}
};

public class GameMsg_S2C_AddBlackListSuc : GameMsgBase
{
	public GameMsg_S2C_AddBlackListSuc() : base( 2327 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_AddBlackListSuc();
	}
};

public class GameMsg_S2C_BlackList : GameMsgBase
{
	public GameMsg_S2C_BlackList() : base( 2339 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_BlackList();
	}
};

public class GameMsg_S2C_BlessFriendFail : GameMsgBase
{
	public GameMsg_S2C_BlessFriendFail() : base( 6697 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_BlessFriendFail();
	}
};

public class GameMsg_S2C_BlessFriendSuc : GameMsgBase
{
	public GameMsg_S2C_BlessFriendSuc() : base( 6696 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_BlessFriendSuc();
	}
};

public class GameMsg_S2C_FindPlayer : GameMsgBase
{
	public GameMsg_S2C_FindPlayer() : base( (int)GameMsg.MSG_SERVER_TO_CLIENT_FIND_PLAYER )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_FindPlayer();
	}
};

public class GameMsg_S2C_FindPlayerFail : GameMsgBase
{
	public GameMsg_S2C_FindPlayerFail() : base( 2341 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_FindPlayerFail();
	}
};

public class GameMsg_S2C_FindPlayerResult : GameMsgBase
{
	public GameMsg_S2C_FindPlayerResult() : base( 2340 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_FindPlayerResult();
	}
};

public class GameMsg_S2C_FriendApplication : GameMsgBase
{
	public GameMsg_S2C_FriendApplication() : base( 2316 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_FriendApplication();
	}
};

public class GameMsg_S2C_GetBlackListOnlineInfoSuc : GameMsgBase
{
	public GameMsg_S2C_GetBlackListOnlineInfoSuc() : base( 2337 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetBlackListOnlineInfoSuc();
	}
};

public class GameMsg_S2C_GetBlackOnlineInfoFai : GameMsgBase
{
	public GameMsg_S2C_GetBlackOnlineInfoFai() : base( 2338 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetBlackOnlineInfoFai();
	}
};

public class GameMsg_S2C_GetBlessFromFriend : GameMsgBase
{
	public GameMsg_S2C_GetBlessFromFriend() : base( 6698 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetBlessFromFriend();
	}
};

public class GameMsg_S2C_GetFrindInfoListResult : GameMsgBase
{
	public GameMsg_S2C_GetFrindInfoListResult() : base( 2324 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetFrindInfoListResult();
	}
};

public class GameMsg_S2C_GetTempListPlayerOnlineInfoFail : GameMsgBase
{
	public GameMsg_S2C_GetTempListPlayerOnlineInfoFail() : base( 2336 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetTempListPlayerOnlineInfoFail();
	}
};

public class GameMsg_S2C_GetTempListPlayerOnlineInfoSuc : GameMsgBase
{
	public GameMsg_S2C_GetTempListPlayerOnlineInfoSuc() : base( 2335 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetTempListPlayerOnlineInfoSuc();
	}
};

public class GameMsg_S2C_HasBeenRemovedBlackList : GameMsgBase
{
	public GameMsg_S2C_HasBeenRemovedBlackList() : base( 2334 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_HasBeenRemovedBlackList();
	}
};

public class GameMsg_S2C_HasBeenRemovedFriend : GameMsgBase
{
	public GameMsg_S2C_HasBeenRemovedFriend() : base( 2333 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_HasBeenRemovedFriend();
	}
};

public class GameMsg_S2C_NearbyPlayers : GameMsgBase
{
	public GameMsg_S2C_NearbyPlayers() : base( 1413 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_NearbyPlayers();
	}
};

public class GameMsg_S2C_NotifyHasBeenAccepted : GameMsgBase
{
	public GameMsg_S2C_NotifyHasBeenAccepted() : base( 2332 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_NotifyHasBeenAccepted();
	}
};

public class GameMsg_S2C_RefuseApplicaionFail : GameMsgBase
{
	public GameMsg_S2C_RefuseApplicaionFail() : base( 2323 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RefuseApplicaionFail();
	}
};

public class GameMsg_S2C_RefuseApplicaionSuc : GameMsgBase
{
	public GameMsg_S2C_RefuseApplicaionSuc() : base( 2322 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RefuseApplicaionSuc();
	}
};

public class GameMsg_S2C_RemoveBlackListFail : GameMsgBase
{
	public GameMsg_S2C_RemoveBlackListFail() : base( 2330 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RemoveBlackListFail();
	}
};

public class GameMsg_S2C_RemoveBlackListSuc : GameMsgBase
{
	public GameMsg_S2C_RemoveBlackListSuc() : base( 2329 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RemoveBlackListSuc();
	}
};

public class GameMsg_S2C_RemoveFriendFail : GameMsgBase
{
	public GameMsg_S2C_RemoveFriendFail() : base( 2326 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RemoveFriendFail();
	}
};

public class GameMsg_S2C_RemoveFriendSuc : GameMsgBase
{
	public GameMsg_S2C_RemoveFriendSuc() : base( 2325 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RemoveFriendSuc();
	}
};

public class GameMsg_S2C_SendFriendApplyFail : GameMsgBase
{
	public GameMsg_S2C_SendFriendApplyFail() : base( 2318 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SendFriendApplyFail();
	}
};

public class GameMsg_S2C_SendFriendApplySuc : GameMsgBase
{
	public GameMsg_S2C_SendFriendApplySuc() : base( 2317 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SendFriendApplySuc();
	}
};

public class GameMsg_S2C_SendFriendDesireFail : GameMsgBase
{
	public GameMsg_S2C_SendFriendDesireFail() : base( 4884 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SendFriendDesireFail();
	}
};

public class GameMsg_S2C_SendFriendDesireSec : GameMsgBase
{
	public GameMsg_S2C_SendFriendDesireSec() : base( 4883 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SendFriendDesireSec();
	}
};

public class GameMsg_S2C_UpdateFriendInfo : GameMsgBase
{
	public GameMsg_S2C_UpdateFriendInfo() : base( 2331 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UpdateFriendInfo();
	}
};
