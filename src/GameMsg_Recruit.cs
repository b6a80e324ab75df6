using System;
using System.Collections.Generic;

public class GameMsg_C2S_BindInvitationCode : GameMsgBase
{
	public GameMsg_C2S_BindInvitationCode() : base( 6703 )
	{
	}
};

public class GameMsg_C2S_GetInvitationInviterInfo : GameMsgBase
{
	public GameMsg_C2S_GetInvitationInviterInfo() : base( 6706 )
	{
	}
};

public class GameMsg_C2S_GetInvitationInviterReward : GameMsgBase
{
	public GameMsg_C2S_GetInvitationInviterReward() : base( 6709 )
	{
	}
};

public class GameMsg_S2C_BindInvitationCodeFail : GameMsgBase
{
	public GameMsg_S2C_BindInvitationCodeFail() : base( 6705 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_BindInvitationCodeFail();
	}
};

public class GameMsg_S2C_BindInvitationCodeSuc : GameMsgBase
{
	public GameMsg_S2C_BindInvitationCodeSuc() : base( 6704 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_BindInvitationCodeSuc();
	}
};

public class GameMsg_S2C_GetInvitationInviterInfoFail : GameMsgBase
{
	public GameMsg_S2C_GetInvitationInviterInfoFail() : base( 6708 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetInvitationInviterInfoFail();
	}
};

public class GameMsg_S2C_GetInvitationInviterInfoSuc : GameMsgBase
{
	public GameMsg_S2C_GetInvitationInviterInfoSuc() : base( 6707 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetInvitationInviterInfoSuc();
	}
};

public class GameMsg_S2C_GetInvitationInviterRewardFail : GameMsgBase
{
	public GameMsg_S2C_GetInvitationInviterRewardFail() : base( 6711 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetInvitationInviterRewardFail();
	}
};

public class GameMsg_S2C_GetInvitationInviterRewardSuc : GameMsgBase
{
	public GameMsg_S2C_GetInvitationInviterRewardSuc() : base( 6710 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetInvitationInviterRewardSuc();
	}
};
