/*
 * Covers the constellation matching flow: a reply saying whether matching is open, entering and
 * quitting the lobby, asking for a match, entering the room and submitting answers. Requests
 * without a payload still override doEncode; it returns true without writing anything, so only
 * their ids tell them apart. Entering the lobby and matching each answer with a separate success
 * type and failure type. A success reply that carries a list reads a ushort count and then decodes
 * each ConstellationCardInfo or ConstellationQuestionInfo through its DoDecode. It appends to a
 * list that doDecode never clears, so each instance should be decoded once.
 */
using System;
using System.Collections.Generic;

public class GameMsg_S2C_GetConstellationMatchInfoRes : GameMsgBase
{
	public bool m_bIsOpen;
	public uint m_nLeftOpenTime;
	public ushort m_nMinRoleLevel;
	
	public GameMsg_S2C_GetConstellationMatchInfoRes() : base( (int)GameMsgType.OP_GetConstellationMatchInfo )
	{
	}
	
	/// <summary>
	/// Reads, in order, the open flag, a four-byte unsigned remaining-time value and a two-byte
	/// minimum role level.
	/// </summary>
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_bIsOpen = DataIn.GetBool();
		m_nLeftOpenTime = DataIn.GetUInt();
		m_nMinRoleLevel = DataIn.GetUShort();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetConstellationMatchInfoRes();
	}
};

public class GameMsg_C2S_EnterConstellationLobby : GameMsgBase
{
	public GameMsg_C2S_EnterConstellationLobby() : base( 7462 )
	{
	}
	
	/// <summary>
	/// Writes nothing. The request consists of its id alone.
	/// </summary>
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		return true;
	}
};

public class GameMsg_S2C_EnterConstellationLobbySuc : GameMsgBase
{
	public bool m_bFirstEnter;
	public string m_strFirstEnterTip = string.Empty;
	public ushort m_nMaxUseCount;
	public ushort m_nLeftUseCount;
	public List<ConstellationCardInfo> m_listCard = new List<ConstellationCardInfo>();
	
	public GameMsg_S2C_EnterConstellationLobbySuc() : base( (int)GameMsgType.MSG_S2C_EnterConstellationLobbySuc )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_bFirstEnter = DataIn.GetBool();
		m_strFirstEnterTip = DataIn.GetPerfixString();
		m_nMaxUseCount = DataIn.GetUShort();
		m_nLeftUseCount = DataIn.GetUShort();
		// The card count comes after the four fixed fields, so those reads must finish first for
		// the count to come from the right bytes.
		ushort nlistCardCount = DataIn.GetUShort();
		for (int i = 0; i < nlistCardCount; ++i)
		{
			ConstellationCardInfo info = new ConstellationCardInfo();
			info.DoDecode(DataIn);
			m_listCard.Add(info);
		}
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_EnterConstellationLobbySuc();
	}
};

public class GameMsg_S2C_EnterConstellationLobbyFail : GameMsgBase
{
	public string m_strError = string.Empty;
	/// <summary>
	/// Signed, unlike the unsigned m_nLeftOpenTime of the info reply. Both are read as four bytes.
	/// </summary>
	public int m_nWillOpenTime;
	public ushort m_nMaxUseCount;
	
	public GameMsg_S2C_EnterConstellationLobbyFail() : base( (int)GameMsgType.MSG_S2C_EnterConstellationLobbyFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		m_nWillOpenTime = DataIn.GetInt();
		m_nMaxUseCount = DataIn.GetUShort();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_EnterConstellationLobbyFail();
	}
};

public class GameMsg_C2S_QuitConstellationLobby : GameMsgBase
{
	public GameMsg_C2S_QuitConstellationLobby() : base( 7465 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		return true;
	}
};

public class GameMsg_C2S_ConstellationMatch : GameMsgBase
{
	/// <summary>
	/// Sent as a two-byte ushort, the only payload of the match request.
	/// </summary>
	public ushort m_nIndex;
	
	public GameMsg_C2S_ConstellationMatch() : base( 7466 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutUShort(m_nIndex);
		return true;
	}
};

public class GameMsg_S2C_ConstellationMatchSuc : GameMsgBase
{
	/// <summary>
	/// Null until doDecode runs; doDecode creates a new object before decoding into it.
	/// </summary>
	public ConstellationMatchSucInfo m_cMatchSucInfo;
	public List<ConstellationQuestionInfo> questionInfos = new List<ConstellationQuestionInfo>();
	
	public GameMsg_S2C_ConstellationMatchSuc() : base( (int)GameMsgType.MSG_S2C_ConstellationMatchSuc )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_cMatchSucInfo = new ConstellationMatchSucInfo();
		m_cMatchSucInfo.DoDecode(DataIn);
		// The question count follows the match info, so ConstellationMatchSucInfo.DoDecode must
		// consume exactly its own bytes for this count to be read correctly.
		ushort nquestionInfosCount = DataIn.GetUShort();
		for (int i = 0; i < nquestionInfosCount; ++i)
		{
			ConstellationQuestionInfo info = new ConstellationQuestionInfo();
			info.DoDecode(DataIn);
			questionInfos.Add(info);
		}
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_ConstellationMatchSuc();
	}
};

public class GameMsg_S2C_ConstellationMatchFail : GameMsgBase
{
	public string m_strError = string.Empty;
	
	public GameMsg_S2C_ConstellationMatchFail() : base( (int)GameMsgType.MSG_S2C_ConstellationMatchFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_ConstellationMatchFail();
	}
};

public class GameMsg_C2S_EnterConstellationRoom : GameMsgBase
{
	public GameMsg_C2S_EnterConstellationRoom() : base( 7469 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		return true;
	}
};

public class GameMsg_C2S_SendAnswer : GameMsgBase
{
	/// <summary>
	/// Three bytes by default. doEncode writes one byte per element with no length prefix, so
	/// replacing the array with one of another length changes how many bytes are sent.
	/// </summary>
	public byte[] answers = new byte[3];
	
	public GameMsg_C2S_SendAnswer() : base( 7481 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// Example: answers {1, 0, 2} writes the three bytes 1, 0 and 2 and nothing else.
		for (int i = 0; i < answers.Length; ++i)
		{
			DataOut.PutByte(answers[i]);
		}
		return true;
	}
};
