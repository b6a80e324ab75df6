/*
 * Defines the invitation-code messages: binding a code, fetching the caller's inviter record and
 * claiming inviter rewards, with each request paired with a success and a failure reply. Requests
 * write their fields into NetWriteBuffer with PutString or PutByte. Replies read theirs back from
 * NetReadBuffer in a fixed order, and every reply has a static CreateMsg that returns a new, empty
 * instance for decoding.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 绑定邀请码
/// </summary>
public class GameMsg_C2S_BindInvitationCode : GameMsgBase
{
	public string m_strInvitationCode = string.Empty;

	public GameMsg_C2S_BindInvitationCode() : base( 6703 )
	{
	}

	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// The code goes out through PutString, while the replies here read strings with
		// GetPerfixString.
		DataOut.PutString(m_strInvitationCode);
		return true;
	}
};

public class GameMsg_S2C_BindInvitationCodeSuc : GameMsgBase
{
	/// <summary>
	/// Declares no fields and no doDecode override, so the reply's meaning is carried by its type
	/// alone.
	/// </summary>
	public GameMsg_S2C_BindInvitationCodeSuc() : base( (int)GameMsgType.Msg_MSG_BindInvitationInfoSuc )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_BindInvitationCodeSuc();
	}
};

public class GameMsg_S2C_BindInvitationCodeFail : GameMsgBase
{
	public string m_strError = string.Empty;

	public GameMsg_S2C_BindInvitationCodeFail() : base( (int)GameMsgType.OP_FailedBindInvitationInfoRes )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_BindInvitationCodeFail();
	}
};

/// <summary>
/// 请求自己作为邀请人的信息
/// </summary>
public class GameMsg_C2S_GetInvitationInviterInfo : GameMsgBase
{
	/// <summary>
	/// Has no fields and no doEncode override, so the request consists only of the id passed to the
	/// base constructor.
	/// </summary>
	public GameMsg_C2S_GetInvitationInviterInfo() : base( 6706 )
	{
	}
};

/// <summary>
/// 邀请人信息：累计邀请人数、规则、邀请码、累计奖励
/// </summary>
public class GameMsg_S2C_GetInvitationInviterInfoSuc : GameMsgBase
{
	public int m_nCumulation;
	public string m_strInviteRule = string.Empty;
	public string m_strInvitationCode = string.Empty;
	public List<BindInvCodeRewardInfo> m_AccumulateRewardList = new List<BindInvCodeRewardInfo>();
	public string m_AniName = string.Empty;

	public GameMsg_S2C_GetInvitationInviterInfoSuc() : base( (int)GameMsgType.MSG_S2C_GetInvitationInviterInfoSuc )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The order is an int count, rule string, code string, ushort-counted reward list, then
		// m_AniName. Because m_AniName follows the list, each BindInvCodeRewardInfo must consume
		// exactly its own bytes, or the name is read from the wrong place.
		m_nCumulation = DataIn.GetInt();
		m_strInviteRule = DataIn.GetPerfixString();
		m_strInvitationCode = DataIn.GetPerfixString();
		ushort nCount = DataIn.GetUShort();
		for (int i = 0; i < nCount; ++i)
		{
			BindInvCodeRewardInfo info = new BindInvCodeRewardInfo();
			info.doDecode(DataIn);
			m_AccumulateRewardList.Add(info);
		}
		m_AniName = DataIn.GetPerfixString();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetInvitationInviterInfoSuc();
	}
};

public class GameMsg_S2C_GetInvitationInviterInfoFail : GameMsgBase
{
	public string m_strError = string.Empty;

	public GameMsg_S2C_GetInvitationInviterInfoFail() : base( (int)GameMsgType.MSG_S2C_GetInvitationInviterInfoFail )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetInvitationInviterInfoFail();
	}
};

/// <summary>
/// 领取邀请奖励
/// </summary>
public class GameMsg_C2S_GetInvitationInviterReward : GameMsgBase
{
	public byte m_nType;
	public byte m_nLevel;

	public GameMsg_C2S_GetInvitationInviterReward() : base( 6709 )
	{
	}

	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// Type is written before level. The success reply reads them back in the same order,
		// followed by an int.
		DataOut.PutByte(m_nType);
		DataOut.PutByte(m_nLevel);
		return true;
	}
};

public class GameMsg_S2C_GetInvitationInviterRewardSuc : GameMsgBase
{
	public byte m_nType;
	public byte m_nLevel;
	public int m_Cmulation;

	public GameMsg_S2C_GetInvitationInviterRewardSuc() : base( (int)GameMsgType.OP_GetInvitationRewardRes )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nType = DataIn.GetByte();
		m_nLevel = DataIn.GetByte();
		// The cumulative value is a signed int, matching m_nCumulation in the inviter info reply.
		m_Cmulation = DataIn.GetInt();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetInvitationInviterRewardSuc();
	}
};

public class GameMsg_S2C_GetInvitationInviterRewardFail : GameMsgBase
{
	public string m_strError = string.Empty;

	public GameMsg_S2C_GetInvitationInviterRewardFail() : base( (int)GameMsgType.OP_FailedGetInvitationRewardRes )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetInvitationInviterRewardFail();
	}
};
