/*
 * Friend, blacklist, player search, nearby-player and wish-gift messages. Requests hold the
 * target's role ID and other inputs in public fields and write them in a fixed order in doEncode.
 * Replies decode the matching fields in doDecode and are created empty through their static
 * CreateMsg. Success replies carry a role ID, a FriendMsgInfo, or counted lists of
 * FriendMsgOnlineInfo, PlayerInfo or NearbyPlayer records, while most failure replies carry a
 * single length-prefixed error string. Every list reply reads a ushort count and then that many
 * records, appending them to a list made when the message was constructed.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 把申请者永久拉黑
/// </summary>
public class GameMsg_C2S_AddBlackFriend : GameMsgBase
{
	public uint m_nRoleID;

	public GameMsg_C2S_AddBlackFriend() : base( 2301 )
	{
	}

	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// The body is the one uint role ID; the blacklist, remove and refuse requests below share
		// this layout and differ only in message ID.
		DataOut.PutUInt(m_nRoleID);
		return true;
	}
};

/// <summary>
/// 屏蔽玩家
/// </summary>
public class GameMsg_C2S_AddBlackList : GameMsgBase
{
	public uint m_nRoleId;

	public GameMsg_C2S_AddBlackList() : base( 2302 )
	{
	}

	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutUInt(m_nRoleId);
		return true;
	}
};

/// <summary>
/// 移出黑名单
/// </summary>
public class GameMsg_C2S_RemoveBlackList : GameMsgBase
{
	public uint m_nRoleId;

	public GameMsg_C2S_RemoveBlackList() : base( 2303 )
	{
	}

	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutUInt(m_nRoleId);
		return true;
	}
};

/// <summary>
/// 删除好友
/// </summary>
public class GameMsg_C2S_RemoveFriend : GameMsgBase
{
	public uint m_nRoleId;

	public GameMsg_C2S_RemoveFriend() : base( 2304 )
	{
	}

	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutUInt(m_nRoleId);
		return true;
	}
};

/// <summary>
/// 申请加好友
/// </summary>
public class GameMsg_C2S_SendFriendApply : GameMsgBase
{
	public uint m_nRoleId;

	/// <summary>
	/// The ID comes from GameMsgType here instead of a literal; either way GameMsgBase receives an
	/// int.
	/// </summary>
	public GameMsg_C2S_SendFriendApply() : base( (int)GameMsgType.MSG_C2S_SendFriendApply )
	{
	}

	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutUInt(m_nRoleId);
		return true;
	}
};

/// <summary>
/// 接受好友申请
/// </summary>
public class GameMsg_C2S_AcceptApplication : GameMsgBase
{
	public uint m_nRoleId;

	public GameMsg_C2S_AcceptApplication() : base( (int)GameMsgType.MSG_C2S_AcceptApplication )
	{
	}

	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutUInt(m_nRoleId);
		return true;
	}
};

/// <summary>
/// 拒绝好友申请
/// </summary>
public class GameMsg_C2S_RefuseApplication : GameMsgBase
{
	public uint m_nRoleId;

	public GameMsg_C2S_RefuseApplication() : base( 2305 )
	{
	}

	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutUInt(m_nRoleId);
		return true;
	}
};

/// <summary>
/// 请求黑名单在线信息
/// </summary>
public class GameMsg_C2S_GetBlackListOnlineInfo : GameMsgBase
{
	/// <summary>
	/// doEncode is not overridden, so the request adds no fields of its own.
	/// </summary>
	public GameMsg_C2S_GetBlackListOnlineInfo() : base( 2306 )
	{
	}
};

/// <summary>
/// 请求临时玩家列表（消息好友、玩伴）在线信息
/// </summary>
public class GameMsg_C2S_GetTempListPlayerOnlineInfo : GameMsgBase
{
	/// <summary>
	/// Selects which temporary list is wanted; both the success and failure replies read a list
	/// type byte back as their first field.
	/// </summary>
	public byte m_nListType;

	public GameMsg_C2S_GetTempListPlayerOnlineInfo() : base( 2307 )
	{
	}

	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutByte(m_nListType);
		return true;
	}
};

/// <summary>
/// 找人：按角色ID，或按名字加四个筛选条件
/// </summary>
public class GameMsg_C2S_FindPlayer : GameMsgBase
{
	public byte m_nFindFriendTypeIndex;
	public uint m_nFindRoleID;
	public string m_strFindRoleName = string.Empty;
	public byte m_nFindLevelIndex;
	public byte m_nFindSexIndex;
	public byte m_nFindAgeIndex;
	public byte m_nFindConstellationIndex;

	public GameMsg_C2S_FindPlayer() : base( 2308 )
	{
	}

	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// Every field is written on every request, whatever the search type: a type byte, a uint
		// role ID, the name string, then the level, sex, age and constellation bytes. A search by
		// role ID still sends the name and filter fields with whatever they hold, so the layout
		// never varies.
		DataOut.PutByte(m_nFindFriendTypeIndex);
		DataOut.PutUInt(m_nFindRoleID);
		DataOut.PutString(m_strFindRoleName);
		DataOut.PutByte(m_nFindLevelIndex);
		DataOut.PutByte(m_nFindSexIndex);
		DataOut.PutByte(m_nFindAgeIndex);
		DataOut.PutByte(m_nFindConstellationIndex);
		return true;
	}
};

/// <summary>
/// 修改好友备注
/// </summary>
public class GameMsg_C2S_ReworkFriendNotes : GameMsgBase
{
	public uint m_nSelectRoleID;
	public string m_strNotes = string.Empty;

	public GameMsg_C2S_ReworkFriendNotes() : base( 2309 )
	{
	}

	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// The chosen friend's uint role ID goes first, then the note text as a string.
		DataOut.PutUInt(m_nSelectRoleID);
		DataOut.PutString(m_strNotes);
		return true;
	}
};

/// <summary>
/// 请求附近玩家
/// </summary>
public class GameMsg_C2S_GetNearbyPlayers : GameMsgBase
{
	/// <summary>
	/// The NearbyPlayers reply begins with a byte field of the same name.
	/// </summary>
	public byte m_LBSGetInfoType;

	public GameMsg_C2S_GetNearbyPlayers() : base( 1412 )
	{
	}

	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutByte(m_LBSGetInfoType);
		return true;
	}
};

/// <summary>
/// 收到好友申请
/// </summary>
public class GameMsg_S2C_FriendApplication : GameMsgBase
{
	/// <summary>
	/// Created with the message; doDecode fills this instance in place instead of replacing it.
	/// </summary>
	public FriendMsgInfo m_FriendInfo = new FriendMsgInfo();

	public GameMsg_S2C_FriendApplication() : base( (int)GameMsgType.OP_FriendApplicationNotify )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Decodes straight into m_FriendInfo, so the applicant's details are on that field once
		// this returns.
		m_FriendInfo.doDecode(DataIn);
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_FriendApplication();
	}
};

/// <summary>
/// 好友申请已发出
/// </summary>
public class GameMsg_S2C_SendFriendApplySuc : GameMsgBase
{
	public string m_strName = string.Empty;

	public GameMsg_S2C_SendFriendApplySuc() : base( (int)GameMsgType.MSG_S2C_SENDFRIENDAPPLYSUCCESS )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strName = DataIn.GetPerfixString();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SendFriendApplySuc();
	}
};

public class GameMsg_S2C_SendFriendApplyFail : GameMsgBase
{
	public string m_strError = string.Empty;

	public GameMsg_S2C_SendFriendApplyFail() : base( (int)GameMsgType.OP_SendFriendApplyFailRes )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The body is only the error text. Most failure replies here read this same single string,
		// while the find-player failure adds an int and two failures carry no string at all.
		m_strError = DataIn.GetPerfixString();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SendFriendApplyFail();
	}
};

public class GameMsg_S2C_AddBlackFriendFail : GameMsgBase
{
	public string m_strError = string.Empty;

	public GameMsg_S2C_AddBlackFriendFail() : base( (int)GameMsgType.OP_BlackListAddFailNotify )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_AddBlackFriendFail();
	}
};

/// <summary>
/// 接受好友申请成功
/// </summary>
public class GameMsg_S2C_AcceptApplicationSuc : GameMsgBase
{
	public FriendMsgInfo m_FriendInfo = new FriendMsgInfo();

	public GameMsg_S2C_AcceptApplicationSuc() : base( (int)GameMsgType.MSG_S2C_ACCEPTAPPLICATIONSUCCESS )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The new friend's FriendMsgInfo is decoded in place, the same way as in the application
		// notice.
		m_FriendInfo.doDecode(DataIn);
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_AcceptApplicationSuc();
	}
};

public class GameMsg_S2C_AcceptApplicationFail : GameMsgBase
{
	public string m_strError = string.Empty;

	public GameMsg_S2C_AcceptApplicationFail() : base( (int)GameMsgType.OP_AcceptFriendFail )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_AcceptApplicationFail();
	}
};

/// <summary>
/// Has no doDecode override, so this reply reads no fields of its own.
/// </summary>
public class GameMsg_S2C_RefuseApplicaionSuc : GameMsgBase
{
	public GameMsg_S2C_RefuseApplicaionSuc() : base( (int)GameMsgType.OP_FriendRefuseSucRes )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RefuseApplicaionSuc();
	}
};

public class GameMsg_S2C_RefuseApplicaionFail : GameMsgBase
{
	public string m_strError = string.Empty;

	public GameMsg_S2C_RefuseApplicaionFail() : base( (int)GameMsgType.OP_FriendRefuseFailRes )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RefuseApplicaionFail();
	}
};

/// <summary>
/// 好友列表及在线信息
/// </summary>
public class GameMsg_S2C_GetFrindInfoListResult : GameMsgBase
{
	public List<FriendMsgOnlineInfo> m_FriendList = new List<FriendMsgOnlineInfo>();

	public GameMsg_S2C_GetFrindInfoListResult() : base( (int)GameMsgType.OP_GetfriendOnLineRes )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// A ushort count comes first, so one reply holds at most 65535 friends. Each entry is
		// decoded into a new FriendMsgOnlineInfo before it is added.
		ushort nCount = DataIn.GetUShort();
		for (int i = 0; i < nCount; ++i)
		{
			FriendMsgOnlineInfo info = new FriendMsgOnlineInfo();
			info.doDecode(DataIn);
			m_FriendList.Add(info);
		}
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetFrindInfoListResult();
	}
};

public class GameMsg_S2C_RemoveFriendSuc : GameMsgBase
{
	public uint m_nRoleId;

	public GameMsg_S2C_RemoveFriendSuc() : base( (int)GameMsgType.OP_FriendRemoveSucRes )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Role ID of the removed friend, read as the same uint type the remove request sent.
		m_nRoleId = DataIn.GetUInt();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RemoveFriendSuc();
	}
};

public class GameMsg_S2C_RemoveFriendFail : GameMsgBase
{
	public string m_strError = string.Empty;

	public GameMsg_S2C_RemoveFriendFail() : base( (int)GameMsgType.OP_FriendRemoveFailRes )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RemoveFriendFail();
	}
};

/// <summary>
/// 屏蔽成功
/// </summary>
public class GameMsg_S2C_AddBlackListSuc : GameMsgBase
{
	public FriendMsgInfo m_FriendInfo = new FriendMsgInfo();

	public GameMsg_S2C_AddBlackListSuc() : base( (int)GameMsgType.MSG_S2C_ADDBLACKLISTSUCCESS )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_FriendInfo.doDecode(DataIn);
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_AddBlackListSuc();
	}
};

public class GameMsg_S2C_AddBlackListFail : GameMsgBase
{
	public string m_strError = string.Empty;

	public GameMsg_S2C_AddBlackListFail() : base( (int)GameMsgType.OP_BlackListAddFailRes )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_AddBlackListFail();
	}
};

public class GameMsg_S2C_RemoveBlackListSuc : GameMsgBase
{
	public uint m_nRoleId;

	public GameMsg_S2C_RemoveBlackListSuc() : base( (int)GameMsgType.OP_BlackListRemoveSucRes )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Role ID taken off the blacklist, read as a uint.
		m_nRoleId = DataIn.GetUInt();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RemoveBlackListSuc();
	}
};

public class GameMsg_S2C_RemoveBlackListFail : GameMsgBase
{
	public string m_strError = string.Empty;

	public GameMsg_S2C_RemoveBlackListFail() : base( (int)GameMsgType.OP_BlackListRemoveFailRes )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RemoveBlackListFail();
	}
};

/// <summary>
/// 好友信息变化
/// </summary>
public class GameMsg_S2C_UpdateFriendInfo : GameMsgBase
{
	public FriendMsgOnlineInfo m_FriendInfo = new FriendMsgOnlineInfo();

	public GameMsg_S2C_UpdateFriendInfo() : base( (int)GameMsgType.OP_NotifyUpdateFriendInfo )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_FriendInfo.doDecode(DataIn);
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UpdateFriendInfo();
	}
};

/// <summary>
/// 自己的好友申请被对方接受
/// </summary>
public class GameMsg_S2C_NotifyHasBeenAccepted : GameMsgBase
{
	public FriendMsgInfo m_FriendInfo = new FriendMsgInfo();

	public GameMsg_S2C_NotifyHasBeenAccepted() : base( (int)GameMsgType.OP_NotityHasBeenAcceptedMsg )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The accepting player's record arrives as a FriendMsgInfo, the same type the application
		// notice uses.
		m_FriendInfo.doDecode(DataIn);
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_NotifyHasBeenAccepted();
	}
};

/// <summary>
/// 被对方删除好友
/// </summary>
public class GameMsg_S2C_HasBeenRemovedFriend : GameMsgBase
{
	public uint m_nRoleId;

	public GameMsg_S2C_HasBeenRemovedFriend() : base( (int)GameMsgType.OP_NotifyFriendRemove )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nRoleId = DataIn.GetUInt();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_HasBeenRemovedFriend();
	}
};

/// <summary>
/// 被对方移出黑名单
/// </summary>
public class GameMsg_S2C_HasBeenRemovedBlackList : GameMsgBase
{
	public uint m_nRoleId;

	public GameMsg_S2C_HasBeenRemovedBlackList() : base( (int)GameMsgType.OP_NotifyBlackRemove )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nRoleId = DataIn.GetUInt();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_HasBeenRemovedBlackList();
	}
};

/// <summary>
/// 临时玩家列表在线信息
/// </summary>
public class GameMsg_S2C_GetTempListPlayerOnlineInfoSuc : GameMsgBase
{
	public byte m_nListType;
	/// <summary>
	/// Keeps the count read from the wire; after one decode into a new instance it equals
	/// list.Count.
	/// </summary>
	public ushort m_Count;
	public List<FriendMsgOnlineInfo> list = new List<FriendMsgOnlineInfo>();

	public GameMsg_S2C_GetTempListPlayerOnlineInfoSuc() : base( (int)GameMsgType.MSG_S2C_GetTempListPlayerInfoSuc )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The list type byte precedes the count and matches the kind of byte the request sent.
		m_nListType = DataIn.GetByte();
		m_Count = DataIn.GetUShort();
		for (int i = 0; i < m_Count; ++i)
		{
			FriendMsgOnlineInfo info = new FriendMsgOnlineInfo();
			info.doDecode(DataIn);
			list.Add(info);
		}
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetTempListPlayerOnlineInfoSuc();
	}
};

public class GameMsg_S2C_GetTempListPlayerOnlineInfoFail : GameMsgBase
{
	public byte m_nListType;

	public GameMsg_S2C_GetTempListPlayerOnlineInfoFail() : base( (int)GameMsgType.MSG_S2C_GetTempListPlayerInfoFail )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// On failure only the list type byte is sent, with no error text.
		m_nListType = DataIn.GetByte();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetTempListPlayerOnlineInfoFail();
	}
};

/// <summary>
/// 黑名单在线信息
/// </summary>
public class GameMsg_S2C_GetBlackListOnlineInfoSuc : GameMsgBase
{
	public ushort m_Count;
	public List<FriendMsgOnlineInfo> list = new List<FriendMsgOnlineInfo>();

	public GameMsg_S2C_GetBlackListOnlineInfoSuc() : base( (int)GameMsgType.MSG_S2C_GetBlackListOnlineInfoSuc )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Same count-then-records layout as the temporary-list reply, but without the leading list
		// type byte.
		m_Count = DataIn.GetUShort();
		for (int i = 0; i < m_Count; ++i)
		{
			FriendMsgOnlineInfo info = new FriendMsgOnlineInfo();
			info.doDecode(DataIn);
			list.Add(info);
		}
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetBlackListOnlineInfoSuc();
	}
};

/// <summary>
/// Carries no fields; doDecode is not overridden.
/// </summary>
public class GameMsg_S2C_GetBlackOnlineInfoFai : GameMsgBase
{
	public GameMsg_S2C_GetBlackOnlineInfoFai() : base( (int)GameMsgType.MSG_S2C_GetBlackListOnlineInfoFail )
	{
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetBlackOnlineInfoFai();
	}
};

/// <summary>
/// 找人结果
/// </summary>
public class GameMsg_S2C_FindPlayerResult : GameMsgBase
{
	public List<PlayerInfo> list = new List<PlayerInfo>();

	public GameMsg_S2C_FindPlayerResult() : base( (int)GameMsgType.MSG_S2C_FindPlayerResult )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Found players arrive as a ushort count followed by PlayerInfo records; a count of 0
		// gives an empty result list.
		ushort nCount = DataIn.GetUShort();
		for (int i = 0; i < nCount; ++i)
		{
			PlayerInfo info = new PlayerInfo();
			info.doDecode(DataIn);
			list.Add(info);
		}
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_FindPlayerResult();
	}
};

/// <summary>
/// 找人失败；冷却中时带剩余秒数
/// </summary>
public class GameMsg_S2C_FindPlayerFail : GameMsgBase
{
	public string m_strError = string.Empty;
	public int m_coolTime;

	public GameMsg_S2C_FindPlayerFail() : base( (int)GameMsgType.MSG_S2C_FindPlayerFail )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		// Read unconditionally after the error string, so every reply of this type carries the
		// int.
		m_coolTime = DataIn.GetInt();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_FindPlayerFail();
	}
};

/// <summary>
/// 附近玩家
/// </summary>
public class GameMsg_S2C_NearbyPlayers : GameMsgBase
{
	public byte m_LBSGetInfoType;
	public List<NearbyPlayer> m_NearbyPlayers = new List<NearbyPlayer>();

	public GameMsg_S2C_NearbyPlayers() : base( (int)GameMsgType.MSG_S2C_NearbyPlayers )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The type byte comes before the count, and the NearbyPlayer records are then appended in
		// wire order.
		m_LBSGetInfoType = DataIn.GetByte();
		ushort nCount = DataIn.GetUShort();
		for (int i = 0; i < nCount; ++i)
		{
			NearbyPlayer info = new NearbyPlayer();
			info.doDecode(DataIn);
			m_NearbyPlayers.Add(info);
		}
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_NearbyPlayers();
	}
};

/// <summary>
/// 送出好友心愿物品成功
/// </summary>
public class GameMsg_S2C_SendFriendDesireSec : GameMsgBase
{
	public uint m_nRoleID;
	public ushort m_nItemID;

	public GameMsg_S2C_SendFriendDesireSec() : base( (int)GameMsgType.MSG_S2C_SENDFRIENDDESIRESUCCESS )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The friend's uint role ID is read first, then a ushort item ID.
		m_nRoleID = DataIn.GetUInt();
		m_nItemID = DataIn.GetUShort();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SendFriendDesireSec();
	}
};

public class GameMsg_S2C_SendFriendDesireFail : GameMsgBase
{
	public string m_strError = string.Empty;

	public GameMsg_S2C_SendFriendDesireFail() : base( (int)GameMsgType.MSG_S2C_SENDFRIENDDESIREFAIL )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SendFriendDesireFail();
	}
};


/// <summary>
/// 找人的筛选条件：第一级条件和每个条件的可选项
/// </summary>
public class GameMsg_S2C_FindPlayer : GameMsgBase
{
	/// <summary>
	/// Top-level search options, in the order the server listed them.
	/// </summary>
	public List<SearchItemInfo> m_SearchFirst = new List<SearchItemInfo>();
	/// <summary>
	/// Options for each second-level type; a type absent from the reply has no key here.
	/// </summary>
	public Dictionary<FindFriendNameType, List<SearchItemInfo>> m_DicSearchSecondLevel = new Dictionary<FindFriendNameType, List<SearchItemInfo>>();

	public GameMsg_S2C_FindPlayer() : base( (int)GameMsg.MSG_SERVER_TO_CLIENT_FIND_PLAYER )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		// First block: a ushort count and that many SearchItemInfo records for the top level.
		ushort nCount = DataIn.GetUShort();
		for (int i = 0; i < nCount; ++i)
		{
			SearchItemInfo info = new SearchItemInfo();
			info.doDecode(DataIn);
			m_SearchFirst.Add(info);
		}
		// Second block: for each type, a byte giving the FindFriendNameType, then that type's own
		// count and records. With two types, one having three options and one having none, the
		// reader takes a byte, 3, three records, then a byte and 0.
		ushort nTypeCount = DataIn.GetUShort();
		for (int i = 0; i < nTypeCount; ++i)
		{
			FindFriendNameType nType = (FindFriendNameType)DataIn.GetByte();
			List<SearchItemInfo> items = new List<SearchItemInfo>();
			// nCount is reused for each inner list, because the first block's count is no longer
			// needed at this point.
			nCount = DataIn.GetUShort();
			for (int j = 0; j < nCount; ++j)
			{
				SearchItemInfo info = new SearchItemInfo();
				info.doDecode(DataIn);
				items.Add(info);
			}
			// Assigns through the indexer, so if a type byte repeats, its later list replaces the
			// earlier one instead of throwing.
			m_DicSearchSecondLevel[nType] = items;
		}
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_FindPlayer();
	}
};

/// <summary>
/// 找人结果中的一个玩家
/// </summary>
public class PlayerInfo
{
	public uint m_nRoleID;
	public string m_strName = string.Empty;
	public ushort m_nLevel;
	public byte m_nSex;
	public byte m_nConstellation;
	public ushort m_nVIPLevel;

	public void doDecode( NetReadBuffer DataIn )
	{
		// The read order is the wire order, so reordering these lines would misread every field
		// after the change.
		m_nRoleID = DataIn.GetUInt();
		m_strName = DataIn.GetPerfixString();
		m_nLevel = DataIn.GetUShort();
		m_nSex = DataIn.GetByte();
		m_nConstellation = DataIn.GetByte();
		m_nVIPLevel = DataIn.GetUShort();
	}
};

/// <summary>
/// 送出好友心愿物品
/// </summary>
public class GameMsg_C2S_SendFriendDesire : GameMsgBase
{
	/// <summary>
	/// Role ID of the friend who receives the goods.
	/// </summary>
	public uint m_nFriendRoleID;
	public List<PeddleGood> m_Goods = new List<PeddleGood>();
	public string m_strInfo = string.Empty;

	public GameMsg_C2S_SendFriendDesire() : base( 4887 )
	{
	}

	public void AddGood( PeddleGood aGood )
	{
		// Null goods are dropped, so every entry added through this method can be encoded.
		if (aGood != null)
		{
			m_Goods.Add(aGood);
		}
	}

	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutUInt(m_nFriendRoleID);
		// The goods count is written as a ushort ahead of the goods, and the info string follows
		// them. With two goods the body is the uint friend ID, ushort 2, each PeddleGood's own
		// encoding, then the string.
		DataOut.PutUShort((ushort)m_Goods.Count);
		for (int i = 0; i < m_Goods.Count; ++i)
		{
			m_Goods[i].doEncode(DataOut);
		}
		DataOut.PutString(m_strInfo);
		return true;
	}
};

/// <summary>
/// 黑名单
/// </summary>
public class GameMsg_S2C_BlackList : GameMsgBase
{
	public List<FriendInfo> m_BlackList = new List<FriendInfo>();

	public GameMsg_S2C_BlackList() : base( (int)GameMsgType.OP_GetBlackListRes )
	{
	}

	public override bool doDecode( NetReadBuffer DataIn )
	{
		ushort nCount = DataIn.GetUShort();
		for (int i = 0; i < nCount; ++i)
		{
			// Each entry is read as a FriendMsgInfo and then handed to a new FriendInfo through
			// SetFriendMsgInfo, so the list holds FriendInfo objects rather than the wire records.
			FriendMsgInfo msgInfo = new FriendMsgInfo();
			msgInfo.doDecode(DataIn);
			FriendInfo info = new FriendInfo();
			info.SetFriendMsgInfo(msgInfo);
			m_BlackList.Add(info);
		}
		return true;
	}

	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_BlackList();
	}
};
