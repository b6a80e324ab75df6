using System;
using System.Collections.Generic;

public class GameMsg_C2S_GetAllBuff : GameMsgBase
{
	public GameMsg_C2S_GetAllBuff() : base( 8191 )
	{
	}
};

public class GameMsg_C2S_GetCoolDown : GameMsgBase
{
	public GameMsg_C2S_GetCoolDown() : base( 6730 )
	{
	}
};

public class GameMsg_C2S_UnApplyBuff : GameMsgBase
{
	public GameMsg_C2S_UnApplyBuff() : base( 8190 )
	{
	}
};

public class GameMsg_S2C_AddGene : GameMsgBase
{
	public GameMsg_S2C_AddGene() : base( 1327 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_AddGene();
	}
};

public class GameMsg_S2C_DelGene : GameMsgBase
{
	public GameMsg_S2C_DelGene() : base( 1328 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_DelGene();
	}
};

public class GameMsg_S2C_GetAllBuff : GameMsgBase
{
	public GameMsg_S2C_GetAllBuff() : base( (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_ALL_BUFF )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetAllBuff();
	}
};

public class GameMsg_S2C_GetCoolDown : GameMsgBase
{
	public GameMsg_S2C_GetCoolDown() : base( (int)GameMsg.MSG_SERVER_TO_CLIENT_GET_COOL_DOWN )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetCoolDown();
	}
};

public class GameMsg_S2C_ResetGene : GameMsgBase
{
	public GameMsg_S2C_ResetGene() : base( 1329 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_ResetGene();
	}
};

public class GameMsg_S2C_UnApplyBuff : GameMsgBase
{
	public GameMsg_S2C_UnApplyBuff() : base( 1417 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UnApplyBuff();
	}
};

public class GameMsg_S2C_UpdateCoolDown : GameMsgBase
{
	public GameMsg_S2C_UpdateCoolDown() : base( (int)GameMsg.MSG_SERVER_TO_CLIENT_UPDATE_COOL_DOWN )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UpdateCoolDown();
	}
};
