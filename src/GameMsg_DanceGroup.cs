/*
 * The dance-group message set: creating, joining, leaving and managing a group, and editing its
 * color, badge, title names, profile and announcement. It also covers badge and effect unlocks,
 * the star activity, the group shop, records, contributions, upgrades and renaming. Each request
 * writes its fields in doEncode in declaration order and passes a literal id to the base
 * constructor. Each reply or notice passes a GameMsgType id and reads its payload in doDecode.
 * Many replies carry only a ushort result or error code, and some declare an enum whose only
 * member is Success = 0. Larger replies create their MyDanceGroupInfo, DanceGroupMember,
 * ApplyMemberInfo, DanceGroupInfo or DanceGroupActivityInfo objects inside doDecode, so those
 * fields stay null until a decode runs.
 */
using System;
using System.Collections.Generic;

public class GameMsg_C2S_CreateDanceGroup : GameMsgBase
{
	public string m_strGroupName = string.Empty;
	public ushort m_nGroupLogo;
	public string m_GroupIntro = string.Empty;
	
	public GameMsg_C2S_CreateDanceGroup() : base( 6882 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// Writes the name, the two-byte logo id, then the intro, so the logo sits between the two
		// strings.
		DataOut.PutString(m_strGroupName);
		DataOut.PutUShort(m_nGroupLogo);
		DataOut.PutString(m_GroupIntro);
		return true;
	}
};

public class GameMsg_C2S_RequestEnterDanceGroup : GameMsgBase
{
	/// <summary>
	/// Four-byte id of the group to join.
	/// </summary>
	public uint m_nGroupID;
	
	public GameMsg_C2S_RequestEnterDanceGroup() : base( 6883 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutUInt(m_nGroupID);
		return true;
	}
};

public class GameMsg_C2S_CancelRequestEnterDanceGroup : GameMsgBase
{
	/// <summary>
	/// Same layout as the join request, sent under a different id.
	/// </summary>
	public uint m_nGroupID;
	
	public GameMsg_C2S_CancelRequestEnterDanceGroup() : base( 6884 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutUInt(m_nGroupID);
		return true;
	}
};

public class GameMsg_C2S_GetDanceGroupInfo : GameMsgBase
{
	/// <summary>
	/// Four-byte id of the group whose information is requested.
	/// </summary>
	public uint m_nGroupID;
	
	public GameMsg_C2S_GetDanceGroupInfo() : base( 6886 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutUInt(m_nGroupID);
		return true;
	}
};

public class GameMsg_C2S_GetDanceGroupInfoList : GameMsgBase
{
	/// <summary>
	/// Written as a four-byte begin index, then a two-byte count, in that order.
	/// </summary>
	public uint m_nBeginIndex;
	public ushort m_nCount;
	
	public GameMsg_C2S_GetDanceGroupInfoList() : base( 6889 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutUInt(m_nBeginIndex);
		DataOut.PutUShort(m_nCount);
		return true;
	}
};

public class GameMsg_C2S_ExitDanceGroup : GameMsgBase
{
	/// <summary>
	/// Sends no fields.
	/// </summary>
	public GameMsg_C2S_ExitDanceGroup() : base( 6890 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		return true;
	}
};

public class GameMsg_C2S_ChangeDanceGroupLeader : GameMsgBase
{
	/// <summary>
	/// Four-byte role id of the member who is to become leader.
	/// </summary>
	public uint m_nNewLeaderID;
	
	public GameMsg_C2S_ChangeDanceGroupLeader() : base( 6891 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutUInt(m_nNewLeaderID);
		return true;
	}
};

public class GameMsg_C2S_DismissDanceGroup : GameMsgBase
{
	public GameMsg_C2S_DismissDanceGroup() : base( 6892 )
	{
	}
	
	/// <summary>
	/// Dismissal sends no fields, and neither does cancelling it. The two requests differ only in
	/// their ids.
	/// </summary>
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		return true;
	}
};

public class GameMsg_C2S_CancelDismissDanceGroup : GameMsgBase
{
	public GameMsg_C2S_CancelDismissDanceGroup() : base( 6893 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		return true;
	}
};

public class GameMsg_C2S_ChangeDanceGroupTitle : GameMsgBase
{
	public uint m_nTargetRoleID;
	/// <summary>
	/// Written as four bytes, wider than the two-byte title used by
	/// GameMsg_C2S_UpdateDanceGroupTitleName.
	/// </summary>
	public uint m_nNewTitle;
	
	public GameMsg_C2S_ChangeDanceGroupTitle() : base( 6894 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutUInt(m_nTargetRoleID);
		DataOut.PutUInt(m_nNewTitle);
		return true;
	}
};

public class GameMsg_C2S_KickOutDanceGroupMember : GameMsgBase
{
	/// <summary>
	/// Four-byte role id of the member to remove.
	/// </summary>
	public uint m_nTargetRoleID;
	
	public GameMsg_C2S_KickOutDanceGroupMember() : base( 6895 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutUInt(m_nTargetRoleID);
		return true;
	}
};

public class GameMsg_C2S_UpdateDanceGroupColor : GameMsgBase
{
	/// <summary>
	/// A two-byte color value, the whole payload.
	/// </summary>
	public ushort m_nColor;
	
	public GameMsg_C2S_UpdateDanceGroupColor() : base( 6897 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutUShort(m_nColor);
		return true;
	}
};

public class GameMsg_C2S_UpdateDanceGroupBadge : GameMsgBase
{
	public ushort m_nBadge;
	
	public GameMsg_C2S_UpdateDanceGroupBadge() : base( 6898 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutUShort(m_nBadge);
		return true;
	}
};

public class GameMsg_C2S_UpdateDanceGroupTitleName : GameMsgBase
{
	/// <summary>
	/// The title number as two bytes, followed by the new name for that title.
	/// </summary>
	public ushort m_nTitle;
	public string m_strTitleName = string.Empty;
	
	public GameMsg_C2S_UpdateDanceGroupTitleName() : base( 6899 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutUShort(m_nTitle);
		DataOut.PutString(m_strTitleName);
		return true;
	}
};

public class GameMsg_C2S_UpdateDanceGroupProfile : GameMsgBase
{
	/// <summary>
	/// The whole profile is sent as one string.
	/// </summary>
	public string m_strProfile = string.Empty;
	
	public GameMsg_C2S_UpdateDanceGroupProfile() : base( 6900 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutString(m_strProfile);
		return true;
	}
};

public class GameMsg_C2S_UpdateDanceGroupAnnouncement : GameMsgBase
{
	/// <summary>
	/// The whole announcement is sent as one string.
	/// </summary>
	public string m_strAnnouncement = string.Empty;
	
	public GameMsg_C2S_UpdateDanceGroupAnnouncement() : base( 6901 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutString(m_strAnnouncement);
		return true;
	}
};

public class GameMsg_C2S_ReplyRequestEnterDanceGroup : GameMsgBase
{
	public uint m_nRoleID;
	/// <summary>
	/// Written as a single bool after the role id.
	/// </summary>
	public bool m_bAllow;
	
	public GameMsg_C2S_ReplyRequestEnterDanceGroup() : base( 6911 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutUInt(m_nRoleID);
		DataOut.PutBool(m_bAllow);
		return true;
	}
};

public class GameMsg_C2S_ReplyRequestListEnterDanceGroup : GameMsgBase
{
	/// <summary>
	/// Written as a ushort count and then one uint per id. m_bAllow is written once after the list,
	/// so one decision covers every id.
	/// </summary>
	public List<uint> m_nRoleIDList = new List<uint>();
	public bool m_bAllow;
	
	public GameMsg_C2S_ReplyRequestListEnterDanceGroup() : base( 6912 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// The cast keeps only the low 16 bits of Count, so the list must hold at most 65535 ids
		// for the count to match the ids written. For example, 70000 ids would send a count of
		// 4464 followed by all 70000 ids.
		DataOut.PutUShort((ushort)m_nRoleIDList.Count);
		for (int i = 0; i < m_nRoleIDList.Count; ++i)
		{
			DataOut.PutUInt(m_nRoleIDList[i]);
		}
		DataOut.PutBool(m_bAllow);
		return true;
	}
};

public class GameMsg_C2S_SelectDanceGroupTuanhui : GameMsgBase
{
	public GameMsg_C2S_SelectDanceGroupTuanhui() : base( 6913 )
	{
	}
	
	/// <summary>
	/// Sends no fields.
	/// </summary>
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		return true;
	}
};

public class GameMsg_C2S_UnlockDanceGroupTuanhui : GameMsgBase
{
	/// <summary>
	/// Written before the unlock id; both are two bytes.
	/// </summary>
	public ushort m_nTye;
	public ushort m_nUnlockId;
	
	public GameMsg_C2S_UnlockDanceGroupTuanhui() : base( 6914 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutUShort(m_nTye);
		DataOut.PutUShort(m_nUnlockId);
		return true;
	}
};

public class GameMsg_C2S_SaveDanceGroupTuanhui : GameMsgBase
{
	/// <summary>
	/// The badge id and then the effect id, two bytes each.
	/// </summary>
	public ushort m_nBadgeId;
	public ushort m_nEffectId;
	
	public GameMsg_C2S_SaveDanceGroupTuanhui() : base( 6915 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutUShort(m_nBadgeId);
		DataOut.PutUShort(m_nEffectId);
		return true;
	}
};

public class GameMsg_C2S_DanceGroupActivityStarGetInfo : GameMsgBase
{
	public GameMsg_C2S_DanceGroupActivityStarGetInfo() : base( 6916 )
	{
	}
	
	/// <summary>
	/// Sends no fields; the request is identified by its id alone.
	/// </summary>
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		return true;
	}
};

public class GameMsg_C2S_DanceGroupActivityStarAddPower : GameMsgBase
{
	/// <summary>
	/// A two-byte type value, the only payload.
	/// </summary>
	public ushort m_nType;
	
	public GameMsg_C2S_DanceGroupActivityStarAddPower() : base( 6918 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutUShort(m_nType);
		return true;
	}
};

public class GameMsg_C2S_DanceGroupActivtyStarAddPowerMCoin2Money : GameMsgBase
{
	public GameMsg_C2S_DanceGroupActivtyStarAddPowerMCoin2Money() : base( 6919 )
	{
	}
	
	/// <summary>
	/// Sends no fields.
	/// </summary>
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		return true;
	}
};

public class GameMsg_C2S_DanceGroupActivityStarOpenPacket : GameMsgBase
{
	/// <summary>
	/// Two-byte star level of the packet to open.
	/// </summary>
	public ushort m_nStarLevel;
	
	public GameMsg_C2S_DanceGroupActivityStarOpenPacket() : base( 6921 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutUShort(m_nStarLevel);
		return true;
	}
};

public class GameMsg_C2S_DanceGroupShopGetInfo : GameMsgBase
{
	public GameMsg_C2S_DanceGroupShopGetInfo() : base( 6923 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		return true;
	}
};

public class GameMsg_C2S_DanceGroupShopExchange : GameMsgBase
{
	/// <summary>
	/// Two-byte index of the shop entry to exchange.
	/// </summary>
	public ushort m_nIndex;
	
	public GameMsg_C2S_DanceGroupShopExchange() : base( 6924 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutUShort(m_nIndex);
		return true;
	}
};

public class GameMsg_C2S_DanceGroupGetRecords : GameMsgBase
{
	public GameMsg_C2S_DanceGroupGetRecords() : base( 6925 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		return true;
	}
};

public class GameMsg_C2S_RequestContribute : GameMsgBase
{
	/// <summary>
	/// Three amounts, written as four bytes each in the order A, B, C. A zero amount still takes
	/// its four bytes.
	/// </summary>
	public uint m_nResACount;
	public uint m_nResBCount;
	public uint m_nResCCount;
	
	public GameMsg_C2S_RequestContribute() : base( 6931 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutUInt(m_nResACount);
		DataOut.PutUInt(m_nResBCount);
		DataOut.PutUInt(m_nResCCount);
		return true;
	}
};

public class GameMsg_C2S_RequestUpgradeGroup : GameMsgBase
{
	public GameMsg_C2S_RequestUpgradeGroup() : base( 6932 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		return true;
	}
};

public class GameMsg_C2S_RequestChangeDanceGroupName : GameMsgBase
{
	/// <summary>
	/// The new name is the only payload.
	/// </summary>
	public string m_strNewName = string.Empty;
	
	public GameMsg_C2S_RequestChangeDanceGroupName() : base( 6934 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutString(m_strNewName);
		return true;
	}
};

public class GameMsg_S2C_CreateDanceGroupResult : GameMsgBase
{
	/// <summary>
	/// Only Success is named. Compare m_nResult with (ushort)CreateDanceGroupResult.Success, and
	/// treat any other value as a code that has no name here.
	/// </summary>
	public enum CreateDanceGroupResult
	{
		Success = 0,
	}

	public ushort m_nResult;
	
	public GameMsg_S2C_CreateDanceGroupResult() : base( (int)GameMsgType.MSG_S2C_CreateDanceGroupResult )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Read as a ushort while the enum is int-based, so comparisons need a cast on one side.
		m_nResult = DataIn.GetUShort();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_CreateDanceGroupResult();
	}
};

public class GameMsg_S2C_RequestEnterDanceGroupResult : GameMsgBase
{
	public enum RequestEnterDanceGroupResult
	{
		/// <summary>
		/// Same pattern as the create result: only 0 has a name.
		/// </summary>
		Success = 0,
	}

	public ushort m_nResult;
	
	public GameMsg_S2C_RequestEnterDanceGroupResult() : base( (int)GameMsgType.MSG_S2C_RequestEnterDanceGroupResult )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nResult = DataIn.GetUShort();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RequestEnterDanceGroupResult();
	}
};

public class GameMsg_S2C_CancelRequestEnterDanceGroupResult : GameMsgBase
{
	public enum CancelRequestEnterDanceGroupResult
	{
		/// <summary>
		/// Only 0 has a name, as in the other result enums of this file.
		/// </summary>
		Success = 0,
	}

	public ushort m_nResult;
	
	public GameMsg_S2C_CancelRequestEnterDanceGroupResult() : base( (int)GameMsgType.MSG_S2C_CancelRequestEnterDanceGroupResult )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nResult = DataIn.GetUShort();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_CancelRequestEnterDanceGroupResult();
	}
};

public class GameMsg_S2C_EnterDanceGroupSuccess : GameMsgBase
{
	/// <summary>
	/// Carries only the four-byte id of the group just joined.
	/// </summary>
	public uint m_nGroupID;
	
	public GameMsg_S2C_EnterDanceGroupSuccess() : base( (int)GameMsgType.MSG_S2C_EnterDanceGroupResult )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nGroupID = DataIn.GetUInt();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_EnterDanceGroupSuccess();
	}
};

public class GameMsg_S2C_GetDanceGroupInfoResult : GameMsgBase
{
	public enum GetDanceGroupInfoResult
	{
		Success = 0,
	}

	public ushort m_nResult;
	
	public GameMsg_S2C_GetDanceGroupInfoResult() : base( (int)GameMsgType.MSG_S2C_SendDanceGroupInfoResult )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nResult = DataIn.GetUShort();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_GetDanceGroupInfoResult();
	}
};

public class GameMsg_S2C_SendDanceGroupInfo : GameMsgBase
{
	/// <summary>
	/// Null until doDecode creates it. It is filled by doDecodeAll, the same call
	/// GameMsg_S2C_DanceGroupInfo uses.
	/// </summary>
	public MyDanceGroupInfo m_GroupInfo;
	public List<DanceGroupMember> m_DanceGroupMemberList = new List<DanceGroupMember>();
	public List<ApplyMemberInfo> m_ApplyMemberList = new List<ApplyMemberInfo>();
	
	public GameMsg_S2C_SendDanceGroupInfo() : base( (int)GameMsgType.MSG_S2C_SendDanceGroupInfo )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_GroupInfo = new MyDanceGroupInfo();
		// doDecodeAll must consume exactly the group's bytes, because the member count is read
		// straight after it.
		m_GroupInfo.doDecodeAll(DataIn);
		// Members come before applicants here, the reverse of GameMsg_S2C_DanceGroupInfo, so the
		// two decoders cannot share one reading order.
		ushort nDanceGroupMemberListCount = DataIn.GetUShort();
		for (int i = 0; i < nDanceGroupMemberListCount; ++i)
		{
			DanceGroupMember info = new DanceGroupMember();
			info.doDecode(DataIn);
			m_DanceGroupMemberList.Add(info);
		}
		ushort nApplyMemberListCount = DataIn.GetUShort();
		for (int i = 0; i < nApplyMemberListCount; ++i)
		{
			ApplyMemberInfo info = new ApplyMemberInfo();
			info.doDecode(DataIn);
			m_ApplyMemberList.Add(info);
		}
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SendDanceGroupInfo();
	}
};

public class GameMsg_S2C_SendSimpleDanceGroupInfo : GameMsgBase
{
	/// <summary>
	/// Null until decoded. Holds the shorter DanceGroupInfo rather than MyDanceGroupInfo.
	/// </summary>
	public DanceGroupInfo m_GroupInfo;
	
	public GameMsg_S2C_SendSimpleDanceGroupInfo() : base( (int)GameMsgType.MSG_S2C_SendSimpleDanceGroupInfo )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_GroupInfo = new DanceGroupInfo();
		m_GroupInfo.doDecode(DataIn);
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SendSimpleDanceGroupInfo();
	}
};

public class GameMsg_S2C_SendDanceGroupInfoList : GameMsgBase
{
	/// <summary>
	/// Read before the list, separately from the ushort count of entries that follows it.
	/// </summary>
	public uint m_nTotal;
	public List<DanceGroupInfo> m_GroupInfoList = new List<DanceGroupInfo>();
	
	public GameMsg_S2C_SendDanceGroupInfoList() : base( (int)GameMsgType.MSG_S2C_SendDanceGroupInfoList )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nTotal = DataIn.GetUInt();
		ushort nGroupInfoListCount = DataIn.GetUShort();
		for (int i = 0; i < nGroupInfoListCount; ++i)
		{
			DanceGroupInfo info = new DanceGroupInfo();
			info.doDecode(DataIn);
			m_GroupInfoList.Add(info);
		}
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SendDanceGroupInfoList();
	}
};

public class GameMsg_S2C_ExitDanceGroupResult : GameMsgBase
{
	public enum ExitDanceGroupResult
	{
		Success = 0,
	}

	public ushort m_nResult;
	
	public GameMsg_S2C_ExitDanceGroupResult() : base( (int)GameMsgType.MSG_S2C_ExitDanceGroupResult )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nResult = DataIn.GetUShort();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_ExitDanceGroupResult();
	}
};

public class GameMsg_S2C_ChangeDanceGroupLeaderResult : GameMsgBase
{
	/// <summary>
	/// A bare ushort with no named values, unlike the result types that declare an enum.
	/// </summary>
	public ushort m_nResult;
	
	public GameMsg_S2C_ChangeDanceGroupLeaderResult() : base( (int)GameMsgType.Msg_S2C_ChangeDanceGroupLeaderResult )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nResult = DataIn.GetUShort();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_ChangeDanceGroupLeaderResult();
	}
};

public class GameMsg_S2C_DismissDanceGroupResult : GameMsgBase
{
	public ushort m_nResult;
	
	public GameMsg_S2C_DismissDanceGroupResult() : base( (int)GameMsgType.Msg_S2C_DismissDanceGroupResult )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nResult = DataIn.GetUShort();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_DismissDanceGroupResult();
	}
};

public class GameMsg_S2C_CancelDismissDanceGroupResult : GameMsgBase
{
	public ushort m_nResult;
	
	public GameMsg_S2C_CancelDismissDanceGroupResult() : base( (int)GameMsgType.Msg_S2C_CancelDismissDanceGroupResult )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nResult = DataIn.GetUShort();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_CancelDismissDanceGroupResult();
	}
};

public class GameMsg_S2C_ChangeDanceGroupTitleResult : GameMsgBase
{
	public ushort m_nResult;
	
	public GameMsg_S2C_ChangeDanceGroupTitleResult() : base( (int)GameMsgType.Msg_S2C_ChangeDanceGroupTitleResult )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nResult = DataIn.GetUShort();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_ChangeDanceGroupTitleResult();
	}
};

public class GameMsg_S2C_KickOutDanceGroupMemberResult : GameMsgBase
{
	public ushort m_nResult;
	
	public GameMsg_S2C_KickOutDanceGroupMemberResult() : base( (int)GameMsgType.Msg_S2C_KickOutDanceGroupMemberResult )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nResult = DataIn.GetUShort();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_KickOutDanceGroupMemberResult();
	}
};

public class GameMsg_S2C_KickedOutDanceGroup : GameMsgBase
{
	/// <summary>
	/// No payload; the id alone tells the client it was removed from the group.
	/// </summary>
	public GameMsg_S2C_KickedOutDanceGroup() : base( (int)GameMsgType.MSG_S2C_BeRemovedFromDanceGroup )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_KickedOutDanceGroup();
	}
};

public class GameMsg_S2C_UpdateDanceGroupColorResult : GameMsgBase
{
	public ushort m_nResult;
	
	public GameMsg_S2C_UpdateDanceGroupColorResult() : base( (int)GameMsgType.Msg_S2C_UpdateDanceGroupColorResult )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nResult = DataIn.GetUShort();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UpdateDanceGroupColorResult();
	}
};

public class GameMsg_S2C_UpdateDanceGroupBadgeResult : GameMsgBase
{
	public ushort m_nResult;
	
	public GameMsg_S2C_UpdateDanceGroupBadgeResult() : base( (int)GameMsgType.Msg_S2C_UpdateDanceGroupBadgeResult )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nResult = DataIn.GetUShort();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UpdateDanceGroupBadgeResult();
	}
};

public class GameMsg_S2C_UpdateDanceGroupTitleNameResult : GameMsgBase
{
	public ushort m_nResult;
	
	public GameMsg_S2C_UpdateDanceGroupTitleNameResult() : base( (int)GameMsgType.Msg_S2C_UpdateDanceGroupTitleNameResult )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nResult = DataIn.GetUShort();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UpdateDanceGroupTitleNameResult();
	}
};

public class GameMsg_S2C_UpdateDanceGroupProfileResult : GameMsgBase
{
	public ushort m_nResult;
	
	public GameMsg_S2C_UpdateDanceGroupProfileResult() : base( (int)GameMsgType.Msg_S2C_UpdateDanceGroupProfileResult )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nResult = DataIn.GetUShort();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UpdateDanceGroupProfileResult();
	}
};

public class GameMsg_S2C_UpdateDanceGroupAnnouncementResult : GameMsgBase
{
	public ushort m_nResult;
	
	public GameMsg_S2C_UpdateDanceGroupAnnouncementResult() : base( (int)GameMsgType.Msg_S2C_UpdateDanceGroupAnnouncementResult )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nResult = DataIn.GetUShort();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UpdateDanceGroupAnnouncementResult();
	}
};

public class GameMsg_S2C_DanceGroupRemoved : GameMsgBase
{
	public GameMsg_S2C_DanceGroupRemoved() : base( (int)GameMsgType.OP_NotifyRemoveDanceGroup )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_DanceGroupRemoved();
	}
};

public class GameMsg_S2C_UpdateDanceGroupBaseInfo : GameMsgBase
{
	/// <summary>
	/// Created afresh in each decode and filled by doDecodeData. That is a different
	/// MyDanceGroupInfo entry point from the doDecodeAll used by the full group messages.
	/// </summary>
	public MyDanceGroupInfo m_MyGroupInfo;
	
	public GameMsg_S2C_UpdateDanceGroupBaseInfo() : base( (int)GameMsgType.Msg_S2C_UpdateDanceGroup )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_MyGroupInfo = new MyDanceGroupInfo();
		m_MyGroupInfo.doDecodeData(DataIn);
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UpdateDanceGroupBaseInfo();
	}
};

public class GameMsg_S2C_AddDanceGroupMember : GameMsgBase
{
	/// <summary>
	/// A fresh DanceGroupMember is created on each decode, decoded the same way as in
	/// GameMsg_S2C_UpdateDanceGroupMember and in the member lists.
	/// </summary>
	public DanceGroupMember m_MemberInfo;
	
	public GameMsg_S2C_AddDanceGroupMember() : base( (int)GameMsgType.OP_NotifyAddDanceGroupMember )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_MemberInfo = new DanceGroupMember();
		m_MemberInfo.doDecode(DataIn);
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_AddDanceGroupMember();
	}
};

public class GameMsg_S2C_UpdateDanceGroupMember : GameMsgBase
{
	public DanceGroupMember m_MemberInfo;
	
	public GameMsg_S2C_UpdateDanceGroupMember() : base( (int)GameMsgType.Msg_S2C_UpdateDanceGroupMember )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_MemberInfo = new DanceGroupMember();
		m_MemberInfo.doDecode(DataIn);
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UpdateDanceGroupMember();
	}
};

public class GameMsg_S2C_RemoveDanceGroupMember : GameMsgBase
{
	/// <summary>
	/// Four-byte role id of the member removed, the only payload.
	/// </summary>
	public uint m_nRoleID;
	
	public GameMsg_S2C_RemoveDanceGroupMember() : base( (int)GameMsgType.OP_NotifyRemoveDanceGroupMember )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nRoleID = DataIn.GetUInt();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RemoveDanceGroupMember();
	}
};

public class GameMsg_S2C_NotifyRequestEnterDanceGroup : GameMsgBase
{
	/// <summary>
	/// Filled by ApplyMemberInfo.doDecode, the same call used for the applicant lists in the full
	/// group messages.
	/// </summary>
	public ApplyMemberInfo m_ApplyInfo;
	
	public GameMsg_S2C_NotifyRequestEnterDanceGroup() : base( (int)GameMsgType.OP_NotifyUpdateApplyMember )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_ApplyInfo = new ApplyMemberInfo();
		m_ApplyInfo.doDecode(DataIn);
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_NotifyRequestEnterDanceGroup();
	}
};

public class GameMsg_S2C_NotifyRemoveRequestEnter : GameMsgBase
{
	/// <summary>
	/// Four-byte role id whose application is removed.
	/// </summary>
	public uint m_nRoleID;
	
	public GameMsg_S2C_NotifyRemoveRequestEnter() : base( (int)GameMsgType.OP_NotifyRemoveApplyMember )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nRoleID = DataIn.GetUInt();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_NotifyRemoveRequestEnter();
	}
};

public class GameMsg_S2C_ChangeDanceGroupName : GameMsgBase
{
	public uint m_nRoleID;
	/// <summary>
	/// Read after the four-byte role id.
	/// </summary>
	public string m_strDanceGroup = string.Empty;
	
	public GameMsg_S2C_ChangeDanceGroupName() : base( (int)GameMsgType.MSG_CHANGE_DANCEGROUP_NAME )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nRoleID = DataIn.GetUInt();
		m_strDanceGroup = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_ChangeDanceGroupName();
	}
};

public class GameMsg_S2C_ChangeDanceGroupMemberInfo : GameMsgBase
{
	public GameMsg_S2C_ChangeDanceGroupMemberInfo() : base( 6970 )
	{
	}
	
	/// <summary>
	/// Reads nothing beyond the id, which is given as a literal in the constructor.
	/// </summary>
	public override bool doDecode( NetReadBuffer DataIn )
	{
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_ChangeDanceGroupMemberInfo();
	}
};

public class GameMsg_S2C_ReplyRequestEnterDanceGroupResult : GameMsgBase
{
	/// <summary>
	/// A single ushort with no named values.
	/// </summary>
	public ushort m_nResult;
	
	public GameMsg_S2C_ReplyRequestEnterDanceGroupResult() : base( (int)GameMsgType.Msg_S2C_ReplyRequestEnterDanceGroupResult )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nResult = DataIn.GetUShort();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_ReplyRequestEnterDanceGroupResult();
	}
};

public class GameMsg_S2C_ReplyRequestListEnterDanceGroupResult : GameMsgBase
{
	/// <summary>
	/// The allow flag is read first, then a two-byte count.
	/// </summary>
	public bool m_bAllow;
	public ushort m_nAllowCount;
	
	public GameMsg_S2C_ReplyRequestListEnterDanceGroupResult() : base( (int)GameMsgType.MSG_S2C_ReplyRequestListEnterDanceGroupResult )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_bAllow = DataIn.GetBool();
		m_nAllowCount = DataIn.GetUShort();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_ReplyRequestListEnterDanceGroupResult();
	}
};

public class GameMsg_S2C_SelectDanceGroupTuanhuiResult : GameMsgBase
{
	/// <summary>
	/// Read first. The two lists after it are always read, whatever the code's value.
	/// </summary>
	public ushort m_nErrorCode;
	/// <summary>
	/// Each list is decoded with its own count. doDecode does not check that the two lists end up
	/// the same length.
	/// </summary>
	public List<ushort> m_idList = new List<ushort>();
	public List<bool> m_stateList = new List<bool>();
	
	public GameMsg_S2C_SelectDanceGroupTuanhuiResult() : base( (int)GameMsgType.Msg_S2C_SelectDanceGroupTuanhuiResult )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nErrorCode = DataIn.GetUShort();
		// Example: count 2 with ids 5 and 9, then count 2 with true and false, gives m_idList {5,
		// 9} and m_stateList {true, false}.
		ushort nidListCount = DataIn.GetUShort();
		for (int i = 0; i < nidListCount; ++i)
		{
			m_idList.Add(DataIn.GetUShort());
		}
		ushort nstateListCount = DataIn.GetUShort();
		for (int i = 0; i < nstateListCount; ++i)
		{
			m_stateList.Add(DataIn.GetBool());
		}
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SelectDanceGroupTuanhuiResult();
	}
};

public class GameMsg_S2C_UnlockDanceGroupTuanhuiResult : GameMsgBase
{
	public ushort m_nErrorCode;
	/// <summary>
	/// Read after the error code, in the same order in which the request writes type and unlock id.
	/// </summary>
	public ushort m_nType;
	public ushort m_nLockId;
	
	public GameMsg_S2C_UnlockDanceGroupTuanhuiResult() : base( (int)GameMsgType.Msg_S2C_UnlockDanceGroupTuanhuiResult )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nErrorCode = DataIn.GetUShort();
		m_nType = DataIn.GetUShort();
		m_nLockId = DataIn.GetUShort();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UnlockDanceGroupTuanhuiResult();
	}
};

public class GameMsg_S2C_SaveDanceGroupTuanhuiResult : GameMsgBase
{
	public ushort m_nErrorCode;
	
	public GameMsg_S2C_SaveDanceGroupTuanhuiResult() : base( (int)GameMsgType.Msg_S2C_SaveDanceGroupTuanhuiResult )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nErrorCode = DataIn.GetUShort();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_SaveDanceGroupTuanhuiResult();
	}
};

public class GameMsg_S2C_DanceGroupActivityStarGetInfoResult : GameMsgBase
{
	/// <summary>
	/// Read first. The rest of the layout is always decoded after it, so the bytes must follow even
	/// when the code reports an error.
	/// </summary>
	public ushort m_nErrorCode;
	/// <summary>
	/// Null until doDecode creates it; doDecode then fills it field by field.
	/// </summary>
	public DanceGroupActivityInfo m_activityInfo;
	
	public GameMsg_S2C_DanceGroupActivityStarGetInfoResult() : base( (int)GameMsgType.Msg_S2C_DanceGroupActivityStarGetInfoResult )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nErrorCode = DataIn.GetUShort();
		m_activityInfo = new DanceGroupActivityInfo();
		// doDecodeBaseInfo consumes the base part. The counters read after it are assigned
		// directly, so they must stay in exactly this order.
		m_activityInfo.doDecodeBaseInfo(DataIn);
		// Eight ushort counters follow. The money group is read as count, total, num, but the
		// MCoin group as count, num, total.
		m_activityInfo.m_nNormalCount = DataIn.GetUShort();
		m_activityInfo.m_nTotalNormalCount = DataIn.GetUShort();
		m_activityInfo.m_nMoneyCount = DataIn.GetUShort();
		m_activityInfo.m_nTotalMoneyCount = DataIn.GetUShort();
		m_activityInfo.m_nMoneyNum = DataIn.GetUShort();
		m_activityInfo.m_nMCoinCount = DataIn.GetUShort();
		m_activityInfo.m_nMCoinNum = DataIn.GetUShort();
		m_activityInfo.m_nTotalMCoinCount = DataIn.GetUShort();
		m_activityInfo.m_strRuleContent = DataIn.GetPerfixString();
		// Each star entry is decoded inline rather than through a doDecode method, so its six
		// fields must match the sending order exactly.
		ushort nStarCount = DataIn.GetUShort();
		for (int i = 0; i < nStarCount; ++i)
		{
			DanceGroupActivityStarBaseInfo star = new DanceGroupActivityStarBaseInfo();
			star.m_nStarLevel = DataIn.GetUShort();
			star.m_strName = DataIn.GetPerfixString();
			star.m_nProgressValue = DataIn.GetUShort();
			star.m_conLow = DataIn.GetUShort();
			star.m_conMid = DataIn.GetUShort();
			star.m_conHigh = DataIn.GetUShort();
			// Stored under its own star level through the indexer, so the position comes from the
			// data. A repeated level overwrites the earlier entry.
			m_activityInfo.m_starBaseInfoList[star.m_nStarLevel] = star;
		}
		// Each packet entry is a two-byte level, its own ushort reward count and that many
		// RewardItemElem entries. Example: level 3 with count 2 reads two rewards and stores them
		// under 3.
		ushort nPacketCount = DataIn.GetUShort();
		for (int i = 0; i < nPacketCount; ++i)
		{
			ushort nLevel = DataIn.GetUShort();
			List<RewardItemElem> rewards = new List<RewardItemElem>();
			ushort nRewardCount = DataIn.GetUShort();
			for (int j = 0; j < nRewardCount; ++j)
			{
				RewardItemElem item = new RewardItemElem();
				item.doDecode(DataIn);
				rewards.Add(item);
			}
			// Assigned rather than added, so a repeated level replaces the earlier reward list.
			m_activityInfo.m_packetRewardList[nLevel] = rewards;
		}
		// Two-byte values appended one by one to m_openPacketList.
		ushort nOpenCount = DataIn.GetUShort();
		for (int i = 0; i < nOpenCount; ++i)
		{
			m_activityInfo.m_openPacketList.Add(DataIn.GetUShort());
		}
		// The final block: a plain reward list, with each item decoded by RewardItemElem.doDecode.
		ushort nItemCount = DataIn.GetUShort();
		for (int i = 0; i < nItemCount; ++i)
		{
			RewardItemElem item = new RewardItemElem();
			item.doDecode(DataIn);
			m_activityInfo.m_rewardList.Add(item);
		}
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_DanceGroupActivityStarGetInfoResult();
	}
};

public class GameMg_S2C_DanceGroupActivityAddPowerResult : GameMsgBase
{
	public ushort m_nErrorCode;
	/// <summary>
	/// Read between the error code and the star level. The four-byte current power value is read
	/// last.
	/// </summary>
	public bool m_bReward;
	public ushort m_nStarLevel;
	public uint m_nCurrentPowerValue;
	
	public GameMg_S2C_DanceGroupActivityAddPowerResult() : base( (int)GameMsgType.Msg_S2C_DanceGroupActivityStarAddPowerResult )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nErrorCode = DataIn.GetUShort();
		m_bReward = DataIn.GetBool();
		m_nStarLevel = DataIn.GetUShort();
		m_nCurrentPowerValue = DataIn.GetUInt();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMg_S2C_DanceGroupActivityAddPowerResult();
	}
};

public class GameMsg_S2C_DanceGroupActivityStarAddPowerMCoin2MoneyResult : GameMsgBase
{
	public ushort m_nErrorCode;
	
	public GameMsg_S2C_DanceGroupActivityStarAddPowerMCoin2MoneyResult() : base( (int)GameMsgType.Msg_S2C_DanceGroupActivityStarAddPowerMCoin2MoneyResult )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nErrorCode = DataIn.GetUShort();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_DanceGroupActivityStarAddPowerMCoin2MoneyResult();
	}
};

public class GameMsg_S2C_DanceGroupActivityStarAddPowerNotify : GameMsgBase
{
	/// <summary>
	/// The old and new star levels are read as separate fields before the four-byte current value.
	/// </summary>
	public ushort m_nOldStarLevel;
	public ushort m_nStarLevel;
	public uint m_nCurrentValue;
	
	public GameMsg_S2C_DanceGroupActivityStarAddPowerNotify() : base( (int)GameMsgType.Msg_S2C_DanceGroupActivityStarAddPowerNotify )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nOldStarLevel = DataIn.GetUShort();
		m_nStarLevel = DataIn.GetUShort();
		m_nCurrentValue = DataIn.GetUInt();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_DanceGroupActivityStarAddPowerNotify();
	}
};

public class GameMsg_S2C_DanceGroupActivityStarOpenPacketResult : GameMsgBase
{
	public ushort m_nErrorCode;
	public ushort m_nStarLevel;
	
	public GameMsg_S2C_DanceGroupActivityStarOpenPacketResult() : base( (int)GameMsgType.Msg_S2C_DanceGroupActivityStarOpenPacketResult )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nErrorCode = DataIn.GetUShort();
		m_nStarLevel = DataIn.GetUShort();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_DanceGroupActivityStarOpenPacketResult();
	}
};

public class GameMsg_S2C_DanceGroupActivityReset : GameMsgBase
{
	public GameMsg_S2C_DanceGroupActivityReset() : base( (int)GameMsgType.Msg_S2C_DanceGroupActivityReset )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_DanceGroupActivityReset();
	}
};

public class GameMsg_S2C_DanceGroupShopGetInfoResult : GameMsgBase
{
	/// <summary>
	/// Read first. The item list is always decoded after it.
	/// </summary>
	public ushort m_nErrorCode;
	/// <summary>
	/// Null until doDecode creates it. Entries are keyed by each item's m_nId, so for a duplicate
	/// id only the last entry read is kept.
	/// </summary>
	public Dictionary<ushort, DanceGroupShopItemInfo> m_shopItemList;
	
	public GameMsg_S2C_DanceGroupShopGetInfoResult() : base( (int)GameMsgType.Msg_S2C_DanceGroupShopGetInfoResult )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nErrorCode = DataIn.GetUShort();
		// Created before the count is read, so even a zero count leaves an empty dictionary rather
		// than null.
		m_shopItemList = new Dictionary<ushort, DanceGroupShopItemInfo>();
		ushort nItemCount = DataIn.GetUShort();
		for (int i = 0; i < nItemCount; ++i)
		{
			DanceGroupShopItemInfo info = new DanceGroupShopItemInfo();
			info.doDecode(DataIn);
			m_shopItemList[info.m_nId] = info;
		}
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_DanceGroupShopGetInfoResult();
	}
};

public class GameMsg_S2C_DanceGroupShopExchangeResult : GameMsgBase
{
	public ushort m_nErrorCode;
	public ushort m_nId;
	/// <summary>
	/// A two-byte use count, read last, after the error code and the item id.
	/// </summary>
	public ushort m_nUseCount;
	
	public GameMsg_S2C_DanceGroupShopExchangeResult() : base( (int)GameMsgType.Msg_S2C_DanceGroupShopExchangeResult )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nErrorCode = DataIn.GetUShort();
		m_nId = DataIn.GetUShort();
		m_nUseCount = DataIn.GetUShort();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_DanceGroupShopExchangeResult();
	}
};

public class GameMsg_S2C_DanceGroupGetRecrodsResult : GameMsgBase
{
	public ushort m_nErrorCode;
	/// <summary>
	/// doDecode appends to this list and never clears it, like the other lists in these replies.
	/// </summary>
	public List<DanceGroupRecordInfo> m_recordList = new List<DanceGroupRecordInfo>();
	
	public GameMsg_S2C_DanceGroupGetRecrodsResult() : base( (int)GameMsgType.Msg_S2C_DanceGroupGetRecordsResult )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nErrorCode = DataIn.GetUShort();
		ushort nrecordListCount = DataIn.GetUShort();
		for (int i = 0; i < nrecordListCount; ++i)
		{
			DanceGroupRecordInfo info = new DanceGroupRecordInfo();
			info.doDecode(DataIn);
			m_recordList.Add(info);
		}
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_DanceGroupGetRecrodsResult();
	}
};

public class GameMsg_S2C_DanceGroupAddRecrodsNotify : GameMsgBase
{
	/// <summary>
	/// A single record, decoded into a new object on every decode.
	/// </summary>
	public DanceGroupRecordInfo m_recordInfo;
	
	public GameMsg_S2C_DanceGroupAddRecrodsNotify() : base( (int)GameMsgType.OP_DanceGroupAddRecordsNotify )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_recordInfo = new DanceGroupRecordInfo();
		m_recordInfo.doDecode(DataIn);
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_DanceGroupAddRecrodsNotify();
	}
};

public class GameMsg_S2C_DanceGroupChangeDayNotify : GameMsgBase
{
	/// <summary>
	/// Uses the same DanceGroupRecordInfo decoding as the records reply, but no error code comes
	/// before the count.
	/// </summary>
	public List<DanceGroupRecordInfo> m_recordList = new List<DanceGroupRecordInfo>();
	
	public GameMsg_S2C_DanceGroupChangeDayNotify() : base( (int)GameMsgType.OP_DanceGroupChangeDayNotify )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		ushort nrecordListCount = DataIn.GetUShort();
		for (int i = 0; i < nrecordListCount; ++i)
		{
			DanceGroupRecordInfo info = new DanceGroupRecordInfo();
			info.doDecode(DataIn);
			m_recordList.Add(info);
		}
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_DanceGroupChangeDayNotify();
	}
};

public class GameMsg_S2C_DanceGroupBeRefuseRefresh : GameMsgBase
{
	/// <summary>
	/// Carries a full DanceGroupInfo, decoded the same way as in
	/// GameMsg_S2C_SendSimpleDanceGroupInfo.
	/// </summary>
	public DanceGroupInfo m_GroupInfo;
	
	public GameMsg_S2C_DanceGroupBeRefuseRefresh() : base( (int)GameMsgType.MSG_S2C_DanceGroupBeRefuseRefresh )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_GroupInfo = new DanceGroupInfo();
		m_GroupInfo.doDecode(DataIn);
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_DanceGroupBeRefuseRefresh();
	}
};

public class GameMsg_S2C_RequestContributeResult : GameMsgBase
{
	public ushort m_nResult;
	
	public GameMsg_S2C_RequestContributeResult() : base( (int)GameMsgType.Msg_S2C_RequestContributeResult )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nResult = DataIn.GetUShort();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RequestContributeResult();
	}
};

public class GameMsg_S2C_RequestUpgradeGroupResult : GameMsgBase
{
	/// <summary>
	/// Read first. The level and the three maximums are always read after it.
	/// </summary>
	public ushort m_nResult;
	public ushort m_nCurLevel;
	/// <summary>
	/// Three new maximums, four bytes each in the order A, B, C, the same order in which
	/// GameMsg_C2S_RequestContribute writes its amounts.
	/// </summary>
	public uint m_nNewMaxResA;
	public uint m_nNewMaxResB;
	public uint m_nNewMaxResC;
	
	public GameMsg_S2C_RequestUpgradeGroupResult() : base( (int)GameMsgType.Msg_S2C_RequestUpgradeGroupResult )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nResult = DataIn.GetUShort();
		m_nCurLevel = DataIn.GetUShort();
		m_nNewMaxResA = DataIn.GetUInt();
		m_nNewMaxResB = DataIn.GetUInt();
		m_nNewMaxResC = DataIn.GetUInt();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RequestUpgradeGroupResult();
	}
};

public class GameMsg_S2C_RequestChangeDanceGroupNameResult : GameMsgBase
{
	public ushort m_nResult;
	public string m_strNewName = string.Empty;
	/// <summary>
	/// Read last as four bytes, after the name.
	/// </summary>
	public uint m_nCdTime;
	
	public GameMsg_S2C_RequestChangeDanceGroupNameResult() : base( (int)GameMsgType.Msg_S2C_RequestChangeDanceGroupNameResult )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nResult = DataIn.GetUShort();
		m_strNewName = DataIn.GetPerfixString();
		m_nCdTime = DataIn.GetUInt();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RequestChangeDanceGroupNameResult();
	}
};

public class GameMsg_S2C_UpdateDanceGroupAnnounce : GameMsgBase
{
	/// <summary>
	/// The new announcement text, the only payload.
	/// </summary>
	public string m_NewAnnounce = string.Empty;
	
	public GameMsg_S2C_UpdateDanceGroupAnnounce() : base( (int)GameMsgType.Msg_S2C_UpdateDanceGroupAnnouncement )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_NewAnnounce = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UpdateDanceGroupAnnounce();
	}
};

public class GameMsg_S2C_UpdateDanceGroupProfile : GameMsgBase
{
	/// <summary>
	/// The new profile text, the only payload.
	/// </summary>
	public string m_NewProfile = string.Empty;
	
	public GameMsg_S2C_UpdateDanceGroupProfile() : base( (int)GameMsgType.Msg_S2C_UpdateDanceGroupProfile )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_NewProfile = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_UpdateDanceGroupProfile();
	}
};

public class GameMsg_S2C_DanceGroupInfo : GameMsgBase
{
	/// <summary>
	/// Read first. A value of 0 skips the rest of the payload, whatever m_bIsValid holds.
	/// </summary>
	public uint m_nGroupID;
	/// <summary>
	/// Read second. The group part is decoded only when this flag is true and the id is nonzero.
	/// </summary>
	public bool m_bIsValid;
	public MyDanceGroupInfo m_MyGroupInfo;
	public List<ApplyMemberInfo> m_ApplyMemberList = new List<ApplyMemberInfo>();
	public List<DanceGroupMember> m_DanceGroupMemberList = new List<DanceGroupMember>();
	public DanceGroupActivityInfo m_DGActivityInfo;
	
	public GameMsg_S2C_DanceGroupInfo() : base( (int)GameMsgType.OP_DanceGroupInfoRes )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nGroupID = DataIn.GetUInt();
		m_bIsValid = DataIn.GetBool();
		m_MyGroupInfo = new MyDanceGroupInfo();
		// Both objects are created before the check, so they are never null after doDecode, even
		// when nothing more is read.
		m_DGActivityInfo = new DanceGroupActivityInfo();
		// The rest is present only for a valid group.
		if (m_nGroupID != 0 && m_bIsValid)
		{
			m_MyGroupInfo.doDecodeAll(DataIn);
			// Applicants come before members here, the reverse of GameMsg_S2C_SendDanceGroupInfo.
			ushort nApplyCount = DataIn.GetUShort();
			for (int i = 0; i < nApplyCount; ++i)
			{
				ApplyMemberInfo info = new ApplyMemberInfo();
				info.doDecode(DataIn);
				m_ApplyMemberList.Add(info);
			}
			ushort nMemberCount = DataIn.GetUShort();
			for (int i = 0; i < nMemberCount; ++i)
			{
				DanceGroupMember member = new DanceGroupMember();
				member.doDecode(DataIn);
				m_DanceGroupMemberList.Add(member);
			}
			// Reads only the base activity part, not the counters, stars and packets that
			// GameMsg_S2C_DanceGroupActivityStarGetInfoResult decodes after its base part.
			m_DGActivityInfo.doDecodeBaseInfo(DataIn);
		}
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_DanceGroupInfo();
	}
};
