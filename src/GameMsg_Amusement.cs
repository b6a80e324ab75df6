/*
 * Defines the amusement-room messages: matching, room list paging, creating, entering, quitting,
 * editing, kicking, host changes, invitations, in-room actions and room events. Outgoing classes
 * write their fields in doEncode in declaration order, and incoming ones read them back in
 * doDecode. Nested room and player data are decoded by AmusementRoomBrief, AmusementRoomInfo and
 * AmusementPlayer. Actions and events are polymorphic: a leading type byte selects which parameter
 * subclass decodes the rest of the body, so that byte must be read before the parameter. Most
 * failure replies decode a single error string.
 */
using System;
using System.Collections.Generic;

public class GameMsg_C2S_AmuseApplyMatch : GameMsgBase
{
	public bool m_bCreate;
	public string m_strRoomName = string.Empty;
	public int m_intTitleID;
	public int m_intSceneID;
	
	public GameMsg_C2S_AmuseApplyMatch() : base( 7424 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// Layout is the create flag, the room name, then the title and scene ids as ints.
		DataOut.PutBool(m_bCreate);
		DataOut.PutString(m_strRoomName);
		DataOut.PutInt(m_intTitleID);
		DataOut.PutInt(m_intSceneID);
		return true;
	}
};

public class GameMsg_C2S_RequestAmusementRoomList : GameMsgBase
{
	public ushort m_RequestPage;
	
	public GameMsg_C2S_RequestAmusementRoomList() : base( 7425 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// Only the wanted page number goes out, as a ushort.
		DataOut.PutUShort(m_RequestPage);
		return true;
	}
};

public class GameMsg_S2C_RequestAmusementRoomListRes : GameMsgBase
{
	public ushort m_nCurPage;
	public ushort m_nTotalCount;
	public List<AmusementRoomBrief> m_RoomInfoList = new List<AmusementRoomBrief>();
	
	public GameMsg_S2C_RequestAmusementRoomListRes() : base( (int)GameMsgType.S2C_RequestAmusementRoomListRes )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_nCurPage = DataIn.GetUShort();
		// m_nTotalCount is a separate header field. The number of entries in this page is the next
		// ushort, so a page can hold fewer rooms than the total.
		m_nTotalCount = DataIn.GetUShort();
		ushort nRoomInfoListCount = DataIn.GetUShort();
		for (int i = 0; i < nRoomInfoListCount; ++i)
		{
			AmusementRoomBrief info = new AmusementRoomBrief();
			// Room briefs decode through DoDecode with a capital D, not doDecode.
			info.DoDecode(DataIn);
			m_RoomInfoList.Add(info);
		}
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RequestAmusementRoomListRes();
	}
};

public class GameMsg_C2S_RequestCreateAmusementRoom : GameMsgBase
{
	public byte m_SceneID;
	public byte m_TitleID;
	public string m_RoomName = string.Empty;
	public string m_Password = string.Empty;
	
	public GameMsg_C2S_RequestCreateAmusementRoom() : base( 7427 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// Scene and title ids are single bytes here, unlike the int ids in AmuseApplyMatch; the
		// name and password strings follow.
		DataOut.PutByte(m_SceneID);
		DataOut.PutByte(m_TitleID);
		DataOut.PutString(m_RoomName);
		DataOut.PutString(m_Password);
		return true;
	}
};

public class GameMsg_S2C_RequestCreateAmusementRoomSuc : GameMsgBase
{
	/// <summary>
	/// Stays null until doDecode runs.
	/// </summary>
	public AmusementRoomInfo m_RoomInfo;
	
	public GameMsg_S2C_RequestCreateAmusementRoomSuc() : base( (int)GameMsgType.OP_EnterPlaygroundSucc )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// A new AmusementRoomInfo is made on each decode and fills itself from the rest of the
		// body.
		m_RoomInfo = new AmusementRoomInfo();
		m_RoomInfo.DoDecode(DataIn);
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RequestCreateAmusementRoomSuc();
	}
};

public class GameMsg_S2C_RequestCreateAmusementRoomFail : GameMsgBase
{
	public string m_strError = string.Empty;
	
	public GameMsg_S2C_RequestCreateAmusementRoomFail() : base( (int)GameMsgType.S2C_RequestCreateAmusementRoomFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RequestCreateAmusementRoomFail();
	}
};

public class GameMsg_C2S_TryEnterAmusementRoom : GameMsgBase
{
	public uint m_RoomId;
	
	public GameMsg_C2S_TryEnterAmusementRoom() : base( 7430 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutUInt(m_RoomId);
		return true;
	}
};

public class GameMsg_S2C_RequestAmusementRoomPwd : GameMsgBase
{
	public uint m_RoomId;
	
	public GameMsg_S2C_RequestAmusementRoomPwd() : base( (int)GameMsgType.S2C_RequestAmusementRoomPwd )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_RoomId = DataIn.GetUInt();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_RequestAmusementRoomPwd();
	}
};

public class GameMsg_C2S_RequestEnterAmusementRoom : GameMsgBase
{
	public uint m_RoomId;
	public string m_RoomPwd = string.Empty;
	
	public GameMsg_C2S_RequestEnterAmusementRoom() : base( 7432 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		DataOut.PutUInt(m_RoomId);
		// The room id comes first, then the password text.
		DataOut.PutString(m_RoomPwd);
		return true;
	}
};

public class GameMsg_S2C_EnterAmusementRoomFail : GameMsgBase
{
	public string m_strError = string.Empty;
	
	public GameMsg_S2C_EnterAmusementRoomFail() : base( (int)GameMsgType.S2C_EnterAmusementRoomFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_EnterAmusementRoomFail();
	}
};

public class GameMsg_C2S_QuitAmusementRoom : GameMsgBase
{
	public GameMsg_C2S_QuitAmusementRoom() : base( 7434 )
	{
	}
	
	/// <summary>
	/// Writes no body fields and returns true.
	/// </summary>
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		return true;
	}
};

public class GameMsg_S2C_QuitAmusementRoomSuc : GameMsgBase
{
	public byte m_QuitType;
	public uint m_KickerID;
	public RoomQuitToOther m_HallId;
	
	public GameMsg_S2C_QuitAmusementRoomSuc() : base( (int)GameMsgType.OP_PlaygroundPreQuitRoom )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Reads the quit type byte, the kicker id, then a byte cast to RoomQuitToOther.
		m_QuitType = DataIn.GetByte();
		m_KickerID = DataIn.GetUInt();
		// The cast does not check the value, so a byte outside the enum's named members still
		// lands in m_HallId as a raw number.
		m_HallId = (RoomQuitToOther)DataIn.GetByte();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_QuitAmusementRoomSuc();
	}
};

public class GameMsg_S2C_QuitAmusementRoomFail : GameMsgBase
{
	public string m_strError = string.Empty;
	
	public GameMsg_S2C_QuitAmusementRoomFail() : base( 7436 )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_QuitAmusementRoomFail();
	}
};

public class GameMsg_C2S_ChangeAmusementRoomInfo : GameMsgBase
{
	public string m_NewName = string.Empty;
	public string m_NewPwd = string.Empty;
	
	public GameMsg_C2S_ChangeAmusementRoomInfo() : base( 7437 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// Sends the new name, then the new password, both as strings.
		DataOut.PutString(m_NewName);
		DataOut.PutString(m_NewPwd);
		return true;
	}
};

public class GameMsg_S2C_ChangeAmusementRoomInfoSuc : GameMsgBase
{
	public string m_NewName = string.Empty;
	public string m_NewPwd = string.Empty;
	public bool m_HasPwd;
	
	public GameMsg_S2C_ChangeAmusementRoomInfoSuc() : base( (int)GameMsgType.OP_SetPlaygroundInfoNotify )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The name and password come back with a separate bool, so m_HasPwd is read from the wire
		// rather than worked out from m_NewPwd.
		m_NewName = DataIn.GetPerfixString();
		m_NewPwd = DataIn.GetPerfixString();
		m_HasPwd = DataIn.GetBool();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_ChangeAmusementRoomInfoSuc();
	}
};

public class GameMsg_S2C_ChangeAmusementRoomInfoFail : GameMsgBase
{
	public string m_strError = string.Empty;
	
	public GameMsg_S2C_ChangeAmusementRoomInfoFail() : base( 7439 )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_ChangeAmusementRoomInfoFail();
	}
};

public class GameMsg_C2S_KickAmusementPlayer : GameMsgBase
{
	public uint m_RoleId;
	
	public GameMsg_C2S_KickAmusementPlayer() : base( 7440 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// Only the target role id is sent.
		DataOut.PutUInt(m_RoleId);
		return true;
	}
};

public class GameMsg_S2C_KickAmusementPlayerFail : GameMsgBase
{
	public string m_strError = string.Empty;
	
	public GameMsg_S2C_KickAmusementPlayerFail() : base( 7441 )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_KickAmusementPlayerFail();
	}
};

public class GameMsg_S2C_EnterAmusementPlayer : GameMsgBase
{
	/// <summary>
	/// Stays null until doDecode runs.
	/// </summary>
	public AmusementPlayer m_PlayerInfo;
	
	public GameMsg_S2C_EnterAmusementPlayer() : base( (int)GameMsgType.OP_NotifyRoleJoinPlayground )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Each join notice builds a fresh AmusementPlayer, which decodes the rest of the body.
		m_PlayerInfo = new AmusementPlayer();
		m_PlayerInfo.DoDecode(DataIn);
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_EnterAmusementPlayer();
	}
};

public class GameMsg_S2C_QuitAmusementPlayer : GameMsgBase
{
	public uint m_QuitPlayerId;
	public uint m_NewHostId;
	public string m_Passward = string.Empty;
	
	public GameMsg_S2C_QuitAmusementPlayer() : base( (int)GameMsgType.S2C_QuitAmusementPlayer )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Reads the quitter's id, the new host id, then a password string.
		m_QuitPlayerId = DataIn.GetUInt();
		m_NewHostId = DataIn.GetUInt();
		m_Passward = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_QuitAmusementPlayer();
	}
};

public class GameMsg_C2S_ChangeAmusementRoomHost : GameMsgBase
{
	public uint m_NewHostID;
	
	public GameMsg_C2S_ChangeAmusementRoomHost() : base( 7444 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// Only the chosen new host's id is sent.
		DataOut.PutUInt(m_NewHostID);
		return true;
	}
};

public class GameMsg_S2C_ChangeAmusementRoomHostFail : GameMsgBase
{
	public string m_strError = string.Empty;
	
	public GameMsg_S2C_ChangeAmusementRoomHostFail() : base( 7445 )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_ChangeAmusementRoomHostFail();
	}
};

public class GameMsg_S2C_ChangeAmusementRoomHostSuc : GameMsgBase
{
	public uint m_OldHostID;
	public uint m_NewHostID;
	public string m_RoomPwd = string.Empty;
	
	public GameMsg_S2C_ChangeAmusementRoomHostSuc() : base( (int)GameMsgType.OP_NotifyPlaygroundHost )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// Reads the old host id, the new host id, then the room password, in that order.
		m_OldHostID = DataIn.GetUInt();
		m_NewHostID = DataIn.GetUInt();
		m_RoomPwd = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_ChangeAmusementRoomHostSuc();
	}
};

public class GameMsg_C2S_InviteAmusementPlayer : GameMsgBase
{
	public List<uint> mInviteList = new List<uint>();
	
	public GameMsg_C2S_InviteAmusementPlayer() : base( 7447 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// The list length goes first as a ushort, then each id as a uint. For example, ids 10 and
		// 20 are written as a count of 2 followed by 10 and 20.
		DataOut.PutUShort((ushort)mInviteList.Count);
		for (int i = 0; i < mInviteList.Count; ++i)
		{
			DataOut.PutUInt(mInviteList[i]);
		}
		return true;
	}
};

public class GameMsg_S2C_InviteAmusementPlayerSuc : GameMsgBase
{
	public GameMsg_S2C_InviteAmusementPlayerSuc() : base( 7448 )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// The success reply has no body to read.
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_InviteAmusementPlayerSuc();
	}
};

public class GameMsg_S2C_InviteAmusementPlayerFail : GameMsgBase
{
	public string m_strError = string.Empty;
	
	public GameMsg_S2C_InviteAmusementPlayerFail() : base( 7449 )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_InviteAmusementPlayerFail();
	}
};

public class GameMsg_S2C_AmusementInviteNotice : GameMsgBase
{
	public uint m_nRoomID;
	public string m_strRoomName = string.Empty;
	public uint m_nInviterId;
	public string m_strInviterName = string.Empty;
	public bool m_bIsVIP;
	public ushort m_nVIPLevel;
	
	public GameMsg_S2C_AmusementInviteNotice() : base( (int)GameMsgType.OP_InvitationPlaygroundPlayer )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		// m_nVIPLevel is always read after m_bIsVIP, whatever the flag's value.
		m_nRoomID = DataIn.GetUInt();
		m_strRoomName = DataIn.GetPerfixString();
		m_nInviterId = DataIn.GetUInt();
		m_strInviterName = DataIn.GetPerfixString();
		m_bIsVIP = DataIn.GetBool();
		m_nVIPLevel = DataIn.GetUShort();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_AmusementInviteNotice();
	}
};

public class GameMsg_C2S_AmusementInviteResponse : GameMsgBase
{
	public bool m_bAccept;
	public uint m_nRoomID;
	
	public GameMsg_C2S_AmusementInviteResponse() : base( 7451 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// The accept flag comes first, then the room id.
		DataOut.PutBool(m_bAccept);
		DataOut.PutUInt(m_nRoomID);
		return true;
	}
};

public class GameMsg_S2C_AmusementInviteResponseFail : GameMsgBase
{
	public string m_strError = string.Empty;
	
	public GameMsg_S2C_AmusementInviteResponseFail() : base( (int)GameMsgType.OP_ResponseInvitationPlaygroundPlayerFail )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_AmusementInviteResponseFail();
	}
};

public class GameMsg_C2S_DoAmusementAction : GameMsgBase
{
	public byte m_ActionType;
	/// <summary>
	/// Has no default value, so the sender must assign one of the AmusementActionParam types.
	/// </summary>
	public AmusementActionParam m_Param;
	
	public GameMsg_C2S_DoAmusementAction() : base( 7453 )
	{
	}
	
	public override bool doEncode( NetWriteBuffer DataOut )
	{
		// m_Param must be set before sending, because calling DoEncode on a null parameter throws.
		// The action byte is written first so the reader can pick the parameter type.
		DataOut.PutByte(m_ActionType);
		m_Param.DoEncode(DataOut);
		return true;
	}
};

public class GameMsg_S2C_DoAmusementActionSuc : GameMsgBase
{
	public byte m_ActionType;
	/// <summary>
	/// Holds whichever subclass the action byte selected.
	/// </summary>
	public AmusementActionParam m_Param;
	
	public GameMsg_S2C_DoAmusementActionSuc() : base( (int)GameMsgType.S2C_DoActionSuc )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_ActionType = DataIn.GetByte();
		// Each known action byte maps to its own parameter subclass. For example, a byte equal to
		// AmuseActionType.UsePose yields AmusementActionParam_Pose, which then reads the rest of
		// the body.
		switch (m_ActionType)
		{
			case (byte)AmuseActionType.UseItem: m_Param = new AmusementActionParam_UseItem(); break;
			case (byte)AmuseActionType.StopUseItem: m_Param = new AmusementActionParam_StopUseItem(); break;
			case 3: m_Param = new AmusementActionParam_Invite(); break;
			case (byte)AmuseActionType.GetRequest: m_Param = new AmusementActionParam_GetRequest(); break;
			case 5: m_Param = new AmusementActionParam_Response(); break;
			case (byte)AmuseActionType.UsePose: m_Param = new AmusementActionParam_Pose(); break;
			case (byte)AmuseActionType.StopPose: m_Param = new AmusementActionParam_StopPose(); break;
			case (byte)AmuseActionType.GetTimeEggGiftList: m_Param = new AmusementActionParam_GetTimeEggGiftList(); break;
			case (byte)AmuseActionType.CommitTimeEggInfo: m_Param = new AmusementActionParam_CommitTimeEggInfo(); break;
			case (byte)AmuseActionType.CreateEgg: m_Param = new AmusementActionParam_CreateEgg(); break;
			case (byte)AmuseActionType.OpenTimeEgg: m_Param = new AmusementActionParam_OpenTimeEgg(); break;
			// Unmatched action bytes fall back to the base AmusementActionParam, so decoding still
			// goes on with its DoDecode.
			default: m_Param = new AmusementActionParam(); break;
		}
		// Runs after the switch, so whichever subclass was chosen reads the action-specific
		// fields.
		m_Param.DoDecode(DataIn);
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_DoAmusementActionSuc();
	}
};

public class GameMsg_S2C_DoAmusementActionFail : GameMsgBase
{
	public string m_strError = string.Empty;
	
	public GameMsg_S2C_DoAmusementActionFail() : base( 7455 )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_strError = DataIn.GetPerfixString();
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_DoAmusementActionFail();
	}
};

public class GameMsg_S2C_AmusementEventNotic : GameMsgBase
{
	public byte m_EventID;
	/// <summary>
	/// Holds whichever subclass the event byte selected.
	/// </summary>
	public AmusementEventParam m_Param;
	
	public GameMsg_S2C_AmusementEventNotic() : base( (int)GameMsgType.OP_PlaygroundEvent )
	{
	}
	
	public override bool doDecode( NetReadBuffer DataIn )
	{
		m_EventID = DataIn.GetByte();
		// Uses the same scheme as actions: the event byte picks the subclass, so
		// AmusementEventType.PushSwing gives AmusementEventParam_PushSwing.
		switch (m_EventID)
		{
			case (byte)AmusementEventType.MerryGoRound: m_Param = new AmusementEventParam_MerryGoRound(); break;
			case (byte)AmusementEventType.ExtraExp: m_Param = new AmusementEventParam_ExtraExp(); break;
			case (byte)AmusementEventType.PushSwing: m_Param = new AmusementEventParam_PushSwing(); break;
			case (byte)AmusementEventType.UnderseaBoat: m_Param = new AmusementEventParam_UnderseaBoat(); break;
			// Unknown event ids get the base AmusementEventParam.
			default: m_Param = new AmusementEventParam(); break;
		}
		// The chosen parameter object decodes everything after the event byte.
		m_Param.DoDecode(DataIn);
		return true;
	}
	
	public static GameMsgBase CreateMsg()
	{
		return new GameMsg_S2C_AmusementEventNotic();
	}
};
