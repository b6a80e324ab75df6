/*
 * Client-to-server messages for encounter matching, entering and leaving the room, taking photos
 * and ending the encounter, and the server replies that answer them. Each request passes its
 * message ID to GameMsgBase and writes its body in doEncode. Every request body is empty except
 * the photo request, which writes one int. Each reply reads its fields from a NetReadBuffer in
 * doDecode, in the same order the sender wrote them. Each reply also has a static CreateMsg that
 * returns a new, empty instance to decode into.
 */
using System;
using System.Collections.Generic;

public class GameMsg_C2S_RequestEncounterMatch : GameMsgBase
{
	public GameMsg_C2S_RequestEncounterMatch() : base( 7470 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// Writes no body and reports success, so the message ID alone carries the request; the
		// cancel, enter, leave and end requests below do the same.
		return true;
	}
};

public class GameMsg_S2C_RequestEncounterMatchSuc : GameMsgBase
{
	/// <summary>
	/// Null until doDecode runs, because each decode builds a new EncounterRoomWholeInfo instead of
	/// filling an old one.
	/// </summary>
	public EncounterRoomWholeInfo m_RoomInfo;
	
	public GameMsg_S2C_RequestEncounterMatchSuc() : base( (int)GameMsgType.ID_S2C_RequestEncounterMatchSuc )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_RoomInfo = new EncounterRoomWholeInfo();
		m_RoomInfo.DoDecode(DataIn);
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RequestEncounterMatchSuc();
	}
};

public class GameMsg_S2C_RequestEncounterMatchFail : GameMsgBase
{
	public string m_strError = string.Empty;
	
	public GameMsg_S2C_RequestEncounterMatchFail() : base( (int)GameMsgType.ID_S2C_RequestEncounterMatchFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The error text is a length-prefixed string read with GetPerfixString; the photo failure
		// reply uses this same one-field layout.
		m_strError = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RequestEncounterMatchFail();
	}
};

public class GameMsg_C2S_CancelEncounterMatch : GameMsgBase
{
	public GameMsg_C2S_CancelEncounterMatch() : base( 7473 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		return true;
	}
};

public class GameMsg_C2S_EnterEncounterRoom : GameMsgBase
{
	public GameMsg_C2S_EnterEncounterRoom() : base( 7474 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		return true;
	}
};

public class GameMsg_C2S_LeaveEncounterRoom : GameMsgBase
{
	public GameMsg_C2S_LeaveEncounterRoom() : base( 7475 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		return true;
	}
};

public class GameMsg_C2S_SendEncounterTakePhoto : GameMsgBase
{
	public int m_PhotoIndex;
	
	public GameMsg_C2S_SendEncounterTakePhoto() : base( 7476 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// The photo index is the whole payload, and the success reply decodes an int of the same
		// name.
		DataOut.PutInt(m_PhotoIndex);
		return true;
	}
};

public class GameMsg_S2C_SendEncounterTakePhotoSuc : GameMsgBase
{
	public int m_PhotoIndex;
	
	public GameMsg_S2C_SendEncounterTakePhotoSuc() : base( (int)GameMsgType.S2C_SEND_ENCOUNTER_TAKE_PHOTO_SUC )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_PhotoIndex = DataIn.GetInt();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SendEncounterTakePhotoSuc();
	}
};

public class GameMsg_S2C_SendEncounterTakePhotoFail : GameMsgBase
{
	public string m_strError = string.Empty;
	
	public GameMsg_S2C_SendEncounterTakePhotoFail() : base( (int)GameMsgType.S2C_SEND_ENCOUNTER_TAKE_PHOTO_FAIL )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SendEncounterTakePhotoFail();
	}
};

public class GameMsg_C2S_EndEncounter : GameMsgBase
{
	public GameMsg_C2S_EndEncounter() : base( 7479 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		return true;
	}
};

public class GameMsg_S2C_GetEncounterReward : GameMsgBase
{
	/// <summary>
	/// doDecode only appends to these lists, so a fresh instance from CreateMsg holds exactly one
	/// message's entries.
	/// </summary>
	public List<EncounterPhotoInfo> m_EncounterPhotoInfoList = new List<EncounterPhotoInfo>();
	public List<RewardItemElem> m_RewardList = new List<RewardItemElem>();
	
	public GameMsg_S2C_GetEncounterReward() : base( (int)GameMsgType.OP_UGCEncounterGameGetRewardRes )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Two counted lists follow one another: a ushort count and that many photo entries, then a
		// ushort count and that many rewards. With counts 2 and 1, the loops read two
		// EncounterPhotoInfo records and then one RewardItemElem. A count of 0 leaves its list
		// empty.
		ushort nEncounterPhotoInfoListCount = DataIn.GetUShort();
		for (int i = 0; i < nEncounterPhotoInfoListCount; ++i)
		{
			EncounterPhotoInfo info = new EncounterPhotoInfo();
			info.doDecode(DataIn);
			m_EncounterPhotoInfoList.Add(info);
		}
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
		return new GameMsg_S2C_GetEncounterReward();
	}
};
