using System;
using System.Collections.Generic;

public class GameMsg_C2S_Chat : GameMsgBase
{
	public GameMsg_C2S_Chat() : base( 775 )
	{
	}
};

public class GameMsg_S2C_Chat : GameMsgBase
{
	public GameMsg_S2C_Chat() : base( 776 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_Chat();
	}
};

public class GameMsg_S2C_Chat_Private2Self : GameMsgBase
{
	public GameMsg_S2C_Chat_Private2Self() : base( 778 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_Chat_Private2Self();
	}
};
