/*
 * Defines the ordinary room messages: lobby entry and exit, room listing, creating and entering
 * rooms, matchmaking, quitting and kicking, invitations, seat, music, role type and state changes,
 * per-round marks and effects, loading progress, rewards, team modes and partner selection.
 * Requests carry a numeric id literal and serialize their public fields in doEncode. Replies carry
 * a GameMsgType id, deserialize in doDecode in the exact order the other side wrote, and expose
 * CreateMsg to create an empty instance to decode into. Repeated values travel as a ushort count
 * followed by the entries. Nested records such as RoomWholeInfo and RewardItemElem decode
 * themselves from the shared buffer and advance it.
 */
using System;
using System.Collections.Generic;

public class GameMsg_C2S_EnterLobby : GameMsgBase
{
	public GameMsg_C2S_EnterLobby() : base( 5121 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// Writes no fields, so entering the lobby is signalled by the request id alone. Leaving
		// the lobby below works the same way.
		return true;
	}
};

public class GameMsg_C2S_ExitLobby : GameMsgBase
{
	public GameMsg_C2S_ExitLobby() : base( 5122 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		return true;
	}
};

public class GameMsg_C2S_GetRoomList : GameMsgBase
{
	public bool m_bAll;
	public byte m_nMode;
	public byte m_nPage;
	
	public GameMsg_C2S_GetRoomList() : base( 5123 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// The all flag, mode and page go out in that order. The page is one byte here, while the
		// reply reports m_nCurPage as a ushort.
		DataOut.PutBool(m_bAll);
		DataOut.PutByte(m_nMode);
		DataOut.PutByte(m_nPage);
		return true;
	}
};

public class GameMsg_S2C_GetRoomListRes : GameMsgBase
{
	public ushort m_nCurPage;
	public ushort m_nTotalCount;
	public List<RoomBriefInfo> m_RoomInfoList = new List<RoomBriefInfo>();
	
	public GameMsg_S2C_GetRoomListRes() : base( (int)GameMsgType.SC_SEARCH_ROOM )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nCurPage = DataIn.GetUShort();
		m_nTotalCount = DataIn.GetUShort();
		// m_nTotalCount and the list count are separate ushorts. Only the list count decides how
		// many RoomBriefInfo records are read, so the list may hold fewer entries than the total.
		ushort nRoomInfoListCount = DataIn.GetUShort();
		for (int i = 0; i < nRoomInfoListCount; ++i)
		{
			RoomBriefInfo info = new RoomBriefInfo();
			info.doDecode(DataIn);
			m_RoomInfoList.Add(info);
		}
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetRoomListRes();
	}
};

public class GameMsg_C2S_CreateRoom : GameMsgBase
{
	public string m_strRoomName = string.Empty;
	public string m_strRoomPwd = string.Empty;
	public byte m_nRoomType;
	public byte m_nPhoneOS;
	
	public GameMsg_C2S_CreateRoom() : base( 5125 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// Both strings are always written, in this order, before the room type and phone OS bytes.
		DataOut.PutString(m_strRoomName);
		DataOut.PutString(m_strRoomPwd);
		DataOut.PutByte(m_nRoomType);
		DataOut.PutByte(m_nPhoneOS);
		return true;
	}
};

public class GameMsg_S2C_CreateRoomSuc : GameMsgBase
{
	public RoomWholeInfo m_RoomInfo;
	
	public GameMsg_S2C_CreateRoomSuc() : base( (int)GameMsgType.OP_CreateAudRoomRes )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// A new RoomWholeInfo is created on each decode, and m_RoomInfo stays null until then.
		m_RoomInfo = new RoomWholeInfo();
		m_RoomInfo.doDecode(DataIn);
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_CreateRoomSuc();
	}
};

public class GameMsg_S2C_CreateRoomFail : GameMsgBase
{
	public string m_strError = string.Empty;
	
	public GameMsg_S2C_CreateRoomFail() : base( (int)GameMsgType.SC_CREATE_ROOM_FAIL )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_CreateRoomFail();
	}
};

public class GameMsg_C2S_TryEnterRoom : GameMsgBase
{
	public uint m_nRoomID;
	public bool m_bAudience;
	public byte m_nPhoneOS;
	
	public GameMsg_C2S_TryEnterRoom() : base( 5128 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// Try-enter sends the room id, audience flag and phone OS byte but no password.
		// GameMsg_C2S_EnterRoom below sends id, flag and password instead, with no OS byte.
		DataOut.PutUInt(m_nRoomID);
		DataOut.PutBool(m_bAudience);
		DataOut.PutByte(m_nPhoneOS);
		return true;
	}
};

public class GameMsg_S2C_RoomRequriePwd : GameMsgBase
{
	public uint m_nRoomID;
	
	public GameMsg_S2C_RoomRequriePwd() : base( (int)GameMsgType.SC_ROOM_REQUIREPWD )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The body is only the uint room id, the same type as the id fields in both enter
		// requests.
		m_nRoomID = DataIn.GetUInt();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RoomRequriePwd();
	}
};

public class GameMsg_C2S_EnterRoom : GameMsgBase
{
	public uint m_nRoomID;
	public bool m_bAudience;
	public string m_strRoomPwd = string.Empty;
	
	public GameMsg_C2S_EnterRoom() : base( 5130 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutUInt(m_nRoomID);
		DataOut.PutBool(m_bAudience);
		// The password string comes last, after the uint id and the bool.
		DataOut.PutString(m_strRoomPwd);
		return true;
	}
};

public class GameMsg_S2C_EnterRoomFail : GameMsgBase
{
	public string m_strError = string.Empty;
	
	public GameMsg_S2C_EnterRoomFail() : base( (int)GameMsgType.SC_ENTERROOM_FAIL )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_EnterRoomFail();
	}
};

public class GameMsg_C2S_ApplyMatch : GameMsgBase
{
	public byte m_nMode;
	public byte m_nPhoneOS;
	
	public GameMsg_C2S_ApplyMatch() : base( 5132 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// The mode byte comes before the phone OS byte.
		DataOut.PutByte(m_nMode);
		DataOut.PutByte(m_nPhoneOS);
		return true;
	}
};

public class GameMsg_C2S_CancelMatch : GameMsgBase
{
	public GameMsg_C2S_CancelMatch() : base( 5133 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// Writes no fields, so cancelling matchmaking is requested by the id alone.
		return true;
	}
};

public class GameMsg_S2C_PrepareMatch : GameMsgBase
{
	public RoomWholeInfo m_RoomInfo;
	public byte m_nPlayScene;
	public short m_nPlayMusic;
	public byte m_nPlayMode;
	public byte m_nPlayLevel;
	public string m_strCheckKey = string.Empty;
	public byte[] m_szStage;
	
	public GameMsg_S2C_PrepareMatch() : base( (int)GameMsgType.OP_AutoMatchSucRes )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The room snapshot decodes first. The scene, music, mode and level fields are found only
		// after it has consumed all of its own fields.
		m_RoomInfo = new RoomWholeInfo();
		m_RoomInfo.doDecode(DataIn);
		m_nPlayScene = DataIn.GetByte();
		// Music is a signed short, so a wire value above 32767 reads back negative.
		m_nPlayMusic = DataIn.GetShort();
		m_nPlayMode = DataIn.GetByte();
		m_nPlayLevel = DataIn.GetByte();
		m_strCheckKey = DataIn.GetPerfixString();
		// The stage bytes come last through GetFixLenBytes, after the prefixed check key. This
		// layout is identical to GameMsg_S2C_LiveRoomPrepareAudition.
		m_szStage = DataIn.GetFixLenBytes();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_PrepareMatch();
	}
};

public class GameMsg_C2S_QuitRoom : GameMsgBase
{
	public byte m_nQuitTo;
	
	public GameMsg_C2S_QuitRoom() : base( 5135 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// The one-byte quit destination is the whole body.
		DataOut.PutByte(m_nQuitTo);
		return true;
	}
};

public class GameMsg_S2C_QuitRoomSuc : GameMsgBase
{
	public byte m_nQuitType;
	public byte m_nQuitTo;
	public uint m_nRoleIDKicked;
	
	public GameMsg_S2C_QuitRoomSuc() : base( (int)GameMsgType.OP_QuitRoomNotify )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Quit type, destination and kicked role id are read in that order. The role id is a uint
		// even though the two bytes before it are not.
		m_nQuitType = DataIn.GetByte();
		m_nQuitTo = DataIn.GetByte();
		m_nRoleIDKicked = DataIn.GetUInt();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_QuitRoomSuc();
	}
};

public class GameMsg_S2C_QuitRoomFail : GameMsgBase
{
	public string m_strError = string.Empty;
	
	public GameMsg_S2C_QuitRoomFail() : base( (int)GameMsgType.MSG_S2C_QuitRoomFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_QuitRoomFail();
	}
};

public class GameMsg_S2C_EndRoomSuc : GameMsgBase
{
	public byte[] m_szDancerPlace;
	public byte[] m_szDancerGrade;
	public uint[] m_szDancerMark;
	public uint[] m_szDancerExp;
	public ushort[] m_szDancerPerfect;
	public ushort[] m_szDancerCool;
	public ushort[] m_szDancerGood;
	public ushort[] m_szDancerBad;
	public ushort[] m_szDancerMiss;
	public ushort[] m_szDancerSpecial;
	public List<RoleTeamMarkInfo> m_szDanceTeamMark = new List<RoleTeamMarkInfo>();
	public List<HeartBeatMarkInfo> m_HeartBeatMarkInfo = new List<HeartBeatMarkInfo>();
	
	public GameMsg_S2C_EndRoomSuc() : base( (int)GameMsgType.S2C_EndRoom )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Place and grade come as GetFixLenBytes blocks, while each of the eight following arrays
		// has its own ushort count. Each array is therefore sized from the wire and nothing here
		// forces the arrays to the same length, so index each one by its own Length.
		m_szDancerPlace = DataIn.GetFixLenBytes();
		m_szDancerGrade = DataIn.GetFixLenBytes();
		ushort nszDancerMarkCount = DataIn.GetUShort();
		// The array is allocated to the read count before it is filled. A count of 0 gives an
		// empty array rather than leaving the field null.
		m_szDancerMark = new uint[nszDancerMarkCount];
		for (int i = 0; i < nszDancerMarkCount; ++i)
		{
			m_szDancerMark[i] = DataIn.GetUInt();
		}
		ushort nszDancerExpCount = DataIn.GetUShort();
		m_szDancerExp = new uint[nszDancerExpCount];
		for (int i = 0; i < nszDancerExpCount; ++i)
		{
			m_szDancerExp[i] = DataIn.GetUInt();
		}
		ushort nszDancerPerfectCount = DataIn.GetUShort();
		m_szDancerPerfect = new ushort[nszDancerPerfectCount];
		for (int i = 0; i < nszDancerPerfectCount; ++i)
		{
			m_szDancerPerfect[i] = DataIn.GetUShort();
		}
		ushort nszDancerCoolCount = DataIn.GetUShort();
		m_szDancerCool = new ushort[nszDancerCoolCount];
		for (int i = 0; i < nszDancerCoolCount; ++i)
		{
			m_szDancerCool[i] = DataIn.GetUShort();
		}
		ushort nszDancerGoodCount = DataIn.GetUShort();
		m_szDancerGood = new ushort[nszDancerGoodCount];
		for (int i = 0; i < nszDancerGoodCount; ++i)
		{
			m_szDancerGood[i] = DataIn.GetUShort();
		}
		ushort nszDancerBadCount = DataIn.GetUShort();
		m_szDancerBad = new ushort[nszDancerBadCount];
		for (int i = 0; i < nszDancerBadCount; ++i)
		{
			m_szDancerBad[i] = DataIn.GetUShort();
		}
		ushort nszDancerMissCount = DataIn.GetUShort();
		m_szDancerMiss = new ushort[nszDancerMissCount];
		for (int i = 0; i < nszDancerMissCount; ++i)
		{
			m_szDancerMiss[i] = DataIn.GetUShort();
		}
		ushort nszDancerSpecialCount = DataIn.GetUShort();
		m_szDancerSpecial = new ushort[nszDancerSpecialCount];
		for (int i = 0; i < nszDancerSpecialCount; ++i)
		{
			m_szDancerSpecial[i] = DataIn.GetUShort();
		}
		// After the eight counted arrays come two counted record lists. Their entries are appended
		// to lists created when the message was constructed.
		ushort nszDanceTeamMarkCount = DataIn.GetUShort();
		for (int i = 0; i < nszDanceTeamMarkCount; ++i)
		{
			RoleTeamMarkInfo info = new RoleTeamMarkInfo();
			info.doDecode(DataIn);
			m_szDanceTeamMark.Add(info);
		}
		ushort nHeartBeatMarkInfoCount = DataIn.GetUShort();
		for (int i = 0; i < nHeartBeatMarkInfoCount; ++i)
		{
			HeartBeatMarkInfo info = new HeartBeatMarkInfo();
			info.doDecode(DataIn);
			m_HeartBeatMarkInfo.Add(info);
		}
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_EndRoomSuc();
	}
};

public class GameMsg_C2S_KickPlayer : GameMsgBase
{
	public byte m_nRoleRoomType;
	public byte m_nRoleRoomPos;
	public uint m_nRoleID;
	
	public GameMsg_C2S_KickPlayer() : base( 5145 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// Room type and position bytes precede the uint role id.
		DataOut.PutByte(m_nRoleRoomType);
		DataOut.PutByte(m_nRoleRoomPos);
		DataOut.PutUInt(m_nRoleID);
		return true;
	}
};

public class GameMsg_S2C_KickPlayerFail : GameMsgBase
{
	public string m_strError = string.Empty;
	
	public GameMsg_S2C_KickPlayerFail() : base( (int)GameMsgType.MSG_S2C_KickPlayerFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_KickPlayerFail();
	}
};

public class GameMsg_S2C_EnterPlayer : GameMsgBase
{
	public RoomPlayerInfo m_PlayerInfo;
	
	public GameMsg_S2C_EnterPlayer() : base( (int)GameMsgType.MSG_S2C_EnterPlayer )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_PlayerInfo = new RoomPlayerInfo();
		m_PlayerInfo.doDecode(DataIn);
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_EnterPlayer();
	}
};

public class GameMsg_S2C_QuitPlayer : GameMsgBase
{
	public byte m_nRoleRoomType;
	public byte m_nRoleRoomPos;
	public byte m_nHostRoomType;
	public byte m_nHostRoomPos;
	public byte m_nHostRoomState;
	public string m_strRoomPwd = string.Empty;
	
	public GameMsg_S2C_QuitPlayer() : base( (int)GameMsgType.MSG_S2C_QuitPlayer )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Five single bytes precede the password string: the leaving role's type and position,
		// then the host's type, position and state.
		m_nRoleRoomType = DataIn.GetByte();
		m_nRoleRoomPos = DataIn.GetByte();
		m_nHostRoomType = DataIn.GetByte();
		m_nHostRoomPos = DataIn.GetByte();
		m_nHostRoomState = DataIn.GetByte();
		m_strRoomPwd = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_QuitPlayer();
	}
};

public class GameMsg_S2C_QuitMany : GameMsgBase
{
	public byte m_nRoleRoomType;
	public List<byte> m_lstRoleRoomPos = new List<byte>();
	public byte m_nHostRoomType;
	public byte m_nHostRoomPos;
	public byte m_nHostRoomState;
	public string m_strRoomPwd = string.Empty;
	
	public GameMsg_S2C_QuitMany() : base( (int)GameMsgType.OP_QuitRoomSuccess )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nRoleRoomType = DataIn.GetByte();
		// Works like GameMsg_S2C_QuitPlayer, but one room type is shared by a ushort-counted list
		// of one-byte positions. A count of 3 consumes three bytes before the host fields are
		// read.
		ushort nlstRoleRoomPosCount = DataIn.GetUShort();
		for (int i = 0; i < nlstRoleRoomPosCount; ++i)
		{
			m_lstRoleRoomPos.Add(DataIn.GetByte());
		}
		m_nHostRoomType = DataIn.GetByte();
		m_nHostRoomPos = DataIn.GetByte();
		m_nHostRoomState = DataIn.GetByte();
		m_strRoomPwd = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_QuitMany();
	}
};

public class GameMsg_C2S_GetInviteeList : GameMsgBase
{
	public GameMsg_C2S_GetInviteeList() : base( 5150 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// Writes no fields, so the invitee list is requested by the id alone.
		return true;
	}
};

public class GameMsg_S2C_GetInviteeListSuc : GameMsgBase
{
	public List<InviteePlayerInfo> m_InviteeInfoList = new List<InviteePlayerInfo>();
	
	public GameMsg_S2C_GetInviteeListSuc() : base( (int)GameMsgType.MSG_S2C_GetInviteeListSuc )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The body is only a ushort count and that many InviteePlayerInfo records.
		ushort nInviteeInfoListCount = DataIn.GetUShort();
		for (int i = 0; i < nInviteeInfoListCount; ++i)
		{
			InviteePlayerInfo info = new InviteePlayerInfo();
			info.doDecode(DataIn);
			m_InviteeInfoList.Add(info);
		}
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetInviteeListSuc();
	}
};

public class GameMsg_S2C_GetInviteeListFail : GameMsgBase
{
	public string m_strError = string.Empty;
	
	public GameMsg_S2C_GetInviteeListFail() : base( (int)GameMsgType.MSG_S2C_GetInviteeListFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetInviteeListFail();
	}
};

public class GameMsg_C2S_InvitePlayer : GameMsgBase
{
	public byte mInviteType;
	public List<uint> mInviteList = new List<uint>();
	
	public GameMsg_C2S_InvitePlayer() : base( 5153 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// The invite type byte goes first, then a ushort count of ids, then each uint id. For two
		// ids the body is the type, 2, then both ids. The cast keeps only the low 16 bits of
		// Count.
		DataOut.PutByte(mInviteType);
		DataOut.PutUShort((ushort)mInviteList.Count);
		for (int i = 0; i < mInviteList.Count; ++i)
		{
			DataOut.PutUInt(mInviteList[i]);
		}
		return true;
	}
};

public class GameMsg_S2C_InvitePlayerSuc : GameMsgBase
{
	public GameMsg_S2C_InvitePlayerSuc() : base( (int)GameMsgType.MSG_S2C_InvitePlayerSuc )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The success reply has no body and is recognized by its type alone.
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_InvitePlayerSuc();
	}
};

public class GameMsg_S2C_InvitePlayerFail : GameMsgBase
{
	public string m_strError = string.Empty;
	
	public GameMsg_S2C_InvitePlayerFail() : base( (int)GameMsgType.MSG_S2C_InvitePlayerFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_InvitePlayerFail();
	}
};

public class GameMsg_S2C_InviteeFail : GameMsgBase
{
	public string m_strError = string.Empty;
	
	public GameMsg_S2C_InviteeFail() : base( (int)GameMsgType.OP_InviteResponseFailNotify )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_InviteeFail();
	}
};

public class GameMsg_S2C_InviteeNotice : GameMsgBase
{
	public uint m_nRoomID;
	public byte m_nSongMode;
	public uint m_nInviterId;
	public string m_strInviterName = string.Empty;
	public bool m_bIsVIP;
	public ushort m_nVIPLevel;
	
	public GameMsg_S2C_InviteeNotice() : base( (int)GameMsgType.OP_InviteRequestNotify )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Room id, song mode, inviter id, inviter name, VIP flag, then VIP level. The name is the
		// only variable-length field, so the three fields after it depend on the string's prefix
		// being read correctly.
		m_nRoomID = DataIn.GetUInt();
		m_nSongMode = DataIn.GetByte();
		m_nInviterId = DataIn.GetUInt();
		m_strInviterName = DataIn.GetPerfixString();
		m_bIsVIP = DataIn.GetBool();
		m_nVIPLevel = DataIn.GetUShort();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_InviteeNotice();
	}
};

public class GameMsg_C2S_ChangeRoomPosState : GameMsgBase
{
	public byte m_nRoleRoomType;
	public byte m_nRoleRoomPos;
	public byte m_nRoomPosState;
	
	public GameMsg_C2S_ChangeRoomPosState() : base( 5161 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// Type, position and new state go out as three bytes. The success reply reads the same
		// three bytes in the same order.
		DataOut.PutByte(m_nRoleRoomType);
		DataOut.PutByte(m_nRoleRoomPos);
		DataOut.PutByte(m_nRoomPosState);
		return true;
	}
};

public class GameMsg_S2C_ChangeRoomPosStateSuc : GameMsgBase
{
	public byte m_nRoleRoomType;
	public byte m_nRoleRoomPos;
	public byte m_nRoomPosState;
	
	public GameMsg_S2C_ChangeRoomPosStateSuc() : base( (int)GameMsgType.MSG_S2C_ChangeRoomPosStateSuc )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nRoleRoomType = DataIn.GetByte();
		m_nRoleRoomPos = DataIn.GetByte();
		m_nRoomPosState = DataIn.GetByte();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_ChangeRoomPosStateSuc();
	}
};

public class GameMsg_S2C_ChangeRoomPosStateFail : GameMsgBase
{
	public string m_strError = string.Empty;
	
	public GameMsg_S2C_ChangeRoomPosStateFail() : base( (int)GameMsgType.MSG_S2C_ChangeRoomPosStateFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_ChangeRoomPosStateFail();
	}
};

public class GameMsg_C2S_ChangeRoomInfo : GameMsgBase
{
	public string m_strRoomName = string.Empty;
	public string m_strRoomPwd = string.Empty;
	
	public GameMsg_C2S_ChangeRoomInfo() : base( 5164 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// Name is written before password, and both are always written.
		DataOut.PutString(m_strRoomName);
		DataOut.PutString(m_strRoomPwd);
		return true;
	}
};

public class GameMsg_S2C_ChangeRoomInfoSuc : GameMsgBase
{
	public string m_strRoomName = string.Empty;
	public string m_strRoomPwd = string.Empty;
	public bool m_bHasPwd;
	
	public GameMsg_S2C_ChangeRoomInfoSuc() : base( (int)GameMsgType.MSG_S2C_ChangeRoomInfoSuc )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The reply returns the password text and, after it, a separate m_bHasPwd bool.
		m_strRoomName = DataIn.GetPerfixString();
		m_strRoomPwd = DataIn.GetPerfixString();
		m_bHasPwd = DataIn.GetBool();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_ChangeRoomInfoSuc();
	}
};

public class GameMsg_S2C_ChangeRoomInfoFail : GameMsgBase
{
	public string m_strError = string.Empty;
	
	public GameMsg_S2C_ChangeRoomInfoFail() : base( (int)GameMsgType.MSG_S2C_ChangeRoomInfoFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_ChangeRoomInfoFail();
	}
};

public class GameMsg_C2S_ChangeMusicInfo : GameMsgBase
{
	public byte m_nScene;
	public short m_nMusic;
	public byte m_nMode;
	public byte m_nLevel;
	public byte m_nRoomType;
	
	public GameMsg_C2S_ChangeMusicInfo() : base( 5167 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutByte(m_nScene);
		// Music goes out as a signed short and the reply reads it back with GetShort. The request
		// ends with a room type byte that the reply does not carry.
		DataOut.PutShort(m_nMusic);
		DataOut.PutByte(m_nMode);
		DataOut.PutByte(m_nLevel);
		DataOut.PutByte(m_nRoomType);
		return true;
	}
};

public class GameMsg_S2C_ChangeMusicInfoSuc : GameMsgBase
{
	public byte m_nScene;
	public short m_nMusic;
	public byte m_nMode;
	public byte m_nLevel;
	
	public GameMsg_S2C_ChangeMusicInfoSuc() : base( (int)GameMsgType.MSG_S2C_ChangeMusicInfoSuc )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nScene = DataIn.GetByte();
		m_nMusic = DataIn.GetShort();
		m_nMode = DataIn.GetByte();
		m_nLevel = DataIn.GetByte();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_ChangeMusicInfoSuc();
	}
};

public class GameMsg_S2C_ChangeMusicInfoFail : GameMsgBase
{
	public string m_strError = string.Empty;
	
	public GameMsg_S2C_ChangeMusicInfoFail() : base( (int)GameMsgType.MSG_S2C_ChangeMusicInfoFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_ChangeMusicInfoFail();
	}
};

public class GameMsg_C2S_ChangeRoleRoomType : GameMsgBase
{
	public byte m_nRoleRoomType;
	
	public GameMsg_C2S_ChangeRoleRoomType() : base( 5170 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// The target role room type is the whole body.
		DataOut.PutByte(m_nRoleRoomType);
		return true;
	}
};

public class GameMsg_S2C_ChangeRoleRoomTypeSuc : GameMsgBase
{
	public byte m_nSrcRoleRoomType;
	public byte m_nSrcRoleRoomPos;
	public byte m_nDesRoleRoomType;
	public byte m_nDesRoleRoomPos;
	public byte m_nRoleRoomState;
	public byte m_nRoleTeamColor;
	
	public GameMsg_S2C_ChangeRoleRoomTypeSuc() : base( (int)GameMsgType.MSG_S2C_ChangeRoleRoomTypeSuc )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Six bytes: source type and position, destination type and position, then the role's
		// state and team color.
		m_nSrcRoleRoomType = DataIn.GetByte();
		m_nSrcRoleRoomPos = DataIn.GetByte();
		m_nDesRoleRoomType = DataIn.GetByte();
		m_nDesRoleRoomPos = DataIn.GetByte();
		m_nRoleRoomState = DataIn.GetByte();
		m_nRoleTeamColor = DataIn.GetByte();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_ChangeRoleRoomTypeSuc();
	}
};

public class GameMsg_S2C_ChangeRoleRoomTypeFail : GameMsgBase
{
	public string m_strError = string.Empty;
	
	public GameMsg_S2C_ChangeRoleRoomTypeFail() : base( (int)GameMsgType.MSG_S2C_ChangeRoleRoomTypeFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_ChangeRoleRoomTypeFail();
	}
};

public class GameMsg_C2S_ChangeRoleRoomState : GameMsgBase
{
	public byte m_RoomType;
	public byte m_nRoleRoomState;
	
	public GameMsg_C2S_ChangeRoleRoomState() : base( 5173 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// The room type byte comes before the state byte. The success reply instead reads type,
		// position and state.
		DataOut.PutByte(m_RoomType);
		DataOut.PutByte(m_nRoleRoomState);
		return true;
	}
};

public class GameMsg_S2C_ChangeRoleRoomStateSuc : GameMsgBase
{
	public byte m_nRoleRoomType;
	public byte m_nRoleRoomPos;
	public byte m_nRoleRoomState;
	
	public GameMsg_S2C_ChangeRoleRoomStateSuc() : base( (int)GameMsgType.MSG_S2C_ChangeRoleRoomStateSuc )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nRoleRoomType = DataIn.GetByte();
		m_nRoleRoomPos = DataIn.GetByte();
		m_nRoleRoomState = DataIn.GetByte();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_ChangeRoleRoomStateSuc();
	}
};

public class GameMsg_S2C_ChangeRoleRoomStateFail : GameMsgBase
{
	public string m_strError = string.Empty;
	
	public GameMsg_S2C_ChangeRoleRoomStateFail() : base( (int)GameMsgType.MSG_S2C_ChangeRoleRoomStateFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_ChangeRoleRoomStateFail();
	}
};

public class GameMsg_C2S_ReportRoundMark : GameMsgBase
{
	public byte m_nRoomType;
	public byte m_nRound;
	public byte m_nKeyRank;
	public uint m_nMark;
	public List<byte> m_lstRoundRank = new List<byte>();
	public string m_strMD5Code = string.Empty;
	
	public GameMsg_C2S_ReportRoundMark() : base( 5176 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// Sends room type, round and key rank bytes, the uint mark, a ushort-counted list of rank
		// bytes, and finally the MD5 string. A round with ranks {1, 3} writes count 2 followed by
		// bytes 1 and 3.
		DataOut.PutByte(m_nRoomType);
		DataOut.PutByte(m_nRound);
		DataOut.PutByte(m_nKeyRank);
		DataOut.PutUInt(m_nMark);
		DataOut.PutUShort((ushort)m_lstRoundRank.Count);
		for (int i = 0; i < m_lstRoundRank.Count; ++i)
		{
			DataOut.PutByte(m_lstRoundRank[i]);
		}
		DataOut.PutString(m_strMD5Code);
		return true;
	}
};

public class GameMsg_S2C_SyncRoundMark : GameMsgBase
{
	public byte m_nDancerPos;
	public byte m_nRound;
	public uint m_nMark;
	public byte m_nRank;
	public int m_nSpecial;
	
	public GameMsg_S2C_SyncRoundMark() : base( (int)GameMsgType.S2C_SyncRoundMark )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Dancer position, round, mark, rank, then a signed int special value. This matches
		// GameMsg_S2C_SyncEffectState with an extra rank byte between mark and special.
		m_nDancerPos = DataIn.GetByte();
		m_nRound = DataIn.GetByte();
		m_nMark = DataIn.GetUInt();
		m_nRank = DataIn.GetByte();
		m_nSpecial = DataIn.GetInt();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SyncRoundMark();
	}
};

public class GameMsg_C2S_QuitMarkAward : GameMsgBase
{
	public byte m_nRoomType;
	
	public GameMsg_C2S_QuitMarkAward() : base( 5178 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// The room type byte is the whole body.
		DataOut.PutByte(m_nRoomType);
		return true;
	}
};

public class GameMsg_C2S_PromoteRoomHost : GameMsgBase
{
	public byte m_nNewHostType;
	public byte m_nNewHostPos;
	
	public GameMsg_C2S_PromoteRoomHost() : base( 5179 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// The new host's type byte comes before its position byte.
		DataOut.PutByte(m_nNewHostType);
		DataOut.PutByte(m_nNewHostPos);
		return true;
	}
};

public class GameMsg_S2C_PromoteRoomOwnerFail : GameMsgBase
{
	public string m_strError = string.Empty;
	
	public GameMsg_S2C_PromoteRoomOwnerFail() : base( (int)GameMsgType.MSG_S2C_PromoteRoomHostFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_PromoteRoomOwnerFail();
	}
};

public class GameMsg_S2C_PromoteRoomOwnerSuc : GameMsgBase
{
	public byte m_nOldHostType;
	public byte m_nOldHostPos;
	public byte m_nOldHostState;
	public byte m_nNewHostType;
	public byte m_nNewHostPos;
	public byte m_nNewHostState;
	public string m_strRoomPwd = string.Empty;
	
	public GameMsg_S2C_PromoteRoomOwnerSuc() : base( (int)GameMsgType.MSG_S2C_PromoteRoomHostSuc )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The old host's type, position and state are read first, then the new host's, and the
		// room password comes last.
		m_nOldHostType = DataIn.GetByte();
		m_nOldHostPos = DataIn.GetByte();
		m_nOldHostState = DataIn.GetByte();
		m_nNewHostType = DataIn.GetByte();
		m_nNewHostPos = DataIn.GetByte();
		m_nNewHostState = DataIn.GetByte();
		m_strRoomPwd = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_PromoteRoomOwnerSuc();
	}
};

public class GameMsg_C2S_ReportEffectChange : GameMsgBase
{
	public byte m_nRoomType;
	public uint m_nMark;
	public int m_nSpecial;
	public byte m_nRound;
	public string m_strMD5Code = string.Empty;
	
	public GameMsg_C2S_ReportEffectChange() : base( 5182 )
	{
	}
	
	/// <summary>
	/// Chains to the parameterless constructor so the base id is set, then fills mark, special,
	/// round and code. m_nRoomType is not a parameter, so it stays 0 unless the caller assigns it
	/// before encoding.
	/// </summary>
	public GameMsg_C2S_ReportEffectChange( uint nMark, int nSpecial, byte nRound, string strMD5Code ) : this()
	{
		m_nMark = nMark;
		m_nSpecial = nSpecial;
		m_nRound = nRound;
		m_strMD5Code = strMD5Code;
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// Room type goes first even though the convenience constructor leaves it to the caller.
		// The special value is written as a signed int.
		DataOut.PutByte(m_nRoomType);
		DataOut.PutUInt(m_nMark);
		DataOut.PutInt(m_nSpecial);
		DataOut.PutByte(m_nRound);
		DataOut.PutString(m_strMD5Code);
		return true;
	}
};

public class GameMsg_S2C_SyncEffectState : GameMsgBase
{
	public byte m_nDancerPos;
	public byte m_nRound;
	public uint m_nMark;
	public int m_nSpecial;
	
	public GameMsg_S2C_SyncEffectState() : base( (int)GameMsgType.S2C_SyncEffectState )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Dancer position, round, uint mark, then a signed int special value.
		m_nDancerPos = DataIn.GetByte();
		m_nRound = DataIn.GetByte();
		m_nMark = DataIn.GetUInt();
		m_nSpecial = DataIn.GetInt();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SyncEffectState();
	}
};

public class GameMsg_C2S_LoadingStartRoomProgress : GameMsgBase
{
	public byte m_nRate;
	
	public GameMsg_C2S_LoadingStartRoomProgress() : base( 5184 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// The loading rate is a single byte, so values range from 0 to 255.
		DataOut.PutByte(m_nRate);
		return true;
	}
};

public class GameMsg_S2C_LoadingStartRoomProgress : GameMsgBase
{
	public uint m_nRoleID;
	public byte m_nRate;
	
	public GameMsg_S2C_LoadingStartRoomProgress() : base( (int)GameMsgType.MsgLoadingStartRoomProgress )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The uint role id precedes its one-byte rate, so one message reports one role's progress.
		m_nRoleID = DataIn.GetUInt();
		m_nRate = DataIn.GetByte();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_LoadingStartRoomProgress();
	}
};

public class GameMsg_S2C_RoomReward : GameMsgBase
{
	public List<RewardItemElem> m_RewardList = new List<RewardItemElem>();
	
	public GameMsg_S2C_RoomReward() : base( (int)GameMsgType.OP_RcvRoomRewards )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The body is only a ushort count and that many RewardItemElem records.
		ushort nRewardListCount = DataIn.GetUShort();
		for (int i = 0; i < nRewardListCount; ++i)
		{
			RewardItemElem info = new RewardItemElem();
			info.doDecode(DataIn);
			m_RewardList.Add(info);
		}
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RoomReward();
	}
};

public class GameMsg_C2S_SwitchRoomTeamMode : GameMsgBase
{
	public byte m_TeamMode;
	public byte m_TeamType;
	
	public GameMsg_C2S_SwitchRoomTeamMode() : base( 5187 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// The team mode byte comes before the team type byte.
		DataOut.PutByte(m_TeamMode);
		DataOut.PutByte(m_TeamType);
		return true;
	}
};

public class GameMsg_S2C_SwitchRoomTeamModeSuc : GameMsgBase
{
	public byte m_TeamType;
	
	public GameMsg_S2C_SwitchRoomTeamModeSuc() : base( (int)GameMsgType.MSG_S2C_SwitchRoomTeamModeSuc )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_TeamType = DataIn.GetByte();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SwitchRoomTeamModeSuc();
	}
};

public class GameMsg_S2C_SwitchRoomTeamModeFail : GameMsgBase
{
	public byte m_ErrorType;
	
	public GameMsg_S2C_SwitchRoomTeamModeFail() : base( (int)GameMsgType.MSG_S2C_SwitchRoomTeamModeFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Failure arrives as a single error-type byte rather than the error string most failure
		// replies here carry.
		m_ErrorType = DataIn.GetByte();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SwitchRoomTeamModeFail();
	}
};

public class GameMsg_C2S_JoinRoomTeam : GameMsgBase
{
	public byte m_TeamType;
	
	public GameMsg_C2S_JoinRoomTeam() : base( 5190 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutByte(m_TeamType);
		return true;
	}
};

public class GameMsg_S2C_JoinRoomTeamSuc : GameMsgBase
{
	public byte m_TeamType;
	
	public GameMsg_S2C_JoinRoomTeamSuc() : base( (int)GameMsgType.MSG_S2C_JoinRoomTeamSuc )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_TeamType = DataIn.GetByte();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_JoinRoomTeamSuc();
	}
};

public class GameMsg_S2C_JoinRoomTeamFail : GameMsgBase
{
	public byte m_ErrorType;
	
	public GameMsg_S2C_JoinRoomTeamFail() : base( (int)GameMsgType.MSG_S2C_JoinRoomTeamFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// As with the team mode switch, failure is one error-type byte, not a string.
		m_ErrorType = DataIn.GetByte();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_JoinRoomTeamFail();
	}
};

public class GameMsg_S2C_UpdateRoleRoomTeamInfo : GameMsgBase
{
	public RoleRoomTeamInfo m_RoleTeamInfo;
	
	public GameMsg_S2C_UpdateRoleRoomTeamInfo() : base( (int)GameMsgType.MSG_S2C_UpdateRoleRoomTeamInfo )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// One RoleRoomTeamInfo record is created and decoded per message.
		m_RoleTeamInfo = new RoleRoomTeamInfo();
		m_RoleTeamInfo.doDecode(DataIn);
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UpdateRoleRoomTeamInfo();
	}
};

public class GameMsg_S2C_UpdateWholeRoomTeamInfo : GameMsgBase
{
	public byte m_RoomDanceMode;
	public List<RoleRoomTeamInfo> m_ListRoleRoomTeamInfo = new List<RoleRoomTeamInfo>();
	
	public GameMsg_S2C_UpdateWholeRoomTeamInfo() : base( (int)GameMsgType.MSG_S2C_UpdateWholeRoomTeamInfo )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The dance mode byte precedes a ushort-counted list of RoleRoomTeamInfo records covering
		// the room.
		m_RoomDanceMode = DataIn.GetByte();
		ushort nListRoleRoomTeamInfoCount = DataIn.GetUShort();
		for (int i = 0; i < nListRoleRoomTeamInfoCount; ++i)
		{
			RoleRoomTeamInfo info = new RoleRoomTeamInfo();
			info.doDecode(DataIn);
			m_ListRoleRoomTeamInfo.Add(info);
		}
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UpdateWholeRoomTeamInfo();
	}
};

public class GameMsg_S2C_BeginToSelectPartner : GameMsgBase
{
	public GameMsg_S2C_BeginToSelectPartner() : base( (int)GameMsgType.S2C_StartSelect )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The start notice has no body and is recognized by its type alone.
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_BeginToSelectPartner();
	}
};

public class GameMsg_S2C_EndToSelectPartner : GameMsgBase
{
	public List<HeartBeatTeamInfo> m_HBTeamInfo = new List<HeartBeatTeamInfo>();
	
	public GameMsg_S2C_EndToSelectPartner() : base( (int)GameMsgType.S2C_EndSelect )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The body is only a ushort count and that many HeartBeatTeamInfo records.
		ushort nHBTeamInfoCount = DataIn.GetUShort();
		for (int i = 0; i < nHBTeamInfoCount; ++i)
		{
			HeartBeatTeamInfo info = new HeartBeatTeamInfo();
			info.doDecode(DataIn);
			m_HBTeamInfo.Add(info);
		}
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_EndToSelectPartner();
	}
};

public class GameMsg_C2S_SelectPartner : GameMsgBase
{
	public uint m_PartnerID;
	
	public GameMsg_C2S_SelectPartner() : base( 5199 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// The chosen partner's uint role id is the whole body.
		DataOut.PutUInt(m_PartnerID);
		return true;
	}
};

public class GameMsg_S2C_HeartBeatMakeFriend : GameMsgBase
{
	public uint m_PartnerID;
	public string m_PartnerName = string.Empty;
	public byte m_PartnerSex;
	public bool m_PartnerIsVIP;
	public ushort m_PartnerVIPLev;
	
	public GameMsg_S2C_HeartBeatMakeFriend() : base( (int)GameMsgType.OP_MakeFriendHeartBeatFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Partner id, name string, sex byte, VIP flag, then the VIP level as a ushort.
		m_PartnerID = DataIn.GetUInt();
		m_PartnerName = DataIn.GetPerfixString();
		m_PartnerSex = DataIn.GetByte();
		m_PartnerIsVIP = DataIn.GetBool();
		m_PartnerVIPLev = DataIn.GetUShort();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_HeartBeatMakeFriend();
	}
};
