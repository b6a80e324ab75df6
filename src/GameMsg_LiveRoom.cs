/*
 * Defines the live room messages: entering as player or audience, quitting and closing the room,
 * the default cloth switch, dancer and audience assignment, voting, score lists and the audition
 * flow. Each C2S class fills public fields that doEncode writes in a fixed order. Each S2C class
 * reads its fields in doDecode in the order the sender wrote them, and its static CreateMsg hands
 * the receiver an empty instance to decode into. Lists and arrays on the wire are a ushort count
 * followed by that many entries. Nested records such as RoomPlayerInfo decode themselves from the
 * same buffer and advance it. Most replies come as a Suc/Fail pair, and the Fail side carries only
 * an error string.
 */
using System;
using System.Collections.Generic;

public class GameMsg_S2C_LiveRoomEnterPlayer : GameMsgBase
{
	public RoomPlayerInfo m_PlayerInfo;
	
	public GameMsg_S2C_LiveRoomEnterPlayer() : base( (int)GameMsgType.S2C_LiveRoomEnterPlayer )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// m_PlayerInfo stays null until doDecode runs. A new record is then created and consumes
		// its own fields from DataIn.
		m_PlayerInfo = new RoomPlayerInfo();
		m_PlayerInfo.doDecode(DataIn);
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_LiveRoomEnterPlayer();
	}
};

public class GameMsg_S2C_LiveRoomEnterAudience : GameMsgBase
{
	public RoomPlayerInfo m_PlayerInfo;
	
	/// <summary>
	/// Decodes exactly like GameMsg_S2C_LiveRoomEnterPlayer. Only the id passed to the base
	/// constructor differs.
	/// </summary>
	public GameMsg_S2C_LiveRoomEnterAudience() : base( (int)GameMsgType.OP_Notify_EnterLiveAudRoom )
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
		return new GameMsg_S2C_LiveRoomEnterAudience();
	}
};

public class GameMsg_C2S_QuitLiveRoom : GameMsgBase
{
	public byte m_nQuitTo;
	
	public GameMsg_C2S_QuitLiveRoom() : base( 7693 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutByte(m_nQuitTo);
		return true;
	}
};

public class GameMsg_S2C_QuitLiveRoomSuc : GameMsgBase
{
	public uint m_nRoleID;
	public byte m_nQuitType;
	public byte m_bQuitTo;
	public uint m_nKickRoleID;
	public byte m_RoleRoomType;
	public byte m_nRolePos;
	
	public GameMsg_S2C_QuitLiveRoomSuc() : base( (int)GameMsgType.OP_Notify_QCLiveAudRoom )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The body is six fixed-width fields in this order: uint, byte, byte, uint, byte, byte.
		// There is no length prefix, so changing any width on one side misaligns every later read
		// on the other.
		m_nRoleID = DataIn.GetUInt();
		m_nQuitType = DataIn.GetByte();
		m_bQuitTo = DataIn.GetByte();
		m_nKickRoleID = DataIn.GetUInt();
		m_RoleRoomType = DataIn.GetByte();
		m_nRolePos = DataIn.GetByte();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_QuitLiveRoomSuc();
	}
};

public class GameMsg_S2C_QuitLiveRoomFail : GameMsgBase
{
	public string m_strError = string.Empty;
	
	public GameMsg_S2C_QuitLiveRoomFail() : base( (int)GameMsgType.S2C_QuitLiveRoomFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_QuitLiveRoomFail();
	}
};

public class GameMsg_C2S_CloseLiveRoom : GameMsgBase
{
	public GameMsg_C2S_CloseLiveRoom() : base( 7696 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// Writes no fields, so closing the room is requested by the id alone.
		return true;
	}
};

public class GameMsg_S2C_CloseLiveRoomSuc : GameMsgBase
{
	public uint m_nCountDownTime;
	
	public GameMsg_S2C_CloseLiveRoomSuc() : base( (int)GameMsgType.S2C_CloseLiveRoomSuc )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The countdown is taken as an unsigned 32-bit value with no conversion applied.
		m_nCountDownTime = DataIn.GetUInt();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_CloseLiveRoomSuc();
	}
};

public class GameMsg_S2C_CloseLiveRoomFail : GameMsgBase
{
	public string m_strError = string.Empty;
	
	public GameMsg_S2C_CloseLiveRoomFail() : base( (int)GameMsgType.S2C_CloseLiveRoomFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_CloseLiveRoomFail();
	}
};

public class GameMsg_C2S_SetDefaultClothState : GameMsgBase
{
	public bool m_bUseDefaultCloth;
	
	public GameMsg_C2S_SetDefaultClothState() : base( 7699 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// The whole body is one bool. The result message reads back a bool of the same name after
		// its error string.
		DataOut.PutBool(m_bUseDefaultCloth);
		return true;
	}
};

public class GameMsg_S2C_SetDefaultClothStateRes : GameMsgBase
{
	public string m_strError = string.Empty;
	public bool m_bUseDefaultCloth;
	
	public GameMsg_S2C_SetDefaultClothStateRes() : base( (int)GameMsgType.S2C_SetDefaultClothStateRes )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The error string and the cloth flag are both read on every decode, so one message type
		// serves success and failure alike. The flag is read whatever the string holds.
		m_strError = DataIn.GetPerfixString();
		m_bUseDefaultCloth = DataIn.GetBool();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SetDefaultClothStateRes();
	}
};

public class GameMsg_C2S_GetLiveRoomScoreList : GameMsgBase
{
	/// <summary>
	/// The requested page is a single byte, so only pages 0 to 255 can be asked for, although the
	/// reply reports m_nCurPage as a ushort.
	/// </summary>
	public byte m_nPage;
	
	public GameMsg_C2S_GetLiveRoomScoreList() : base( 7701 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutByte(m_nPage);
		return true;
	}
};

public class GameMsg_S2C_GetLiveRoomScoreListRes : GameMsgBase
{
	public ushort m_nCurPage;
	public ushort m_nTotalCount;
	public List<LiveRoomScoreInfo> mLiveRoomScoreList = new List<LiveRoomScoreInfo>();
	
	public GameMsg_S2C_GetLiveRoomScoreListRes() : base( (int)GameMsgType.S2C_GETLIVESCORELIST )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// m_nTotalCount is read separately from the list's own ushort count, and the two are
		// independent values. Only the second one controls how many LiveRoomScoreInfo records are
		// consumed.
		m_nCurPage = DataIn.GetUShort();
		m_nTotalCount = DataIn.GetUShort();
		ushort nmLiveRoomScoreListCount = DataIn.GetUShort();
		for (int i = 0; i < nmLiveRoomScoreListCount; ++i)
		{
			LiveRoomScoreInfo info = new LiveRoomScoreInfo();
			info.doDecode(DataIn);
			mLiveRoomScoreList.Add(info);
		}
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetLiveRoomScoreListRes();
	}
};

public class GameMsg_C2S_UpdateLiveRoomDancer : GameMsgBase
{
	/// <summary>
	/// Starts as an empty array rather than null. doEncode can therefore read Length without a
	/// check, and it sends a count of 0 when no dancers are set.
	/// </summary>
	public uint[] mDancerRoldId = new uint[0];
	
	public GameMsg_C2S_UpdateLiveRoomDancer() : base( 7703 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// The ushort count goes first, then each id. For ids {5, 9} the body is 2, 5, 9. The cast
		// keeps only the low 16 bits of Length, while the loop still writes every element.
		DataOut.PutUShort((ushort)mDancerRoldId.Length);
		for (int i = 0; i < mDancerRoldId.Length; ++i)
		{
			DataOut.PutUInt(mDancerRoldId[i]);
		}
		return true;
	}
};

public class GameMsg_S2C_UpdateLiveRoomDancerSuc : GameMsgBase
{
	public List<RoomPlayerInfo> mDancerList = new List<RoomPlayerInfo>();
	public byte mSelfRoomType;
	public bool mIsOperator;
	public List<RoomPlayerInfo> mAudienceList = new List<RoomPlayerInfo>();
	
	public GameMsg_S2C_UpdateLiveRoomDancerSuc() : base( (int)GameMsgType.S2C_UpdateLiveRoomDancerSuc )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Reads the dancer list, then the receiver's own room type byte and operator flag, then
		// the audience list. The scalars sit between the two lists, so mSelfRoomType is at the
		// right position only after every dancer record has consumed exactly its own fields.
		ushort nmDancerListCount = DataIn.GetUShort();
		for (int i = 0; i < nmDancerListCount; ++i)
		{
			RoomPlayerInfo info = new RoomPlayerInfo();
			info.doDecode(DataIn);
			mDancerList.Add(info);
		}
		mSelfRoomType = DataIn.GetByte();
		mIsOperator = DataIn.GetBool();
		ushort nmAudienceListCount = DataIn.GetUShort();
		for (int i = 0; i < nmAudienceListCount; ++i)
		{
			RoomPlayerInfo info = new RoomPlayerInfo();
			info.doDecode(DataIn);
			mAudienceList.Add(info);
		}
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UpdateLiveRoomDancerSuc();
	}
};

public class GameMsg_S2C_UpdateLiveRoomDancerFail : GameMsgBase
{
	public string m_strError = string.Empty;
	
	public GameMsg_S2C_UpdateLiveRoomDancerFail() : base( (int)GameMsgType.S2C_UpdateLiveRoomDancerFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UpdateLiveRoomDancerFail();
	}
};

public class GameMsg_C2S_SetDancerToAudience : GameMsgBase
{
	public uint mDancerRoldId;
	
	public GameMsg_C2S_SetDancerToAudience() : base( 7706 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// One uint role id is the entire body.
		DataOut.PutUInt(mDancerRoldId);
		return true;
	}
};

public class GameMsg_S2C_SetDancerToAudienceFail : GameMsgBase
{
	public string m_strError = string.Empty;
	
	public GameMsg_S2C_SetDancerToAudienceFail() : base( (int)GameMsgType.S2C_SetDancerToAudienceFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SetDancerToAudienceFail();
	}
};

public class GameMsg_C2S_OpenVote : GameMsgBase
{
	public bool m_OpenVote;
	
	public GameMsg_C2S_OpenVote() : base( 7708 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// The whole body is one bool. The success reply reads a single bool into a field of the
		// same name.
		DataOut.PutBool(m_OpenVote);
		return true;
	}
};

public class GameMsg_S2C_OpenVoteSuc : GameMsgBase
{
	public bool m_OpenVote;
	
	public GameMsg_S2C_OpenVoteSuc() : base( (int)GameMsgType.OP_UpdateVoteStateSuc )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_OpenVote = DataIn.GetBool();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_OpenVoteSuc();
	}
};

public class GameMsg_S2C_OpenVoteFail : GameMsgBase
{
	public string m_strError = string.Empty;
	
	public GameMsg_S2C_OpenVoteFail() : base( (int)GameMsgType.S2C_OpenVoteFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_OpenVoteFail();
	}
};

public class GameMsg_S2C_GetLiveRoomAuditionScoreListRes : GameMsgBase
{
	public ushort m_nCurPage;
	public ushort m_nTotalCount;
	public List<LiveRoomAuditionScoreInfo> mLiveRoomHotList = new List<LiveRoomAuditionScoreInfo>();
	
	/// <summary>
	/// Built with a numeric literal id instead of a GameMsgType member. The decode layout matches
	/// GameMsg_S2C_GetLiveRoomScoreListRes except for the element type, which is
	/// LiveRoomAuditionScoreInfo.
	/// </summary>
	public GameMsg_S2C_GetLiveRoomAuditionScoreListRes() : base( 7714 )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nCurPage = DataIn.GetUShort();
		m_nTotalCount = DataIn.GetUShort();
		ushort nmLiveRoomHotListCount = DataIn.GetUShort();
		for (int i = 0; i < nmLiveRoomHotListCount; ++i)
		{
			LiveRoomAuditionScoreInfo info = new LiveRoomAuditionScoreInfo();
			info.doDecode(DataIn);
			mLiveRoomHotList.Add(info);
		}
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetLiveRoomAuditionScoreListRes();
	}
};

public class GameMsg_C2S_Vote : GameMsgBase
{
	public uint m_RoleID;
	public uint m_VoteNum;
	
	public GameMsg_C2S_Vote() : base( 7715 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// The role id is written before the vote count. Both are uints, so swapping the two calls
		// would still encode without error but would send each value in the other's place.
		DataOut.PutUInt(m_RoleID);
		DataOut.PutUInt(m_VoteNum);
		return true;
	}
};

public class GameMsg_S2C_VoteSuc : GameMsgBase
{
	public GameMsg_S2C_VoteSuc() : base( (int)GameMsgType.S2C_VoteSuc )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The success reply has no body and is recognized by its type alone.
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_VoteSuc();
	}
};

public class GameMsg_S2C_VoteFail : GameMsgBase
{
	public string m_strError = string.Empty;
	
	public GameMsg_S2C_VoteFail() : base( (int)GameMsgType.S2C_VoteFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_VoteFail();
	}
};

public class GameMsg_S2C_DancerVoteInfo : GameMsgBase
{
	public List<LiveRoomHotInfo> m_ListPlayerHotInfo = new List<LiveRoomHotInfo>();
	
	/// <summary>
	/// Also built with a numeric literal id rather than a GameMsgType member.
	/// </summary>
	public GameMsg_S2C_DancerVoteInfo() : base( 7718 )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The body is only a ushort count followed by that many LiveRoomHotInfo records. A count
		// of 0 yields an empty list.
		ushort nListPlayerHotInfoCount = DataIn.GetUShort();
		for (int i = 0; i < nListPlayerHotInfoCount; ++i)
		{
			LiveRoomHotInfo info = new LiveRoomHotInfo();
			info.doDecode(DataIn);
			m_ListPlayerHotInfo.Add(info);
		}
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_DancerVoteInfo();
	}
};

public class GameMsg_C2S_GetMyAuditionScore : GameMsgBase
{
	public GameMsg_C2S_GetMyAuditionScore() : base( 7719 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		return true;
	}
};

public class GameMsg_S2C_GetMyAuditionScore : GameMsgBase
{
	public uint m_Score;
	public uint m_ScoreRefreshTime;
	
	public GameMsg_S2C_GetMyAuditionScore() : base( (int)GameMsgType.OP_GetMyAuditionScoreSuc )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Score first, then refresh time. Both are uints and are taken without conversion.
		m_Score = DataIn.GetUInt();
		m_ScoreRefreshTime = DataIn.GetUInt();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetMyAuditionScore();
	}
};

public class GameMsg_C2S_LiveRoomJoinAudition : GameMsgBase
{
	public byte m_nPhoneOS;
	
	public GameMsg_C2S_LiveRoomJoinAudition() : base( 7721 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// The body is one phone OS byte, the same field that room creation and matchmaking
		// requests send.
		DataOut.PutByte(m_nPhoneOS);
		return true;
	}
};

public class GameMsg_S2C_LiveRoomJoinAutitionFail : GameMsgBase
{
	public string m_strError = string.Empty;
	
	public GameMsg_S2C_LiveRoomJoinAutitionFail() : base( (int)GameMsgType.LIVEROOM_JOIN_AUDITION_FAIL )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_LiveRoomJoinAutitionFail();
	}
};

public class GameMsg_C2S_LiveRoomCancelAudition : GameMsgBase
{
	public GameMsg_C2S_LiveRoomCancelAudition() : base( 7723 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// Writes no fields, so cancelling the audition is requested by the id alone.
		return true;
	}
};

public class GameMsg_S2C_LiveRoomPrepareAudition : GameMsgBase
{
	public RoomWholeInfo m_RoomInfo;
	public byte m_nPlayScene;
	public short m_nPlayMusic;
	public byte m_nPlayMode;
	public byte m_nPlayLevel;
	public string m_strCheckKey = string.Empty;
	public byte[] m_szStage;
	
	public GameMsg_S2C_LiveRoomPrepareAudition() : base( (int)GameMsgType.OP_LiveLobbyAutoMatchSuc )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The room snapshot decodes first and consumes its own fields. The scene byte that follows
		// is found only after RoomWholeInfo.doDecode has read everything belonging to it.
		m_RoomInfo = new RoomWholeInfo();
		m_RoomInfo.doDecode(DataIn);
		m_nPlayScene = DataIn.GetByte();
		// Music is read as a signed short, so a wire value above 32767 comes back negative.
		m_nPlayMusic = DataIn.GetShort();
		m_nPlayMode = DataIn.GetByte();
		m_nPlayLevel = DataIn.GetByte();
		// The check key is a prefixed string, and GetFixLenBytes takes the stage bytes last. This
		// layout is identical to GameMsg_S2C_PrepareMatch in the room messages.
		m_strCheckKey = DataIn.GetPerfixString();
		m_szStage = DataIn.GetFixLenBytes();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_LiveRoomPrepareAudition();
	}
};

public class GameMsg_S2C_SyncMyAuditionScore : GameMsgBase
{
	public uint m_TotalScore;
	public uint m_PerScore;
	
	public GameMsg_S2C_SyncMyAuditionScore() : base( (int)GameMsgType.OP_SyncMyAuditionScoreNotify )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Total score is read before the per-entry score. Both are uints.
		m_TotalScore = DataIn.GetUInt();
		m_PerScore = DataIn.GetUInt();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SyncMyAuditionScore();
	}
};
