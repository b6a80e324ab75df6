using System;
using System.Collections.Generic;

public class GameMsg_C2S_CompleteDanceAni : GameMsgBase
{
	public GameMsg_C2S_CompleteDanceAni() : base( 1407 )
	{
	}
};

public class GameMsg_C2S_CompleteProcGuide : GameMsgBase
{
	public GameMsg_C2S_CompleteProcGuide() : base( 1367 )
	{
	}
};

public class GameMsg_C2S_SelectFace : GameMsgBase
{
	public GameMsg_C2S_SelectFace() : base( 1419 )
	{
	}
};

public class GameMsg_C2S_SendAnswer : GameMsgBase
{
	public GameMsg_C2S_SendAnswer() : base( 1421 )
	{
	}
};

public class GameMsg_S2C_CompleteDanceAniSuc : GameMsgBase
{
	public GameMsg_S2C_CompleteDanceAniSuc() : base( (int)GameMsg.MSG_SERVER_TO_CLIENT_COMPLETE_DANCE_ANI_SUC )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_CompleteDanceAniSuc();
	}
};

public class GameMsg_S2C_CompleteProcGuideSec : GameMsgBase
{
	public GameMsg_S2C_CompleteProcGuideSec() : base( 1368 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_CompleteProcGuideSec();
	}
};

public class GameMsg_S2C_CompleteTeachGuideSec : GameMsgBase
{
	public GameMsg_S2C_CompleteTeachGuideSec() : base( 1366 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_CompleteTeachGuideSec();
	}
};

public class GameMsg_S2C_SelectFaceRes : GameMsgBase
{
	public GameMsg_S2C_SelectFaceRes() : base( 1403 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SelectFaceRes();
	}
};
