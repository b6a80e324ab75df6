using System;
using System.Collections.Generic;

public class GameMsg_Account_C2S_GetGameServersInfo : GameMsgBase
{
	public GameMsg_Account_C2S_GetGameServersInfo() : base( 278 )
	{
	}
};

public class GameMsg_Account_S2C_GetGameServersInfoRes : GameMsgBase
{
	public GameMsg_Account_S2C_GetGameServersInfoRes() : base( 279 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_Account_S2C_GetGameServersInfoRes();
	}
};

public class GameMsg_C2S_CreateAccount : GameMsgBase
{
	public GameMsg_C2S_CreateAccount() : base( 269 )
	{
	}
};

public class GameMsg_C2S_Login : GameMsgBase
{
	public GameMsg_C2S_Login() : base( (int)GameMsgType.EMSG_LOGIN )
	{
	}
};

public class GameMsg_C2S_SwitchLine : GameMsgBase
{
	public GameMsg_C2S_SwitchLine() : base( 1284 )
	{
	}
};

public class GameMsg_C2S_SynAdult : GameMsgBase
{
	public GameMsg_C2S_SynAdult() : base( 1420 )
	{
	}
};

public class GameMsg_HeartBeatRequest : GameMsgBase
{
	public GameMsg_HeartBeatRequest() : base( 275 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_HeartBeatRequest();
	}
};

public class GameMsg_HeartBeatResponse : GameMsgBase
{
	public GameMsg_HeartBeatResponse() : base( 276 )
	{
	}
};

public class GameMsg_LoginResult : GameMsgBase
{
	public GameMsg_LoginResult() : base( 258 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_LoginResult();
	}
};

public class GameMsg_QuickCreateAccountRes : GameMsgBase
{
	public GameMsg_QuickCreateAccountRes() : base( 270 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_QuickCreateAccountRes();
	}
};

public class GameMsg_S2C_AccountNotActive : GameMsgBase
{
	public GameMsg_S2C_AccountNotActive() : base( 272 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_AccountNotActive();
	}
};

public class GameMsg_S2C_AntiAddictionTip : GameMsgBase
{
	public GameMsg_S2C_AntiAddictionTip() : base( 1392 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_AntiAddictionTip();
	}
};

public class GameMsg_S2C_CheckActiveRes : GameMsgBase
{
	public GameMsg_S2C_CheckActiveRes() : base( 274 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_CheckActiveRes();
	}
};

public class GameMsg_S2C_CreateAccountRes : GameMsgBase
{
	public GameMsg_S2C_CreateAccountRes() : base( 271 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_CreateAccountRes();
	}
};

public class GameMsg_S2C_SwitchLineRes : GameMsgBase
{
	public GameMsg_S2C_SwitchLineRes() : base( 1285 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SwitchLineRes();
	}
};
