/*
 * Message classes for a studio feature. Each server-to-client class reads its fields from a
 * NetReadBuffer in doDecode and is built through its static CreateMsg factory. The
 * client-to-server renew request writes nothing in doEncode, so only its id is sent. Every class
 * passes its message id to the GameMsgBase constructor, either as an enum value cast to int or as
 * a literal number.
 */
using System;
using System.Collections.Generic;

public class GameMsg_S2C_GetMyStudioInfoSuc : GameMsgBase
{
	public byte m_StudioThemeID;
	
	public GameMsg_S2C_GetMyStudioInfoSuc() : base( (int)GameMsgType.MSG_S2C_GetMyStudioInfoSuc )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Only the first byte of the body is read here; anything after it is left unread in the
		// buffer.
		m_StudioThemeID = DataIn.GetByte();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetMyStudioInfoSuc();
	}
};

public class GameMsg_S2C_GetMyStudioInfoFail : GameMsgBase
{
	public GameMsg_S2C_GetMyStudioInfoFail() : base( (int)GameMsgType.MSG_S2C_GetMyStudioInfoFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The failure carries no fields, so decoding succeeds without touching the buffer.
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetMyStudioInfoFail();
	}
};

public class GameMsg_S2C_StudioClosedNotification : GameMsgBase
{
	public byte m_CloseType;
	
	public GameMsg_S2C_StudioClosedNotification() : base( (int)GameMsgType.MSG_S2C_StudioCloseNotification )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The close reason is a single byte, kept as read with no range check.
		m_CloseType = DataIn.GetByte();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_StudioClosedNotification();
	}
};

public class GameMsg_C2S_StudioRenew : GameMsgBase
{
	public GameMsg_C2S_StudioRenew() : base( 7213 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		return true;
	}
};

public class GameMsg_S2C_StudioRenewSuc : GameMsgBase
{
	public uint m_Time;
	
	public GameMsg_S2C_StudioRenewSuc() : base( (int)GameMsgType.OP_Class_s_ZhushouRoomExtend_Suc_c )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The renewal reply is one four-byte unsigned int, read into m_Time.
		m_Time = DataIn.GetUInt();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_StudioRenewSuc();
	}
};

public class GameMsg_S2C_StudioRenewFail : GameMsgBase
{
	public byte m_ErrorType;
	
	public GameMsg_S2C_StudioRenewFail() : base( 7215 )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The error type is one byte; the caller interprets it.
		m_ErrorType = DataIn.GetByte();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_StudioRenewFail();
	}
};
