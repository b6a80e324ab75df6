/*
 * Handles server messages for the client's main logic: connecting, disconnecting, logout and role
 * creation, currency refreshes, room and match state, friends and blacklist, chat, mail, check-in
 * and mall goods. Each handler casts the incoming GameMsgBase to its concrete message type and
 * pushes the fields into static stores such as RoomData, FriendData, ChatData, MailData and
 * SigninData. Scene changes run as coroutines on MainGame.maingame. Instance state shared here is
 * the pending m_LoginMsg and the m_NetConn it is sent through. The static ThirdPlatformFlag
 * switches decide whether a disconnect asks the user before tearing down and calling
 * ReconnectLogin.
 */
using System;
using UnityEngine;

public partial class MainLogic : NetMonoBehaviour
{
    /// <summary>
    /// Quits the game after sending a platform logout request on UCWeb, I4399, ALIBABA, YYGAME and
    /// SY37; any other platform just quits. ALIBABA and YYGAME also call the Android activity's
    /// existGame method, but only ALIBABA returns early and skips Application.Quit.
    /// </summary>
    static void OnEscYes()
    {
        if (GlobalValue.s_Platform == Platform_Type.UCWeb)
        {
            GlobalFunc.SendPlatformUnityMsg((int)GlobalMsg_Type.REQUEST_LOGOUT);
        }
        else if (GlobalValue.s_Platform == Platform_Type.I4399)
        {
            GlobalFunc.SendPlatformUnityMsg((int)GlobalMsg_Type.REQUEST_LOGOUT);
        }
        else if (GlobalValue.s_Platform == Platform_Type.ALIBABA)
        {
            GlobalFunc.SendPlatformUnityMsg((int)GlobalMsg_Type.REQUEST_LOGOUT);

            // The using blocks dispose the JNI handles for the UnityPlayer class and its
            // currentActivity once existGame has been called.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("existGame");
                }
            }
            // Because of this return, Application.Quit below never runs on ALIBABA, so existGame
            // alone has to end the app there.
            return;
        }
        else if (GlobalValue.s_Platform == Platform_Type.YYGAME)
        {
            GlobalFunc.SendPlatformUnityMsg((int)GlobalMsg_Type.REQUEST_LOGOUT);
            // Same JNI call as the ALIBABA branch, but with no return, so YYGAME reaches
            // Application.Quit as well.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("existGame");
                }
            }
        }
        else if (GlobalValue.s_Platform == Platform_Type.SY37)
        {
            GlobalFunc.SendPlatformUnityMsg((int)GlobalMsg_Type.REQUEST_LOGOUT);
        }
        // Reached on every platform except ALIBABA.
        Application.Quit();
    }


	/// <summary>
	/// Stops music, hides the guide and drops unused fonts, then decides whether to ask the user.
	/// An app pause, an account switch or a VN account switch tears down at once. Any other
	/// disconnect shows a yes box with OnDisconnOK as the callback, so teardown waits for the
	/// user's confirmation.
	/// </summary>
	void OnDisconnect(GameMsgBase msg)
	{
		MediaPlayerControl.StopMusic();
		ProcGuideControl.HideGuide();		//	断线置为未完成
		UIFont.ClearDynamicFontImmediate();	//	清除未使用的字体（断线、登出）

		if(MainGame.maingame.ApplicationPause)
		{
			// Cleared before teardown, so the pause skips the prompt for only this one disconnect.
			MainGame.maingame.ApplicationPause = false;
			
			OnDisconnOK();
		}
		else if(ThirdPlatformFlag.s_bSwitchPlayer)
		{					
			OnDisconnOK();
		}
		else if(ThirdPlatformFlag.s_bSwitchPlayer_VN)
		{
		    OnDisconnOK();
		}
		else
		{
			string sCont = SystemTips.GetTipsContent("All_Disconnect");

			// OnDisconnOK is passed as the box's callback instead of being called here.
			GameExitControl.ShowYesBox(sCont, OnDisconnOK);
		}
	}
    /// <summary>
    /// On a failed connect, shows a box with no callback and leaves m_LoginMsg in place. On
    /// success, sends any pending login message exactly once.
    /// </summary>
    void OnConnected(GameMsgBase msg)
    {
        GAMEMSG_SYSTEM_connect pMsg = (GAMEMSG_SYSTEM_connect)msg;
        if (!pMsg.m_bSucceed)
        {
            string sCont = SystemTips.GetTipsContent("All_ConnectFail");
            GameExitControl.ShowYesBox(sCont, null);
        }
        else if (m_LoginMsg != null)
        {
			m_NetConn.SendMessage(m_LoginMsg);
			// Cleared after sending, so a later connect sends nothing unless m_LoginMsg is set
			// again.
			m_LoginMsg = null;
			// The VN switch flag ends here, so disconnects after a successful re-login prompt the
			// user again.
			ThirdPlatformFlag.s_bSwitchPlayer_VN = false;
        }
    }

	/// <summary>
	/// Destroys extra data, player data, the chat admin cache, the main player and the guide NPC
	/// before ReconnectLogin runs. Login therefore starts with no leftover game state. Only this
	/// path clears the admin cache, because OnCreateRole skips it.
	/// </summary>
	void OnDisconnOK()
	{
		DestroyExtraData();
		DestroyMainPlayerData();
		ChatData.ClearAdminCache();
		DestroyMainPlayer();
		DestroyGuideNpc();
		
		ReconnectLogin();
	}
	
	/// <summary>
	/// Sets s_bSwitchPlayer before sending the logout request. A disconnect that arrives while the
	/// flag is set goes straight to OnDisconnOK with no prompt.
	/// </summary>
	void OnMessageLogout()
	{
		/*切换账号，将会把游戏切换成刚刚启动的样子，然后启动选择界面，所以需要先销毁一些东西，避免在登录界面可以继续做游戏接收数据的行为*/
		ThirdPlatformFlag.s_bSwitchPlayer = true;
		GameMsg_C2S_PlayerLogout msg = new GameMsg_C2S_PlayerLogout();
		SendMsg(msg);
	}

	/// <summary>
	/// Wipes all UI and player state first, then syncs the new role's extra data. Syncing before
	/// the destroy calls would have the fresh data wiped.
	/// </summary>
	void OnCreateRole(GameMsgBase msg)
	{
		UIMgr.DestoryAllUI();
		DestroyExtraData();
		DestroyMainPlayerData();
		DestroyMainPlayer();
		DestroyGuideNpc();
		UIFont.ClearDynamicFontImmediate();	//	清除未使用的字体（断线、登出）
		
		GameMsg_S2C_CreateRoleSuc pMsg = (GameMsg_S2C_CreateRoleSuc)msg;

		_SyncExtraData(pMsg);
		
		// m_strPayment is split on '_'. For example, "123_45" gives AccountId "123" and ServerId
		// "45", and "a_b_c" gives "a" and "b" with the rest ignored. A string with no '_' leaves
		// ThirdData unchanged.
		string[] strArray = pMsg.m_strPayment.Split('_');
		if (strArray.Length >= 2)
		{
			ThirdData.m_AccountId = strArray[0];
			ThirdData.m_ServerId = strArray[1];
		}

		// Entering the world runs as a coroutine on MainGame.maingame, so it can span frames after
		// this handler returns.
		MainGame.maingame.StartCoroutine(_EnterTheWorld(pMsg));
	}

	void OnRequireRole(GameMsgBase bMsg)
	{
		// Hides the loading screen and keeps the server's loading advertisement in
		// StaticData.SysMgr for the role-creation step.
		LoadingControl.ShowLoading(false);
		GameMsg_S2C_RequireCreateRole msg = (GameMsg_S2C_RequireCreateRole)bMsg;
		StaticData.SysMgr.m_LoadingAD = msg.m_LoadingAD;
	}

    void OnBeAskedFor(GameMsgBase msg)
    {
		GameMsg_S2C_MallMallBeAskedFor pMsg = (GameMsg_S2C_MallMallBeAskedFor)msg;
		// Queues a message-box entry that carries the whole message as its data and the asking
		// role's name as its text.
		MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.UI_AskForBy, pMsg, pMsg.strAskForRoleName);
        return;
    }

	/// <summary>
	/// A null message is ignored. If the main player's RoleAttr is missing, the Pt value is dropped
	/// without a log, unlike OnRefreshPtBind.
	/// </summary>
	void OnRefreshPt(GameMsgBase msg)
	{
		if (msg == null)
		{
			return;
		}

		GameMsg_S2C_RefreshPt realMsg = (GameMsg_S2C_RefreshPt)msg;
		
		if (realMsg != null)
		{
			PlayerAttr attr = NewPlayer.MainPlayer.RoleAttr;
			if (attr != null)
			{
				attr.Pt = realMsg.nPt;
			}
		}
	}

    /// <summary>
    /// Same update as OnRefreshPt, but for PtBind. It has no null-message guard and logs an error
    /// when RoleAttr is missing.
    /// </summary>
    void OnRefreshPtBind(GameMsgBase bMsg)
    {
        GameMsg_S2C_RefreshPtBind realMsg = (GameMsg_S2C_RefreshPtBind)bMsg;
        PlayerAttr attr = NewPlayer.MainPlayer.RoleAttr;
        if (attr != null)
        {
            attr.PtBind = realMsg.nPtBind;
        }
        else
        {
            Debug.LogError("Refresh bind MB failed. PlayerAttr can not be null.");
        }
    }

	/// <summary>
	/// Copies nMoney into the main player's attributes, dropping it silently on a null message or a
	/// missing RoleAttr.
	/// </summary>
	void OnRefreshMoney(GameMsgBase msg)
	{
		if (msg == null)
		{
			return;
		}

		GameMsg_S2C_RefreshMoney realMsg = (GameMsg_S2C_RefreshMoney)msg;

		if (realMsg != null)
		{
			PlayerAttr attr = NewPlayer.MainPlayer.RoleAttr;
			if (attr != null)
			{
				attr.Money = realMsg.nMoney;
			}
		}
	}
	
	/// <summary>
	/// Copies nChange into the main player's attributes, following the same null rules as
	/// OnRefreshMoney.
	/// </summary>
	void OnRefreshChange(GameMsgBase msg)
	{
		if (msg == null)
		{
			return;
		}
		
		GameMsg_S2C_RefreshChange realMsg = (GameMsg_S2C_RefreshChange)msg;
		
		if (realMsg != null)
		{
			PlayerAttr attr = NewPlayer.MainPlayer.RoleAttr;
			if (attr != null)
			{
				attr.Change = realMsg.nChange;
			}
		}
	}

	void OnCreateRoom(GameMsgBase msg)
	{
		GameMsg_S2C_CreateRoomSuc createMsg = (GameMsg_S2C_CreateRoomSuc)msg;
		
		// Room info is serialized into RoomData before the switch coroutine starts, so the room
		// view can read it.
		RoomData.Serialize(createMsg.m_RoomInfo);


		MainGame.maingame.StartCoroutine(SwitchToRoom());
	}

	void OnEnterLiveLobbyRes(GameMsgBase msg)
	{
		// Uses an `as` cast, so a message of another type yields null here rather than an
		// exception at the cast.
		GameMsg_S2C_EnterLiveLobbyRes realMsg = msg as GameMsg_S2C_EnterLiveLobbyRes;
		RoomData.UpdateDefaultCloth(realMsg.m_MaleDefaultCloth, realMsg.m_FemaleDefaultCloth);
	}

	void OnCreateLiveRoomSuc(GameMsgBase msg)
	{
		GameMsg_S2C_CreateLiveRoomSuc createMsg = (GameMsg_S2C_CreateLiveRoomSuc)msg;

		// Live-room info is stored before SwitchToLiveRoom runs, in the same order as
		// OnCreateRoom.
		RoomData.SerializeLiveRoom(createMsg.m_RoomInfo);


		MainGame.maingame.StartCoroutine(SwitchToLiveRoom());
	}

	void OnAutoMatch(GameMsgBase msg)
	{
		GameMsg_S2C_PrepareMatch matchMsg = (GameMsg_S2C_PrepareMatch)msg;

		RoomData.Serialize(matchMsg.m_RoomInfo);
		// Passes true as PrepareRoom's first argument, while OnPrepareRoom passes false. The
		// integer mode and level fields are cast straight to SongMode and SongLevel.
		RoomData.PrepareRoom(true, matchMsg.m_nPlayScene, matchMsg.m_nPlayMusic, (SongMode)matchMsg.m_nPlayMode, (SongLevel)matchMsg.m_nPlayLevel, matchMsg.m_strCheckKey);

		// The match transition is driven by the lobby controller with the server-given stage, not
		// by a coroutine of this class.
		MainGame.maingame.StartCoroutine(LobbyUI_Ctrl.lobbycontrol.LobbyToMatch(matchMsg.m_szStage));
	}

	void OnQuitRoom(GameMsgBase msg)
	{
		GameMsg_S2C_QuitRoomSuc quitMsg = (GameMsg_S2C_QuitRoomSuc)msg;
		
		// The quit type, destination and kicked role ID come as integers and are cast to the room
		// enums. The VIP enter-room effect is unloaded right after the coroutine is started.
		MainGame.maingame.StartCoroutine(QuitFromRoom((RoomQuitType)quitMsg.m_nQuitType, (RoomQuitTo)quitMsg.m_nQuitTo, quitMsg.m_nRoleIDKicked));
        NewPlayer.MainPlayer.UnloadVIPEnterRoomEffect();
	}
	
	void OnPrepareRoom(GameMsgBase msg)
	{
		// Reports progress 0 before preparing and 5 after, then RoomToMatch continues with the
		// stage and countdown time.
		RequestProgressMsg(0);
		
		GameMsg_S2C_PrepareRoom prepareMsg = (GameMsg_S2C_PrepareRoom)msg;
		
		RoomData.PrepareRoom(false, prepareMsg.m_nScene, prepareMsg.m_nMusic, (SongMode)prepareMsg.m_nMode, (SongLevel)prepareMsg.m_nLevel, prepareMsg.m_strCheckKey);

		RequestProgressMsg(5);

		MainGame.maingame.StartCoroutine(RoomToMatch(prepareMsg.m_szStage,prepareMsg.m_CountDownTime));
	}

	void OnStartRoom(GameMsgBase msg)
	{
		// Marks the dancers as started before RoomStart, so RoomStart sees the updated state.
		RoomData.SyncState(RoleRoomType.Dancer, RoleRoomState.Start);
		
		RoomData.RoomStart();
	}
	
	void OnEndRoom(GameMsgBase msg)
	{
		GameMsg_S2C_EndRoomSuc pMsg = (GameMsg_S2C_EndRoomSuc)msg;
		
		// State, per-dancer marks, team marks and heartbeat marks are all stored before RoomEnd,
		// so the end step has the full result set.
		RoomData.SyncState(RoleRoomType.Dancer, RoleRoomState.End);
		RoomData.SyncMark(RoleRoomType.Dancer, pMsg.m_szDancerPlace, pMsg.m_szDancerGrade, pMsg.m_szDancerMark, pMsg.m_szDancerExp, pMsg.m_szDancerPerfect, pMsg.m_szDancerCool, pMsg.m_szDancerGood, pMsg.m_szDancerBad, pMsg.m_szDancerMiss, pMsg.m_szDancerSpecial);
        RoomData.SyncTeamMark(pMsg.m_szDanceTeamMark);
        RoomData.SyncHeartBeatMark(pMsg.m_HeartBeatMarkInfo);
		RoomData.RoomEnd();
	}
	
	void OnEnterPlayer(GameMsgBase msg)
	{
		GameMsg_S2C_EnterPlayer pMsg = (GameMsg_S2C_EnterPlayer)msg;
		
		RoomData.EnterPlayer(pMsg.m_PlayerInfo);
	}
	
	void OnQuitPlayer(GameMsgBase msg)
	{
		GameMsg_S2C_QuitPlayer pMsg = (GameMsg_S2C_QuitPlayer)msg;
		
		// Removes the leaving slot by type and position. A host type of 0 means no host change
		// comes with this message.
		RoomData.QuitPlayer((RoleRoomType)pMsg.m_nRoleRoomType, pMsg.m_nRoleRoomPos);
		
		if (pMsg.m_nHostRoomType != 0)
        {
			RoomData.ReassignHost((RoleRoomType)pMsg.m_nHostRoomType, pMsg.m_nHostRoomPos, (RoleRoomState)pMsg.m_nHostRoomState, pMsg.m_strRoomPwd);
		}
	}

	void OnQuitMany(GameMsgBase msg)
	{
		GameMsg_S2C_QuitMany pMsg = (GameMsg_S2C_QuitMany)msg;

		// Every listed position is removed with the single role room type. An empty list removes
		// nobody, but the host reassignment below still applies.
		for (int i = 0; i < pMsg.m_lstRoleRoomPos.Count; ++i)
		{
			RoomData.QuitPlayer((RoleRoomType)pMsg.m_nRoleRoomType, pMsg.m_lstRoleRoomPos[i]);
		}

		if (pMsg.m_nHostRoomType != 0)
        {
			RoomData.ReassignHost((RoleRoomType)pMsg.m_nHostRoomType, pMsg.m_nHostRoomPos, (RoleRoomState)pMsg.m_nHostRoomState, pMsg.m_strRoomPwd);
		}
	}
	
	void OnChangeRoomInfo(GameMsgBase msg)
	{
		GameMsg_S2C_ChangeRoomInfoSuc changeMsg = (GameMsg_S2C_ChangeRoomInfoSuc)msg;

		// Forwards the new room name and password, with the flag saying whether a password is set.
		RoomData.ChangeInfo(changeMsg.m_strRoomName, changeMsg.m_strRoomPwd, changeMsg.m_bHasPwd);
	}

	void OnChangeMusicInfo(GameMsgBase msg)
	{
		GameMsg_S2C_ChangeMusicInfoSuc changeMsg = (GameMsg_S2C_ChangeMusicInfoSuc)msg;

		// Scene, music, mode and level arrive as integers. Mode and level are cast to SongMode and
		// SongLevel.
		RoomData.ChangeChoosedMusic(changeMsg.m_nScene, changeMsg.m_nMusic, (SongMode)changeMsg.m_nMode, (SongLevel)changeMsg.m_nLevel);
	}
	
	void OnChangeRoleType(GameMsgBase msg)
	{
		GameMsg_S2C_ChangeRoleRoomTypeSuc changeMsg = (GameMsg_S2C_ChangeRoleRoomTypeSuc)msg;
		
		// Moves a role from a source type and position to a destination, along with its new state
		// and team colour.
		RoomData.ChangeType((RoleRoomType)changeMsg.m_nSrcRoleRoomType, changeMsg.m_nSrcRoleRoomPos, (RoleRoomType)changeMsg.m_nDesRoleRoomType, changeMsg.m_nDesRoleRoomPos, (RoleRoomState)changeMsg.m_nRoleRoomState, (RoomTeamColor)changeMsg.m_nRoleTeamColor);
	}
	
	void OnChangeRoleState(GameMsgBase msg)
	{
		GameMsg_S2C_ChangeRoleRoomStateSuc changeMsg = (GameMsg_S2C_ChangeRoleRoomStateSuc)msg;
		
		// Updates one slot's state, addressed by room type and position.
		RoomData.ChangeState((RoleRoomType)changeMsg.m_nRoleRoomType, changeMsg.m_nRoleRoomPos, (RoleRoomState)changeMsg.m_nRoleRoomState);
	}
	
	void OnChangeRoomPosState(GameMsgBase msg)
	{
		GameMsg_S2C_ChangeRoomPosStateSuc changeMsg = (GameMsg_S2C_ChangeRoomPosStateSuc)msg;
		
		// Updates the state of the position itself rather than the role in it.
		RoomData.ChangeRoomPosState((RoleRoomType)changeMsg.m_nRoleRoomType, changeMsg.m_nRoleRoomPos, (RoomPosState)changeMsg.m_nRoomPosState);
	}
	
	void OnSetHostSuc(GameMsgBase msg)
	{
		GameMsg_S2C_PromoteRoomOwnerSuc pMsg = (GameMsg_S2C_PromoteRoomOwnerSuc)msg;
		
		/* 旁观需要提升房主权限 */
		if (pMsg.m_nNewHostType != 0 && pMsg.m_nOldHostType != 0)
        {
			RoomData.ReassignHost((RoleRoomType)pMsg.m_nNewHostType, pMsg.m_nNewHostPos, (RoleRoomState)pMsg.m_nNewHostState, pMsg.m_strRoomPwd);
			RoomData.DismissOldHost((RoleRoomType)pMsg.m_nOldHostType, pMsg.m_nOldHostPos, (RoleRoomState)pMsg.m_nOldHostState);
		}
	}

    void OnGetSwitchLineRes(GameMsgBase pMsgBase)
    {
		GameMsg_S2C_SwitchLineRes pMsg = (GameMsg_S2C_SwitchLineRes)pMsgBase;
        // A result of 0 shows nothing. Results 1 and 2 show the SwitchLine_NoExist and
        // SwitchLine_Full tips, 3 depends on the package type, and any other nonzero value shows
        // SwitchLine_Error.
        if (pMsg != null && pMsg.m_Res!=0)
        {
            if (pMsg.m_Res == 1)
            {
				TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("SwitchLine_NoExist"), null);
            }
            else if (pMsg.m_Res == 2)
            {
				TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("SwitchLine_Full"), null);
            }
            else if (pMsg.m_Res == 3)
            {				
				// On a New package, the user gets a yes/no box whose yes branch opens the package
				// download through OnSwitchLineCallback. Other packages only get an OK tip.
				if (GlobalValue.s_PackageType == Package_Type.New)
					TipsBoxControl.ShowYesNoTipsBox( SystemTips.GetTipsContent("UpdateResource_NewToNormal", new string[] { "", GlobalValue.PackageSize }), OnSwitchLineCallback, null);
				else
					TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("UpdateResource_NormalToNew"), null);
            }
            else
            {
				TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("SwitchLine_Error"), null);
            }
        }
    }

	/// <summary>
	/// Called only from the yes button of the result-3 box in OnGetSwitchLineRes.
	/// </summary>
	void OnSwitchLineCallback()
	{
		GlobalFunc.ShowDownloadPackage();
	}

	// 切换房间队伍模式返回消息
	void OnSwitchRoomTeamModeSuc(GameMsgBase msg)
	{
		GameMsg_S2C_SwitchRoomTeamModeSuc resMsg = msg as GameMsg_S2C_SwitchRoomTeamModeSuc;
		// The server's team type is cast straight to RoomDanceMode.
		RoomData.SetDanceMode((RoomDanceMode)resMsg.m_TeamType);
	}

	// 更新人物队伍信息返回消息
	void OnJoinRoomTeamSuc(GameMsgBase msg)
	{
		GameMsg_S2C_JoinRoomTeamSuc resMsg = msg as GameMsg_S2C_JoinRoomTeamSuc;
		// This reply always applies to the local player, RoomData.Me, not to a role ID from the
		// message.
		RoomData.SetRoomPlayerTeamInfo(RoomData.Me.RoleID, (RoomTeamColor)resMsg.m_TeamType);
	}

	// 切换房间队伍返回消息
	void OnUpdateRoleRoomTeamInfo(GameMsgBase msg)
	{
		GameMsg_S2C_UpdateRoleRoomTeamInfo resMsg = msg as GameMsg_S2C_UpdateRoleRoomTeamInfo;
		// Updates the single role named in the message, which may be any player in the room.
		RoomData.SetRoomPlayerTeamInfo(resMsg.m_RoleTeamInfo.m_nRoleID, (RoomTeamColor)resMsg.m_RoleTeamInfo.m_eRoomTeamColor);
	}

	// 更新自己队伍信息返回消息
	void OnUpdateWholeRoomTeamInfo(GameMsgBase msg)
	{
		GameMsg_S2C_UpdateWholeRoomTeamInfo resMsg = msg as GameMsg_S2C_UpdateWholeRoomTeamInfo;
		// The dance mode is set before the per-role team list is applied.
		RoomData.SetDanceMode((RoomDanceMode)resMsg.m_RoomDanceMode);
		RoomData.UpdateWholeRoomTeamInfo(resMsg.m_ListRoleRoomTeamInfo);
	}

	void OnHeartBeatRequest(GameMsgBase msg)
	{
		// Answers each heartbeat request immediately with an empty response.
		GameMsg_HeartBeatResponse resMsg = new GameMsg_HeartBeatResponse();
		SendMsg(resMsg);
	}

	void OnAcceptFriendSuc(GameMsgBase pMsg)
	{
		GameMsg_S2C_AcceptApplicationSuc pRecvMsg = (GameMsg_S2C_AcceptApplicationSuc)pMsg;
		FriendMsgInfo msgInfo = pRecvMsg.m_FriendInfo;
		// Only positive role IDs are accepted. A role ID of 0 also takes the error branch.
		if ( msgInfo.m_nRoleID > 0 )
		{
			FriendInfo friendInfo = new FriendInfo();
			friendInfo.SetFriendMsgInfo(msgInfo);
			
			FriendData.AddFriendList(friendInfo);
			// A new friend is removed from the blacklist, so the two lists do not hold the same
			// role.
			FriendData.RemoveFromBlackList(msgInfo.m_nRoleID);

			string sHint = SystemTips.GetTipsContent("Fri_AddFriendSuc", new string[] { "", FriendData.GetFriendDisplayName(msgInfo.m_nRoleID, msgInfo.m_strName) });
			AddChatHint(ChatChannel.System, sHint);
			
			// Broadcasts the new friend count to "QuestFriend" listeners. DONT_REQUIRE_LISTENER
			// keeps the broadcast valid when nobody listens.
			Messenger<ushort>.Broadcast("QuestFriend", (ushort)(FriendData.m_FriendList.Count), MessengerMode.DONT_REQUIRE_LISTENER);
		}
		else
		{
			Debug.LogError("Friend Role id can not be negative number.");
		}
	}

	void OnAcceptFriendFail(GameMsgBase pMsg)
	{
		GameMsg_S2C_AcceptApplicationFail pRecvMsg = (GameMsg_S2C_AcceptApplicationFail)pMsg;
		TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(pRecvMsg.m_strError), null);
	}

	/// <summary>
	/// Mirrors OnAcceptFriendSuc for the side whose request was accepted, but ignores a
	/// non-positive role ID without logging.
	/// </summary>
	void OnNotityHasBeenAcceptedMsg(GameMsgBase pMsg)
	{
		GameMsg_S2C_NotifyHasBeenAccepted pRecvMsg = (GameMsg_S2C_NotifyHasBeenAccepted)pMsg;
		FriendMsgInfo msgInfo = pRecvMsg.m_FriendInfo;
		if (msgInfo.m_nRoleID > 0)
		{
			FriendInfo friendInfo = new FriendInfo();
			friendInfo.SetFriendMsgInfo(msgInfo);
			
			FriendData.AddFriendList(friendInfo);
			FriendData.RemoveFromBlackList(msgInfo.m_nRoleID);

			string sHint = SystemTips.GetTipsContent("Fri_AddFriendSuc", new string[] {"", FriendData.GetFriendDisplayName(msgInfo.m_nRoleID, msgInfo.m_strName) });
			AddChatHint(ChatChannel.System, sHint);
			
			Messenger<ushort>.Broadcast("QuestFriend", (ushort)(FriendData.m_FriendList.Count), MessengerMode.DONT_REQUIRE_LISTENER);
		}
	}

	void OnBlackListAddSucc(GameMsgBase pMsg)
	{
		GameMsg_S2C_AddBlackListSuc pRecvMsg = (GameMsg_S2C_AddBlackListSuc)pMsg;
		FriendMsgInfo msgInfo = pRecvMsg.m_FriendInfo;
		
		FriendInfo friendInfo = new FriendInfo();
		friendInfo.SetFriendMsgInfo(msgInfo);
		
		// Both branches add the role to the blacklist. Only a role already in the friend list is
		// also removed from it.
		if (FriendData.IsInFriendList(msgInfo.m_nRoleID) != false)
		{
			FriendData.AddBlackList(friendInfo);
			FriendData.RemoveFromFriendList(msgInfo.m_nRoleID);
		}
		else
		{
			FriendData.AddBlackList(friendInfo);
		}

		// The hint name comes from the FriendInfo built from the message.
		string sHint = SystemTips.GetTipsContent("Fri_AddBlakListSuc", new string[] { "", FriendData.GetFriendDisplayName(friendInfo) });
		AddChatHint(ChatChannel.System, sHint);
	}

	void OnBlackListAddFail(GameMsgBase pMsg)
	{
		GameMsg_S2C_AddBlackListFail pRecvMsg = (GameMsg_S2C_AddBlackListFail)pMsg;
		TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(pRecvMsg.m_strError), null);
	}

	void OnBlackFriendRemoveSuc(GameMsgBase pMsg)
	{
		GameMsg_S2C_RemoveBlackListSuc pRecvMsg = (GameMsg_S2C_RemoveBlackListSuc)pMsg;
		// RemoveFromBlackList returns the removed entry, and the hint is shown only when one was
		// actually found.
		FriendInfo removedFriend = FriendData.RemoveFromBlackList(pRecvMsg.m_nRoleId);
		if (removedFriend != null)
		{
			string sHint = SystemTips.GetTipsContent("Fri_RemoveBlackSuc", new string[] { "", removedFriend.m_strRoleName });
			AddChatHint(ChatChannel.System, sHint);
		}
	}

	void OnBlackFriendRemoveFail(GameMsgBase pMsg)
	{
		GameMsg_S2C_RemoveBlackListFail pRecvMsg = (GameMsg_S2C_RemoveBlackListFail)pMsg;
		TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(pRecvMsg.m_strError), null);
	}

	void OnUpdateFriendInfo(GameMsgBase pMsg)
	{
		GameMsg_S2C_UpdateFriendInfo pRecvMsg = (GameMsg_S2C_UpdateFriendInfo)pMsg;
		FriendMsgOnlineInfo onlineInfo = pRecvMsg.m_FriendInfo;
		FriendInfo info = new FriendInfo();
		// The online info is wrapped in a fresh FriendInfo and merged through UpdateFriendList.
		info.SetFriendMsgInfo(onlineInfo);

		FriendData.UpdateFriendList(info);
	}

	void OnFriendRemoveSuc(GameMsgBase pMsg)
	{
		GameMsg_S2C_RemoveFriendSuc pRecvMsg = (GameMsg_S2C_RemoveFriendSuc)pMsg;
		// A hint is shown only when a friend entry was actually removed.
		FriendInfo removedFriend = FriendData.RemoveFromFriendList(pRecvMsg.m_nRoleId);
		if (removedFriend != null)
		{
			string sHint = SystemTips.GetTipsContent("Fri_RemoveBlackSuc", new string[] { "", removedFriend.m_strRoleName });
			AddChatHint(ChatChannel.System, sHint);
		}
	}

	void OnFriendRemoveFail(GameMsgBase pMsg)
	{
		GameMsg_S2C_RemoveFriendFail pRecvMsg = (GameMsg_S2C_RemoveFriendFail)pMsg;
    	TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(pRecvMsg.m_strError), null);
	}

	void OnFriendApplicationResult(GameMsgBase pMsg)
	{
	    GameMsg_S2C_FriendApplication pRecvMsg = (GameMsg_S2C_FriendApplication)pMsg;
        // Copies the applicant's ID, name, call flags and VIP data into a UI record, then queues
        // an accept box titled with the display name.
        FriendUIAcceptData acceptData = new FriendUIAcceptData();
        acceptData.m_nRoleId = pRecvMsg.m_FriendInfo.m_nRoleID;
        acceptData.m_strRoleName = pRecvMsg.m_FriendInfo.m_strName;
        acceptData.m_CallBy  = pRecvMsg.m_FriendInfo.m_bCallBy;
        acceptData.m_CallTo = pRecvMsg.m_FriendInfo.m_bCallTo;
        acceptData.m_bIsVIP = pRecvMsg.m_FriendInfo.m_bIsVIP;
		acceptData.m_nVIPLevel = pRecvMsg.m_FriendInfo.m_nVIPLevel;
        MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.UI_Friend_Accept, acceptData, FriendData.GetFriendDisplayName(pRecvMsg.m_FriendInfo.m_nRoleID, pRecvMsg.m_FriendInfo.m_strName));
    }

	void OnFriendRefuseSucc(GameMsgBase pMsgBase)
	{
	}

	void OnFriendRefuseFail(GameMsgBase pMsg)
	{
		GameMsg_S2C_RefuseApplicaionFail pRecvMsg = (GameMsg_S2C_RefuseApplicaionFail)pMsg;
		TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(pRecvMsg.m_strError), null);
	}

	void GetFriendOnLineInfoResult(GameMsgBase msg)
	{
		GameMsg_S2C_GetFrindInfoListResult pMsg = (GameMsg_S2C_GetFrindInfoListResult)msg;
		// Each entry is added through AddFriendList. The existing list is not cleared first.
		foreach (var friendOnlineInfo in pMsg.m_FriendList)
		{
			FriendInfo friendInfo = new FriendInfo();
			friendInfo.SetFriendMsgInfo(friendOnlineInfo);
			
			FriendData.AddFriendList(friendInfo);
		}
	}

	void OnSendFriendApplySuc(GameMsgBase msg)
	{
		GameMsg_S2C_SendFriendApplySuc pMsg = (GameMsg_S2C_SendFriendApplySuc)msg;

		string sHint = SystemTips.GetTipsContent("Fri_ApplySuc", new string[] { "", pMsg.m_strName });
		AddChatHint(ChatChannel.System, sHint);
	}
	
	void OnSendFriendApplyFail(GameMsgBase msg)
	{
		GameMsg_S2C_SendFriendApplyFail pMsg = (GameMsg_S2C_SendFriendApplyFail)msg;
		TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(pMsg.m_strError), null);
	}

	void OnBlackFriendAddFail(GameMsgBase pMsg)
	{
		GameMsg_S2C_AddBlackFriendFail pRecvMsg = (GameMsg_S2C_AddBlackFriendFail)pMsg;
		TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(pRecvMsg.m_strError), null);
	}

	void OnOtherFriendRemove(GameMsgBase pMsg)
	{
		GameMsg_S2C_HasBeenRemovedFriend pRecvMsg = (GameMsg_S2C_HasBeenRemovedFriend)pMsg;

		// A role in the friend list is removed. A role found only in the blacklist keeps its
		// entry, with its relation set to Neither.
		if (FriendData.IsInFriendList(pRecvMsg.m_nRoleId))
		{
			FriendData.RemoveFromFriendList(pRecvMsg.m_nRoleId);
		}
		else if (FriendData.IsInBlackList(pRecvMsg.m_nRoleId))
		{
			FriendInfo info = FriendData.GetBlackFriend(pRecvMsg.m_nRoleId);
			info.m_bRelationType = (byte)FriendRelationType.Neither;
		}
	}

	void OnOtherBlackRemove(GameMsgBase pMsg)
	{
		GameMsg_S2C_HasBeenRemovedBlackList pRecvMsg = (GameMsg_S2C_HasBeenRemovedBlackList)pMsg;

		// Uses the same friend-list and blacklist logic as OnOtherFriendRemove.
		if (FriendData.IsInFriendList(pRecvMsg.m_nRoleId))
		{
			FriendData.RemoveFromFriendList(pRecvMsg.m_nRoleId);
		}
		else if (FriendData.IsInBlackList(pRecvMsg.m_nRoleId))
		{
			FriendInfo info = FriendData.GetBlackFriend(pRecvMsg.m_nRoleId);
			info.m_bRelationType = (byte)FriendRelationType.Neither;
		}
	}

	void OnTempPlayerSuc(GameMsgBase pMsg)
	{
		GameMsg_S2C_GetTempListPlayerOnlineInfoSuc pRecvMsg = (GameMsg_S2C_GetTempListPlayerOnlineInfoSuc)pMsg;
		// Reads m_Count entries from list. Each entry goes to the chat-mate or play-mate store
		// according to m_nListType, and any other list type is skipped.
		for (int i = 0; i < pRecvMsg.m_Count; i++ )
		{
			FriendMsgOnlineInfo onlineInfo = pRecvMsg.list[i];
			FriendInfo info = new FriendInfo();
			info.SetFriendMsgInfo(onlineInfo);

			switch ((FriendTempType)pRecvMsg.m_nListType)
			{
				case FriendTempType.ChatMate:
					FriendData.UpdatChatMate(info);
					break;	
				case FriendTempType.PlayMate:
					FriendData.UpdatePlayMate(info);
					break;					
			}
			
		}

	}

	void OnTempPlayerFail(GameMsgBase pMsg)
	{
	}

	void OnGetBlackListOnLineSuc(GameMsgBase pMsg)
	{
		GameMsg_S2C_GetBlackListOnlineInfoSuc pRecvMsg = (GameMsg_S2C_GetBlackListOnlineInfoSuc)pMsg;
		// Reads m_Count entries and merges each into the blacklist through UpdateBlackList.
		for (int i = 0; i < pRecvMsg.m_Count; i++)
		{
			FriendMsgOnlineInfo onlineInfo = pRecvMsg.list[i];
			FriendInfo info = new FriendInfo();
			info.SetFriendMsgInfo(onlineInfo);

			FriendData.UpdateBlackList(info);
		}
	}

	void OnGetBlackListOnLineFail(GameMsgBase pMsg)
	{
	}

	void OnGetNewAnnounce(GameMsgBase pMsgBase)
	{
		GameMsg_S2C_UpdateAnnouncement pMsg = (GameMsg_S2C_UpdateAnnouncement)pMsgBase;
		// The whole announcement message is handed to AnnouncementData.
		AnnouncementData.SerializeAnnounce(pMsg);
	}

	void OnGetMailBox(GameMsgBase msg)
	{
		GameMsg_S2C_GetMailBox pMsg = (GameMsg_S2C_GetMailBox)msg;

		MailInfo firstMail = pMsg.aFirstMail;
		XQHashtable mailMap = pMsg.aMailMap;

		// The mailbox is initialised from the first mail plus the mail map sent with it.
		MailData.Init(firstMail, mailMap);
	}

	void OnGetMailInfo(GameMsgBase msg)
	{
		GameMsg_S2C_GetMailInfo pMsg = (GameMsg_S2C_GetMailInfo)msg;
		// Only mail with a positive ID is stored. A null body or an ID of 0 is ignored.
		if (pMsg.aMailInfo != null && pMsg.aMailInfo.m_nMailID > 0)
		{
			MailData.AddMail(pMsg.aMailInfo.m_nMailID, pMsg.aMailInfo);
		}
	}

	void OnRecvChat(GameMsgBase pMsgBase)
	{
		GameMsg_S2C_Chat pMsg = (GameMsg_S2C_Chat)pMsgBase;
		if (pMsg.m_nChannel == (int)(ChatChannel.Private))
		{
			// Received private chat is tagged with extra type 0. OnRecvWhisper tags the sender's
			// own copy with 1.
			pMsg.m_nExtraType = 0;

		}
		ChatData.AddChat(pMsg);
	}

	void OnRecvWhisper(GameMsgBase pMsgBase)
	{
		GameMsg_S2C_Chat_Private2Self pMsg = (GameMsg_S2C_Chat_Private2Self)pMsgBase;

		// Rebuilds the whispered message as a private chat with the main player as sender and the
		// message's role as receiver, so it joins the same chat history.
		ChatData.AddChat(new GameMsg_S2C_Chat()
		{
			m_nSenderRoleID = NewPlayer.MainPlayer.RoleAttr.RoleID,
			m_strSenderName = NewPlayer.MainPlayer.RoleAttr.RoleName,
			m_nChannel = ((int)(ChatChannel.Private)),
			m_nRecivRoleID = pMsg.m_nRoleID,
			m_strRecivRoleName = pMsg.m_strName,
			m_strText = pMsg.m_strTxt,
			m_nClickSex = pMsg.m_nClickSex,
            m_nExtraType = 1,
			m_bIsVoice = pMsg.m_bIsVoice,
			m_bIsVIP = pMsg.m_bIsVip,
			m_nVIPLevel = pMsg.m_nVipLev
		});
	}

	void OnGetCheckinInfo(GameMsgBase msg)
	{
		GameMsg_S2C_GetCheckInInfoResult pMsg = (GameMsg_S2C_GetCheckInInfoResult)msg;
		// The check-in data is stored before the UI is shown synchronously, so the panel reads
		// current data.
		SigninData.SetSigninInfo(pMsg);

		UIMgr.ShowUISync(UIFlag.UI_Signin, null);
	}

	void OnGetSigninRes(GameMsgBase msg)
	{
		GameMsg_S2C_CheckResult pMsg = (GameMsg_S2C_CheckResult)msg;
		SigninData.GetSigninRes(pMsg);

		// Reports the check-in reward function to "QuestFunction" listeners, with no listener
		// required.
		Messenger<ushort>.Broadcast("QuestFunction", (ushort)CompleteUseFunction.UF_RewardCheckIn, MessengerMode.DONT_REQUIRE_LISTENER);
	}

	void OnGetReSigninRes(GameMsgBase msg)
	{
		GameMsg_S2C_RecheckResult pMsg = (GameMsg_S2C_RecheckResult)msg;
		// Hands the re-check-in result to SigninData.
		SigninData.GetResigninRes(pMsg);
	}

	void OnGetRewardRes(GameMsgBase msg)
	{
		GameMsg_S2C_GetCheckInRewardResult pMsg = (GameMsg_S2C_GetCheckInRewardResult)msg;
		// Hands the check-in reward result to SigninData.
		SigninData.GetRewardRes(pMsg);
	}

	void OnGetGoodsResult(GameMsgBase msg)
	{
		GameMsg_S2C_MallGoodsInfo pMsg = msg as GameMsg_S2C_MallGoodsInfo;
		// Goods data loads only when nGoodType is below 5 and maps to MallDataType.Goods. Other
		// types are ignored, and a message of another class yields null and is ignored too.
		if (pMsg != null && pMsg.nGoodType < 5)
		{
			if (((MallDataType) pMsg.nGoodType) == MallDataType.Goods)
			{
				MallGoodsData.Load(pMsg.aGoodMap);
			}
		}
	}
}
