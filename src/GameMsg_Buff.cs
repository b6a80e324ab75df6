/*
 * Defines the buff, gene and cooldown messages: client requests and the server replies and notices
 * that decode into public fields. Each class passes its message id to the GameMsgBase constructor.
 * Requests write their fields in doEncode. Server messages read theirs in doDecode, in the exact
 * order the bytes arrive in the NetReadBuffer. A list arrives as a ushort count followed by that
 * many entries, and each entry decodes itself through its own doDecode. Each server message also
 * has a static CreateMsg that returns a fresh, empty instance typed as GameMsgBase.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 请求自己的所有buff
/// </summary>
public class GameMsg_C2S_GetAllBuff : GameMsgBase
{
	/// <summary>
	/// Declares no fields and no doEncode override, so only the id given to the base constructor
	/// tells this request apart.
	/// </summary>
	public GameMsg_C2S_GetAllBuff() : base( 8191 )
	{
	}
};

/// <summary>
/// 自己的所有buff
/// </summary>
public class GameMsg_S2C_GetAllBuff : GameMsgBase
{
	/// <summary>
	/// Only doDecode fills this list, and doDecode never clears it. Decode each instance once,
	/// because a second decode would append a second copy of the entries.
	/// </summary>
	public List<BuffInfo> m_ListBuffData = new List<BuffInfo>();

	public GameMsg_S2C_GetAllBuff() : base( (int)GameMsgType.OP_GetActivityBuffInfoRes )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The ushort count caps the list at 65535 entries. A count of 0 leaves the list empty and
		// reads nothing more.
		ushort nCount = DataIn.GetUShort();
		for (int i = 0; i < nCount; ++i)
		{
			BuffInfo info = new BuffInfo();
			info.doDecode(DataIn);
			m_ListBuffData.Add(info);
		}
		return true;
	}

	/// <summary>
	/// Returns a new instance typed as GameMsgBase, so every decode starts from empty fields and an
	/// empty list.
	/// </summary>
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetAllBuff();
	}
};

/// <summary>
/// 取消一个buff
/// </summary>
public class GameMsg_C2S_UnApplyBuff : GameMsgBase
{
	/// <summary>
	/// Written as a two-byte ushort, the same width as the gene ids decoded by
	/// GameMsg_S2C_UnApplyBuff and GameMsg_S2C_DelGene.
	/// </summary>
	public ushort m_GeneId;

	public GameMsg_C2S_UnApplyBuff() : base( 8190 )
	{
	}

	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutUShort(m_GeneId);
		return true;
	}
};

/// <summary>
/// 取消buff结果，错误为空表示成功
/// </summary>
public class GameMsg_S2C_UnApplyBuff : GameMsgBase
{
	public string m_strError = string.Empty;
	public ushort m_GeneId;

	public GameMsg_S2C_UnApplyBuff() : base( (int)GameMsgType.OP_DeleteBuffNotify )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The error string comes before the gene id on the wire, so these two reads must stay in
		// this order.
		m_strError = DataIn.GetPerfixString();
		m_GeneId = DataIn.GetUShort();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UnApplyBuff();
	}
};

/// <summary>
/// 玩家获得基因（buff效果）
/// </summary>
public class GameMsg_S2C_AddGene : GameMsgBase
{
	public uint m_nRoleID;
	public GeneData m_GeneData = new GeneData();

	public GameMsg_S2C_AddGene() : base( (int)GameMsgType.GameMsg_S2C_AddGene )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nRoleID = DataIn.GetUInt();
		// GeneData reads the rest of the payload, which follows the four-byte role id.
		m_GeneData.doDecode(DataIn);
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_AddGene();
	}
};

/// <summary>
/// 玩家失去基因
/// </summary>
public class GameMsg_S2C_DelGene : GameMsgBase
{
	public uint m_nRoleID;
	public ushort m_nGeneID;

	public GameMsg_S2C_DelGene() : base( (int)GameMsgType.GameMsg_S2C_DelGene )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nRoleID = DataIn.GetUInt();
		m_nGeneID = DataIn.GetUShort();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_DelGene();
	}
};

/// <summary>
/// 重置基因的第二个参数
/// </summary>
public class GameMsg_S2C_ResetGene : GameMsgBase
{
	public uint m_nRoleID;
	public ushort m_nGeneID;
	/// <summary>
	/// Only the second gene parameter is carried, as a signed four-byte int, keyed by role id and
	/// gene id.
	/// </summary>
	public int m_nParam2;

	public GameMsg_S2C_ResetGene() : base( (int)GameMsgType.GameMsg_S2C_ResetGene )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nRoleID = DataIn.GetUInt();
		m_nGeneID = DataIn.GetUShort();
		m_nParam2 = DataIn.GetInt();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_ResetGene();
	}
};

/// <summary>
/// 请求所有冷却时间
/// </summary>
public class GameMsg_C2S_GetCoolDown : GameMsgBase
{
	public GameMsg_C2S_GetCoolDown() : base( 6730 )
	{
	}
};

/// <summary>
/// 所有冷却时间
/// </summary>
public class GameMsg_S2C_GetCoolDown : GameMsgBase
{
	/// <summary>
	/// Follows the same rule as the buff list: doDecode appends to it and never clears it.
	/// </summary>
	public List<CoolDownInfo> m_ListCoolDownData = new List<CoolDownInfo>();

	public GameMsg_S2C_GetCoolDown() : base( (int)GameMsgType.MSG_S2C_GetCoolDown )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		ushort nCount = DataIn.GetUShort();
		for (int i = 0; i < nCount; ++i)
		{
			CoolDownInfo info = new CoolDownInfo();
			info.doDecode(DataIn);
			m_ListCoolDownData.Add(info);
		}
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetCoolDown();
	}
};

/// <summary>
/// 一个道具的冷却时间变化
/// </summary>
public class GameMsg_S2C_UpdateCoolDown : GameMsgBase
{
	/// <summary>
	/// Created together with the instance, so doDecode can decode straight into it. One
	/// CoolDownInfo is the whole payload.
	/// </summary>
	public CoolDownInfo m_ItemCoolDown = new CoolDownInfo();

	public GameMsg_S2C_UpdateCoolDown() : base( (int)GameMsgType.OP_CoolDownNotify )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_ItemCoolDown.doDecode(DataIn);
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UpdateCoolDown();
	}
};
