/*
 * Message classes for the couple feature: applying to pair up, accepting or refusing, separating,
 * starting a wedding and divorcing. It also covers server notices about intimacy, title, name and
 * love-declaration changes. Requests write a four-byte role or target id, and refusing also writes
 * a reason string. Replies come as separate success and failure types. Most success types have a
 * doDecode that reads nothing, so their id alone carries the outcome. Failure types read an error
 * string, sometimes after a one-byte error type. The love-declaration messages pass literal ids to
 * the base constructor instead of GameMsgType values.
 */
using System;
using System.Collections.Generic;

public class GameMsg_C2S_SendCoupleApply : GameMsgBase
{
	/// <summary>
	/// The four-byte role id the application is addressed to, which is the only payload.
	/// </summary>
	public uint m_TargetId;
	
	public GameMsg_C2S_SendCoupleApply() : base( 5377 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutUInt(m_TargetId);
		return true;
	}
};

public class GameMsg_S2C_SendCoupleApplySuc : GameMsgBase
{
	public GameMsg_S2C_SendCoupleApplySuc() : base( (int)GameMsgType.MSG_S2C_SendCoupleApplySuc )
	{
	}
	
	/// <summary>
	/// Returns true without reading anything. Receiving this id is the whole success report.
	/// </summary>
	public override bool doDecode( NetReadBuffer DataIn )
	{
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SendCoupleApplySuc();
	}
};

public class GameMsg_S2C_SendCoupleApplyFail : GameMsgBase
{
	public byte m_ErrorType;
	public string m_Error = string.Empty;
	
	public GameMsg_S2C_SendCoupleApplyFail() : base( (int)GameMsgType.MSG_S2C_SendCoupleApplyFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The error type byte is read before the error text, so it must stay first.
		m_ErrorType = DataIn.GetByte();
		m_Error = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SendCoupleApplyFail();
	}
};

public class GameMsg_S2C_GetCoupleApply : GameMsgBase
{
	public uint m_RoleId;
	public string m_RoleName = string.Empty;
	
	public GameMsg_S2C_GetCoupleApply() : base( (int)GameMsgType.OP_GetCoupleApplyNotify )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_RoleId = DataIn.GetUInt();
		m_RoleName = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetCoupleApply();
	}
};

public class GameMsg_C2S_AcceptCoupleApply : GameMsgBase
{
	/// <summary>
	/// Role id of the applicant being accepted, written as four bytes.
	/// </summary>
	public uint m_RoleId;
	
	public GameMsg_C2S_AcceptCoupleApply() : base( 5381 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutUInt(m_RoleId);
		return true;
	}
};

public class GameMsg_S2C_AcceptCoupleRequestSuc : GameMsgBase
{
	public uint m_RoleId;
	public string m_RoleName = string.Empty;
	/// <summary>
	/// A four-byte unsigned value read last. Its position depends on how much the name read before
	/// it consumes.
	/// </summary>
	public uint m_CoupleDate;
	
	public GameMsg_S2C_AcceptCoupleRequestSuc() : base( (int)GameMsgType.MSG_S2C_AcceptCoupleRequestSuc )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_RoleId = DataIn.GetUInt();
		m_RoleName = DataIn.GetPerfixString();
		m_CoupleDate = DataIn.GetUInt();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_AcceptCoupleRequestSuc();
	}
};

public class GameMsg_S2C_AcceptCoupleRequestFail : GameMsgBase
{
	public string m_strError = string.Empty;
	
	public GameMsg_S2C_AcceptCoupleRequestFail() : base( (int)GameMsgType.MSG_S2C_AcceptCoupleRequestFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_AcceptCoupleRequestFail();
	}
};

public class GameMsg_C2S_RefuseCoupleApply : GameMsgBase
{
	public uint m_RoleId;
	public string m_Reason = string.Empty;
	
	public GameMsg_C2S_RefuseCoupleApply() : base( 5384 )
	{
	}
	
	/// <summary>
	/// Writes the role id before the reason text.
	/// </summary>
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutUInt(m_RoleId);
		DataOut.PutString(m_Reason);
		return true;
	}
};

public class GameMsg_S2C_GetCoupleReply : GameMsgBase
{
	public uint m_RoleId;
	public string m_RoleName = string.Empty;
	public bool m_Agree;
	public string m_Reason = string.Empty;
	public uint m_CoupleDate;
	
	public GameMsg_S2C_GetCoupleReply() : base( (int)GameMsgType.OP_GetCoupleApplyReplyNotify )
	{
	}
	
	/// <summary>
	/// Reads five fields in a fixed order. The reason string sits between the agree flag and the
	/// date, so where the date is read depends on how much the string read consumes.
	/// </summary>
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_RoleId = DataIn.GetUInt();
		m_RoleName = DataIn.GetPerfixString();
		m_Agree = DataIn.GetBool();
		m_Reason = DataIn.GetPerfixString();
		m_CoupleDate = DataIn.GetUInt();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetCoupleReply();
	}
};

public class GameMsg_C2S_RequestSeparate : GameMsgBase
{
	/// <summary>
	/// The only payload: a four-byte target id.
	/// </summary>
	public uint m_TargetId;
	
	public GameMsg_C2S_RequestSeparate() : base( 5386 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutUInt(m_TargetId);
		return true;
	}
};

public class GameMsg_S2C_RequestSeparateSuc : GameMsgBase
{
	public GameMsg_S2C_RequestSeparateSuc() : base( (int)GameMsgType.MSG_S2C_RequestSeparateSuc )
	{
	}
	
	/// <summary>
	/// An empty decode; this id alone reports success.
	/// </summary>
	public override bool doDecode( NetReadBuffer DataIn )
	{
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RequestSeparateSuc();
	}
};

public class GameMsg_S2C_RequestSeparateFail : GameMsgBase
{
	public string m_Error = string.Empty;
	
	public GameMsg_S2C_RequestSeparateFail() : base( (int)GameMsgType.MSG_S2C_RequestSeparateFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_Error = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RequestSeparateFail();
	}
};

public class GameMsg_S2C_NotifyBeSeparated : GameMsgBase
{
	public GameMsg_S2C_NotifyBeSeparated() : base( (int)GameMsgType.MSG_COUPLE_LETTER_NOTIFY_BE_SEPARATED )
	{
	}
	
	/// <summary>
	/// Reads no payload. Only the message id carries the notice.
	/// </summary>
	public override bool doDecode( NetReadBuffer DataIn )
	{
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_NotifyBeSeparated();
	}
};

public class GameMsg_C2S_RequestStartWedding : GameMsgBase
{
	public GameMsg_C2S_RequestStartWedding() : base( 5390 )
	{
	}
	
	/// <summary>
	/// Starting a wedding sends no fields.
	/// </summary>
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		return true;
	}
};

public class GameMsg_S2C_RequestStartWeddingFail : GameMsgBase
{
	public byte m_ErrorType;
	public string m_Error = string.Empty;
	
	public GameMsg_S2C_RequestStartWeddingFail() : base( (int)GameMsgType.SC_StartWeddingFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_ErrorType = DataIn.GetByte();
		m_Error = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RequestStartWeddingFail();
	}
};

public class GameMsg_S2C_NotifyWeddingStart : GameMsgBase
{
	public uint m_GroomId;
	public uint m_Brideid;
	public uint m_WeddingDate;
	
	public GameMsg_S2C_NotifyWeddingStart() : base( (int)GameMsgType.OP_Ntf_WeddingRoomStartWedding )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Reads groom, bride, then date, four bytes each. Swapping the first two reads would swap
		// the two roles.
		m_GroomId = DataIn.GetUInt();
		m_Brideid = DataIn.GetUInt();
		m_WeddingDate = DataIn.GetUInt();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_NotifyWeddingStart();
	}
};

public class GameMsg_C2S_RequestDivorce : GameMsgBase
{
	public uint m_TargetId;
	
	public GameMsg_C2S_RequestDivorce() : base( 5393 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutUInt(m_TargetId);
		return true;
	}
};

public class GameMsg_S2C_RequestDivorceSuc : GameMsgBase
{
	public GameMsg_S2C_RequestDivorceSuc() : base( (int)GameMsgType.MSG_S2C_RequestDivorceSuc )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RequestDivorceSuc();
	}
};

public class GameMsg_S2C_RequestDivorceFail : GameMsgBase
{
	/// <summary>
	/// Named values for m_ErrorType. Only NeedBuyRing = 1 is defined, so any other byte has no name
	/// here and must be handled as a raw number.
	/// </summary>
	public enum ErrorType
	{
		NeedBuyRing = 1,
	}

	public byte m_ErrorType;
	public string m_Error = string.Empty;
	
	public GameMsg_S2C_RequestDivorceFail() : base( (int)GameMsgType.MSG_S2C_RequestDivorceFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// m_ErrorType is a byte and the enum is int-based, so compare against
		// (byte)ErrorType.NeedBuyRing.
		m_ErrorType = DataIn.GetByte();
		m_Error = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RequestDivorceFail();
	}
};

public class GameMsg_S2C_NotifyBeDivorced : GameMsgBase
{
	public GameMsg_S2C_NotifyBeDivorced() : base( (int)GameMsgType.OP_Ntf_CoupleRemoved )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_NotifyBeDivorced();
	}
};

public class GameMsg_S2C_UpdateCoupleIntimacy : GameMsgBase
{
	/// <summary>
	/// A four-byte unsigned intimacy value, the only payload.
	/// </summary>
	public uint m_NewIntimacy;
	
	public GameMsg_S2C_UpdateCoupleIntimacy() : base( (int)GameMsgType.OP_Ntf_CoupleIntimacyChanged )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_NewIntimacy = DataIn.GetUInt();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UpdateCoupleIntimacy();
	}
};

public class GameMsg_S2C_UpdateCoupleTitle : GameMsgBase
{
	public byte m_NewTitle;
	public uint m_NewIntimacy;
	
	public GameMsg_S2C_UpdateCoupleTitle() : base( (int)GameMsgType.OP_Ntf_CoupleTitleChanged )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The title byte is read before the intimacy value. That value uses the same four-byte
		// form as in GameMsg_S2C_UpdateCoupleIntimacy.
		m_NewTitle = DataIn.GetByte();
		m_NewIntimacy = DataIn.GetUInt();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UpdateCoupleTitle();
	}
};

public class GameMsg_S2C_UpdateCoupleName : GameMsgBase
{
	public string m_NewName = string.Empty;
	
	public GameMsg_S2C_UpdateCoupleName() : base( (int)GameMsgType.OP_Ntf_CoupleNameChanged )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_NewName = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UpdateCoupleName();
	}
};

public class GameMsg_S2C_ChangeLoveDeclarationSuc : GameMsgBase
{
	/// <summary>
	/// Uses a literal id instead of a GameMsgType value, like the other two love-declaration
	/// messages.
	/// </summary>
	public GameMsg_S2C_ChangeLoveDeclarationSuc() : base( 5401 )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_ChangeLoveDeclarationSuc();
	}
};

public class GameMsg_S2C_ChangeLoveDeclarationFail : GameMsgBase
{
	public string m_Error = string.Empty;
	
	public GameMsg_S2C_ChangeLoveDeclarationFail() : base( 5402 )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_Error = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_ChangeLoveDeclarationFail();
	}
};

public class GameMsg_S2C_NotifyChangeLoveDeclaration : GameMsgBase
{
	public GameMsg_S2C_NotifyChangeLoveDeclaration() : base( 5403 )
	{
	}
	
	/// <summary>
	/// Reads nothing, so this message does not carry the new declaration text.
	/// </summary>
	public override bool doDecode( NetReadBuffer DataIn )
	{
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_NotifyChangeLoveDeclaration();
	}
};
