/*
 * Messages for wedding rooms. They cover listing rooms by page; creating, trying and entering
 * rooms with a password; leaving; changing the password; setting and kicking players; and the
 * server's success, failure and notice replies. Requests write their fields in the order the
 * server expects, with strings as ushort-prefixed UTF-8, and replies read theirs back in a fixed
 * order. A try-enter request carries only the room id, the full enter request adds the password,
 * and the try-enter failure carries a room id back.
 */
using System;
using System.Collections.Generic;

public class GameMsg_C2S_RequestWeddingRoomList : GameMsgBase
{
	public ushort m_RequestPage;
	
	public GameMsg_C2S_RequestWeddingRoomList() : base( 5404 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// The requested page goes out as a ushort; the reply reports a current page next to a
		// total count.
		DataOut.PutUShort(m_RequestPage);
		return true;
	}
};

public class GameMsg_S2C_RequestWeddingRoomListRes : GameMsgBase
{
	public ushort m_nCurPage;
	/// <summary>
	/// A ushort separate from the count of entries that follows; only that later count decides how
	/// many rooms are decoded.
	/// </summary>
	public ushort m_nTotalCount;
	public List<WeddingRoomBriefInfo> m_RoomInfoList = new List<WeddingRoomBriefInfo>();
	
	public GameMsg_S2C_RequestWeddingRoomListRes() : base( (int)GameMsgType.MSG_S2C_RequestWeddingRoomListRes )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Three ushorts lead the body: current page, total count, then the number of room entries.
		m_nCurPage = DataIn.GetUShort();
		m_nTotalCount = DataIn.GetUShort();
		ushort nRoomInfoListCount = DataIn.GetUShort();
		for (int i = 0; i < nRoomInfoListCount; ++i)
		{
			WeddingRoomBriefInfo info = new WeddingRoomBriefInfo();
			// Each WeddingRoomBriefInfo reads its own fields through DoDecode, so the list length
			// depends on the count read just above.
			info.DoDecode(DataIn);
			m_RoomInfoList.Add(info);
		}
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RequestWeddingRoomListRes();
	}
};

public class GameMsg_C2S_RequestCreateWeddingRoom : GameMsgBase
{
	public string m_RoomName = string.Empty;
	public string m_Password = string.Empty;
	public byte m_WeddingType;
	
	public GameMsg_C2S_RequestCreateWeddingRoom() : base( 5406 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// Name, password and wedding type are written in this order; a null string goes out as an
		// empty one, because PutString replaces null with empty.
		DataOut.PutString(m_RoomName);
		DataOut.PutString(m_Password);
		DataOut.PutByte(m_WeddingType);
		return true;
	}
};

public class GameMsg_S2C_RequestCreateWeddingRoomFail : GameMsgBase
{
	public byte m_ErrorType;
	public string m_strError = string.Empty;
	
	public GameMsg_S2C_RequestCreateWeddingRoomFail() : base( (int)GameMsgType.MSG_S2C_RequestCreateWeddingRoomFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The error type byte comes before the text, and both are always read, even when the text
		// is empty.
		m_ErrorType = DataIn.GetByte();
		m_strError = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RequestCreateWeddingRoomFail();
	}
};

public class GameMsg_C2S_TryEnterWeddingRoom : GameMsgBase
{
	public uint m_RoomId;
	
	public GameMsg_C2S_TryEnterWeddingRoom() : base( 5408 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// Only the room id is sent to try a room; the password comes later in the full enter
		// request.
		DataOut.PutUInt(m_RoomId);
		return true;
	}
};

public class GameMsg_S2C_TryEnterWeddingRoomFail : GameMsgBase
{
	public byte m_ErrorType;
	public string m_strError = string.Empty;
	public uint m_RoomId;
	
	public GameMsg_S2C_TryEnterWeddingRoomFail() : base( (int)GameMsgType.MSG_S2C_TryEnterWeddingRoomFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Error type, text and room id are read in that order; the room id can only be reached
		// after the string's length has been read.
		m_ErrorType = DataIn.GetByte();
		m_strError = DataIn.GetPerfixString();
		m_RoomId = DataIn.GetUInt();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_TryEnterWeddingRoomFail();
	}
};

public class GameMsg_C2S_RequestEnterWeddingRoom : GameMsgBase
{
	public uint m_RoomId;
	public string m_RoomPwd = string.Empty;
	
	public GameMsg_C2S_RequestEnterWeddingRoom() : base( 5410 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// The password follows the room id as a ushort-prefixed string, so an empty password is
		// sent as a length of zero.
		DataOut.PutUInt(m_RoomId);
		DataOut.PutString(m_RoomPwd);
		return true;
	}
};

public class GameMsg_S2C_EnterWeddingRoomSuc : GameMsgBase
{
	public WeddingRoomWholeInfo m_RoomInfo;
	
	public GameMsg_S2C_EnterWeddingRoomSuc() : base( (int)GameMsgType.OP_EnterWeddingRoomRes )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// A new WeddingRoomWholeInfo is made on every decode, so a reused message never keeps old
		// room data; before decoding, m_RoomInfo is null.
		m_RoomInfo = new WeddingRoomWholeInfo();
		m_RoomInfo.DoDecode(DataIn);
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_EnterWeddingRoomSuc();
	}
};

public class GameMsg_S2C_EnterWeddingRoomFail : GameMsgBase
{
	public string m_strError = string.Empty;
	
	public GameMsg_S2C_EnterWeddingRoomFail() : base( (int)GameMsgType.MSG_S2C_RequestEnterWeddingRoomFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The failure carries only an error string, with no error type byte, unlike the try-enter
		// failure.
		m_strError = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_EnterWeddingRoomFail();
	}
};

public class GameMsg_C2S_RequestEnterMyOwnWeddingRoom : GameMsgBase
{
	public GameMsg_C2S_RequestEnterMyOwnWeddingRoom() : base( 5413 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		return true;
	}
};

public class GameMsg_S2C_RequestEnterMyOwnWeddingRoomFail : GameMsgBase
{
	public string m_strError = string.Empty;
	
	public GameMsg_S2C_RequestEnterMyOwnWeddingRoomFail() : base( (int)GameMsgType.MSG_S2C_RequestEnterMyOwnWeddingRoomFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RequestEnterMyOwnWeddingRoomFail();
	}
};

public class GameMsg_C2S_QuitWeddingRoom : GameMsgBase
{
	public GameMsg_C2S_QuitWeddingRoom() : base( 5415 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		return true;
	}
};

public class GameMsg_S2C_QuitWeddingRoomSuc : GameMsgBase
{
	public GameMsg_S2C_QuitWeddingRoomSuc() : base( 5416 )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_QuitWeddingRoomSuc();
	}
};

public class GameMsg_S2C_QuitWeddingRoomFail : GameMsgBase
{
	public string m_Error = string.Empty;
	
	public GameMsg_S2C_QuitWeddingRoomFail() : base( (int)GameMsgType.SC_QuitWeddingRoomFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The quit failure carries one error string.
		m_Error = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_QuitWeddingRoomFail();
	}
};

public class GameMsg_S2C_EnterWeddingPlayer : GameMsgBase
{
	public WeddingRoomPlayer m_PlayerInfo;
	
	public GameMsg_S2C_EnterWeddingPlayer() : base( (int)GameMsgType.SC_EnterWeddingPlayer )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The entering player's data is decoded into a fresh WeddingRoomPlayer each time, so
		// m_PlayerInfo is null until decode runs.
		m_PlayerInfo = new WeddingRoomPlayer();
		m_PlayerInfo.DoDecode(DataIn);
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_EnterWeddingPlayer();
	}
};

public class GameMsg_S2C_QuitWeddingPlayer : GameMsgBase
{
	public uint m_QuitPlayerId;
	
	public GameMsg_S2C_QuitWeddingPlayer() : base( (int)GameMsgType.SC_QuitWeddingPlayer )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Only the leaving player's role id is sent.
		m_QuitPlayerId = DataIn.GetUInt();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_QuitWeddingPlayer();
	}
};

public class GameMsg_C2S_ChangeWeddingRoomPwd : GameMsgBase
{
	public string m_NewPwd = string.Empty;
	
	public GameMsg_C2S_ChangeWeddingRoomPwd() : base( 5420 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// The new password is the request's only field, written as a ushort-prefixed string.
		DataOut.PutString(m_NewPwd);
		return true;
	}
};

public class GameMsg_S2C_ChangeWeddingRoomPwdSuc : GameMsgBase
{
	public string m_NewPwd = string.Empty;
	
	public GameMsg_S2C_ChangeWeddingRoomPwdSuc() : base( (int)GameMsgType.SC_ChangeWeddingRoomPwdSuc )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The success reply carries a password back as a single string.
		m_NewPwd = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_ChangeWeddingRoomPwdSuc();
	}
};

public class GameMsg_S2C_ChangeWeddingRoomPwdFail : GameMsgBase
{
	public string m_Error = string.Empty;
	
	public GameMsg_S2C_ChangeWeddingRoomPwdFail() : base( (int)GameMsgType.SC_ChangeWeddingRoomPwdFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_Error = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_ChangeWeddingRoomPwdFail();
	}
};

public class GameMsg_C2S_SetWeddingPlayerType : GameMsgBase
{
	public uint m_RoleId;
	public byte m_PlayerType;
	
	public GameMsg_C2S_SetWeddingPlayerType() : base( 5423 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// Role id and then a player type byte; the success reply and the change notice read the
		// same two fields in the same order.
		DataOut.PutUInt(m_RoleId);
		DataOut.PutByte(m_PlayerType);
		return true;
	}
};

public class GameMsg_S2C_SetWeddingPlayerTypeSuc : GameMsgBase
{
	public uint m_RoleId;
	public byte m_PlayerType;
	
	public GameMsg_S2C_SetWeddingPlayerTypeSuc() : base( (int)GameMsgType.SC_SetWeddingPlayerTypeSuc )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Same layout as the request: a uint role id and then one type byte.
		m_RoleId = DataIn.GetUInt();
		m_PlayerType = DataIn.GetByte();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SetWeddingPlayerTypeSuc();
	}
};

public class GameMsg_S2C_SetWeddingPlayerTypeFail : GameMsgBase
{
	public string m_Error = string.Empty;
	
	public GameMsg_S2C_SetWeddingPlayerTypeFail() : base( (int)GameMsgType.SC_SetWeddingPlayerTypeFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_Error = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SetWeddingPlayerTypeFail();
	}
};

public class GameMsg_S2C_NotifyChangeWeddingPlayerType : GameMsgBase
{
	public uint m_RoleId;
	public byte m_PlayerType;
	
	public GameMsg_S2C_NotifyChangeWeddingPlayerType() : base( (int)GameMsgType.SC_UpdateWeddingPlayerType )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Sent to others in the room, with the same two fields as the success reply.
		m_RoleId = DataIn.GetUInt();
		m_PlayerType = DataIn.GetByte();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_NotifyChangeWeddingPlayerType();
	}
};

public class GameMsg_S2C_NotifyWeddingPerpare : GameMsgBase
{
	public uint m_Time;
	public string m_strLineName = string.Empty;
	public uint m_RoomId;
	
	public GameMsg_S2C_NotifyWeddingPerpare() : base( (int)GameMsgType.OP_WeddingRoomInfoCoupleRes )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// A uint time, then a line name string, then the room id; the room id's position depends
		// on the string's length.
		m_Time = DataIn.GetUInt();
		m_strLineName = DataIn.GetPerfixString();
		m_RoomId = DataIn.GetUInt();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_NotifyWeddingPerpare();
	}
};

public class GameMsg_S2C_AutoStartWeddingFail : GameMsgBase
{
	public byte m_ErrorType;
	public string m_Error = string.Empty;
	
	public GameMsg_S2C_AutoStartWeddingFail() : base( (int)GameMsgType.SC_AutoStartMarryFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Error type byte first, then the text, matching the create-room failure layout.
		m_ErrorType = DataIn.GetByte();
		m_Error = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_AutoStartWeddingFail();
	}
};

public class GameMsg_C2S_KickWeddingPlayer : GameMsgBase
{
	public uint m_RoleId;
	
	public GameMsg_C2S_KickWeddingPlayer() : base( 5429 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// The role id of the player to remove is the request's only field.
		DataOut.PutUInt(m_RoleId);
		return true;
	}
};

public class GameMsg_S2C_KickWeddingPlayerSuc : GameMsgBase
{
	public uint m_RoleId;
	
	public GameMsg_S2C_KickWeddingPlayerSuc() : base( (int)GameMsgType.SC_KickWeddingPlayerSuc )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The reply names the removed role id.
		m_RoleId = DataIn.GetUInt();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_KickWeddingPlayerSuc();
	}
};
