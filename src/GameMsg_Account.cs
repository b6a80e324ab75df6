/*
 * Defines the account-level messages: the client's login, account creation, line switching and
 * adult-status requests, and the server's results and notices. Each outgoing class writes its
 * public fields in doEncode in declaration order. Each incoming class reads its fields in doDecode
 * in a fixed order and offers a static CreateMsg that returns a new, empty instance. The read and
 * write order is the wire layout, so reordering or adding a field changes what the other side
 * receives. Strings are written with PutString and read back with GetPerfixString.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 登录游戏
/// </summary>
public class GameMsg_C2S_Login : GameMsgBase
{
	public string m_strAccountName = string.Empty;
	public byte[] m_arPwd = new byte[0];
	public uint m_nPID;
	public string m_nPUID = string.Empty;
	public string m_strToken = string.Empty;
	public string m_phoneNumber = string.Empty;

	public GameMsg_C2S_Login() : base( (int)GameMsgType.EMSG_LOGIN )
	{
	}

	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutString(m_strAccountName);
		// The password goes out as raw bytes through PutFixLenBytes, between the account name and
		// the numeric PID. It defaults to an empty array, not null.
		DataOut.PutFixLenBytes(m_arPwd);
		DataOut.PutUInt(m_nPID);
		DataOut.PutString(m_nPUID);
		DataOut.PutString(m_strToken);
		DataOut.PutString(m_phoneNumber);
		return true;
	}
};

/// <summary>
/// 登录结果，0为成功
/// </summary>
public class GameMsg_LoginResult : GameMsgBase
{
	public byte nResult;
	public string m_strError = string.Empty;

	public GameMsg_LoginResult() : base( (int)GameMsgType.MSG_ACCOUNT_LoginResult )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The result byte is read before the error text, and both are read on every decode.
		nResult = DataIn.GetByte();
		m_strError = DataIn.GetPerfixString();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_LoginResult();
	}
};

/// <summary>
/// 注册账号
/// </summary>
public class GameMsg_C2S_CreateAccount : GameMsgBase
{
	public string m_strAccount = string.Empty;
	public byte[] m_arPwd = new byte[0];

	public GameMsg_C2S_CreateAccount() : base( 269 )
	{
	}

	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutString(m_strAccount);
		// Uses the same account-then-password-bytes layout as the login request, without the extra
		// fields.
		DataOut.PutFixLenBytes(m_arPwd);
		return true;
	}
};

/// <summary>
/// 注册账号结果，1为成功
/// </summary>
public class GameMsg_S2C_CreateAccountRes : GameMsgBase
{
	public byte m_nRes;
	public string m_strError = string.Empty;

	public GameMsg_S2C_CreateAccountRes() : base( (int)GameMsgType.MSG_ACCOUNT_CreateAccountRes )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nRes = DataIn.GetByte();
		m_strError = DataIn.GetPerfixString();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_CreateAccountRes();
	}
};

/// <summary>
/// Declares no fields and no doDecode override; the class only fixes the message id and provides a
/// factory.
/// </summary>
public class GameMsg_QuickCreateAccountRes : GameMsgBase
{
	public GameMsg_QuickCreateAccountRes() : base( 270 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_QuickCreateAccountRes();
	}
};

public class GameMsg_S2C_AccountNotActive : GameMsgBase
{
	public GameMsg_S2C_AccountNotActive() : base( 272 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_AccountNotActive();
	}
};

public class GameMsg_S2C_CheckActiveRes : GameMsgBase
{
	public GameMsg_S2C_CheckActiveRes() : base( 274 )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_CheckActiveRes();
	}
};

/// <summary>
/// 请求所有分线的信息
/// </summary>
public class GameMsg_Account_C2S_GetGameServersInfo : GameMsgBase
{
	public GameMsg_Account_C2S_GetGameServersInfo() : base( 278 )
	{
	}
};

/// <summary>
/// 所有分线的信息
/// </summary>
public class GameMsg_Account_S2C_GetGameServersInfoRes : GameMsgBase
{
	/// <summary>
	/// Read first, before the list of lines.
	/// </summary>
	public int m_nCurLine;
	public ushort m_nCount;
	public List<CGameServerInfo> m_listGameServersInfo = new List<CGameServerInfo>();

	public GameMsg_Account_S2C_GetGameServersInfoRes() : base( (int)GameMsgType.MSG_Account_S2C_GetGameServersInfoRes )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nCurLine = DataIn.GetInt();
		// m_nCount keeps the header value, and the loop decodes exactly that many CGameServerInfo
		// entries. For example, 3 appends three entries to m_listGameServersInfo, which is never
		// cleared here.
		m_nCount = DataIn.GetUShort();
		for (int i = 0; i < m_nCount; ++i)
		{
			CGameServerInfo info = new CGameServerInfo();
			info.doDecode(DataIn);
			m_listGameServersInfo.Add(info);
		}
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_Account_S2C_GetGameServersInfoRes();
	}
};

/// <summary>
/// 请求切换分线
/// </summary>
public class GameMsg_C2S_SwitchLine : GameMsgBase
{
	public int m_LineId;

	public GameMsg_C2S_SwitchLine() : base( 1284 )
	{
	}

	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// Only the target line id is sent, as an int.
		DataOut.PutInt(m_LineId);
		return true;
	}
};

/// <summary>
/// 切换分线结果，0为成功
/// </summary>
public class GameMsg_S2C_SwitchLineRes : GameMsgBase
{
	public byte m_Res;

	public GameMsg_S2C_SwitchLineRes() : base( (int)GameMsgType.MSG_S2C_SwitchLineRes )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_Res = DataIn.GetByte();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SwitchLineRes();
	}
};

/// <summary>
/// 服务器心跳请求
/// </summary>
public class GameMsg_HeartBeatRequest : GameMsgBase
{
	public GameMsg_HeartBeatRequest() : base( (int)GameMsgType.OP_HeartBeatRequest )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_HeartBeatRequest();
	}
};

/// <summary>
/// 心跳应答
/// </summary>
public class GameMsg_HeartBeatResponse : GameMsgBase
{
	/// <summary>
	/// Declares no fields and no doEncode override; unlike the heartbeat request, it has no
	/// CreateMsg factory.
	/// </summary>
	public GameMsg_HeartBeatResponse() : base( 276 )
	{
	}
};

/// <summary>
/// 同步是否成年（防沉迷）
/// </summary>
public class GameMsg_C2S_SynAdult : GameMsgBase
{
	public byte m_nAdult;

	public GameMsg_C2S_SynAdult() : base( 1420 )
	{
	}

	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// A single byte carries the adult flag.
		DataOut.PutByte(m_nAdult);
		return true;
	}
};

/// <summary>
/// 防沉迷提示
/// </summary>
public class GameMsg_S2C_AntiAddictionTip : GameMsgBase
{
	public string m_strTipText = string.Empty;

	public GameMsg_S2C_AntiAddictionTip() : base( (int)GameMsgType.OP_FCMIsOnlineForTooLongTimeNotify )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The tip text is the whole body; no other field follows it.
		m_strTipText = DataIn.GetPerfixString();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_AntiAddictionTip();
	}
};
