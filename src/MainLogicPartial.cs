/*
 * Server-message handlers on MainLogic for the lucky draw, studio, puzzle, amusement room, time
 * egg, recruit, blacklist, dance group activity, live room and heart-beat features. Each handler
 * casts the incoming GameMsgBase to its concrete message type and copies the fields into the
 * matching static data holder, such as StudioData, AmusementData, RoomData or MyDanceGroupData.
 * Scene switches and quits run as coroutines on MainGame.maingame, and results reach the player
 * through tips boxes, message-box entries, chat hints or UIMgr windows. While
 * AmusementData.m_IsCreatingRoom is set, amusement actions and events are buffered instead of
 * applied. Only the time egg creation callback and the anti-addiction bridge send messages back
 * through SendMsg.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public partial class MainLogic : NetMonoBehaviour
{
	#region 幸运抽奖

    /// <summary>
    /// Keeps the client's free draw count in step with the server's count after a failed draw.
    /// Nothing else about the failure is shown to the player here.
    /// </summary>
    public void OnGetLuckDrawRewardFail(GameMsgBase msg)
    {
        // A direct cast throws InvalidCastException if a different message type reaches this
        // handler.
        GameMsg_S2C_DoLuckDrawFail message = (GameMsg_S2C_DoLuckDrawFail)msg;
        LuckDrawData.m_FreeChance = message.m_FreeChance;
    }
	#endregion
	
    /// <summary>
    /// Receives extra item definitions as a binary blob and hands them to a fresh loader, which
    /// adds them to the item data.
    /// </summary>
    void OnRevItemStaticData(GameMsgBase msg)
    {
        GameMsg_S2C_SynExtendItemBinData info = (GameMsg_S2C_SynExtendItemBinData)msg;
        CItemInfoDataLoader loader=new CItemInfoDataLoader();
        loader.AddDataFromBuffer(info.m_szExtendItemBinData);
    }
	
    #region 工作室
    /// <summary>
    /// Stores the studio snapshot before starting the scene switch, so the switch coroutine sees
    /// the new StudioData.
    /// </summary>
    void OnEnterStudioSuc(GameMsgBase msg)
    {
        GameMsg_S2C_EnterStudioSuc info = msg as GameMsg_S2C_EnterStudioSuc;
        StudioData.SerializeStudio(info.m_StudioMsgInfo);
        MainGame.maingame.StartCoroutine(SwitchToStudio());
    }
    /// <summary>
    /// Decides how the local player leaves a closing studio. If StudioData.m_Me is null, nothing
    /// happens.
    /// </summary>
    void OnStudioCloseNotification(GameMsgBase msg)
    {
        GameMsg_S2C_StudioClosedNotification info = msg as GameMsg_S2C_StudioClosedNotification;
        StudioCloseType type = (StudioCloseType)info.m_CloseType;
        if (StudioData.m_Me != null)
        {
            // A host who closed the studio leaves at once with no prompt. For any other close
            // reason, host or not, an OK box keyed "Studio_" plus the enum member name (for
            // example "Studio_HostClose") is shown, and the quit runs only when it is dismissed.
            if (StudioData.m_Me.m_bHost)
            {
                if (type == StudioCloseType.HostClose)
                    this.OnCloseYesCallback();
                else
                {
                    TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_" + type.ToString()), OnCloseYesCallback);
                }
                // The return stops the host path from also reaching the non-host tips box below.
                return;
            }
            else
                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_" + type.ToString()), OnCloseYesCallback);
        }
    }
    /// <summary>
    /// Callback shared by the silent and prompted close paths. It starts the StudioData.QuitStudio
    /// coroutine on the main game object.
    /// </summary>
    void OnCloseYesCallback()
    {
        MainGame.maingame.StartCoroutine(StudioData.QuitStudio());
    }
    void OnQuitStudioSuc(GameMsgBase msg)
    {
        GameMsg_S2C_QuitStudioSuc message = msg as GameMsg_S2C_QuitStudioSuc;
        // A role id of 0 quits immediately. Any other id is looked up as the kicking player, and
        // that player's name goes into the kick tip, placed in the second array slot with the
        // first slot left empty. The quit runs when the tip is acknowledged.
        if (message.m_nRoleID == 0)
        {
            this.OnQuitStudio();
        }
        else
        {
            StudioPlayerInfo info = StudioData.GetStudioPlayer(message.m_nRoleID);
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Studio_HostKick", new string[] { string.Empty, info.m_strRoleName }), OnQuitStudio);
        }
        
    }
    /// <summary>
    /// Quest definitions arrive as a binary buffer and are parsed by a new loader each time.
    /// </summary>
    void OnRcvQuestStaticBinData(GameMsgBase msg)
    {
        GameMsg_S2C_SendQuestStaticBinData info = msg as GameMsg_S2C_SendQuestStaticBinData;
        CQuestDataLoader tmpLoader=new CQuestDataLoader();
        tmpLoader.LoadDataFromBuffer(info.m_szBinData);
    }
    /// <summary>
    /// Same flow as the quest static data handler, but through the loader for the newer quest
    /// format.
    /// </summary>
    void OnRcvQuestNewStaticBinData(GameMsgBase msg)
    {
        GameMsg_S2C_SendQuestNewStaticBinData info = msg as GameMsg_S2C_SendQuestNewStaticBinData;
        QuestNewDataLoader tmpLoader=new QuestNewDataLoader();
        tmpLoader.LoadDataFromBuffer(info.m_szBinData);
    }

    /// <summary>
    /// Passes the quest id, new state and target data to QuestData in one call.
    /// </summary>
    void OnQuestStateChanged(GameMsgBase msg)
    {
        GameMsg_S2C_QuestStateChange info=msg as GameMsg_S2C_QuestStateChange;
        QuestData.SetQuestState(info.m_nQuestID,info.m_nState,info.m_QuestTargetSend);
    }

    //被踢出工作
    void OnQuitStudio()
    {
        MainGame.maingame.StartCoroutine(StudioData.QuitStudio());
    }
    /// <summary>
    /// The soon-close warning only refreshes the remaining time. OnRenewSuc writes the same field
    /// after a renewal.
    /// </summary>
    void OnNotifyStudioSoonClose(GameMsgBase msg)
    {
        GameMsg_S2C_NotifyStudioSoonClose info = msg as GameMsg_S2C_NotifyStudioSoonClose;
        StudioData.m_StudioTimeRemain = info.m_Time;
        
    }

    /// <summary>
    /// Removing another player runs as a coroutine, so the removal may finish over several frames.
    /// </summary>
    void OnQuitStudioPlayer(GameMsgBase msg)
    {
        GameMsg_S2C_QuitStudioPlayer info = msg as GameMsg_S2C_QuitStudioPlayer;
        MainGame.maingame.StartCoroutine(StudioData.OutStudioPlayer( info.m_QuitPlayerId));
    }
    void OnChangeMovementSuc(GameMsgBase msg)
    {
        // Adds the unlocked group action id to the studio's owned list.
        GameMsg_S2C_ChangeMovementSuc info = msg as GameMsg_S2C_ChangeMovementSuc;
        StudioData.AddOwnedGroupAction(info.m_bMovementID);   
    }

    /// <summary>
    /// Builds the tips key from the shown prefix plus the error enum member name and shows the
    /// localized text in an OK box.
    /// </summary>
    void OnInViteeResponseFail(GameMsgBase msg)
    {
        GameMsg_S2C_InviteeStudioResponseFail info = msg as GameMsg_S2C_InviteeStudioResponseFail;
        StudioInviteeResponseError error = (StudioInviteeResponseError)info.m_ErrorType;
        string str="Stuido_InviteeResponseError_"+error.ToString();
        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(str));
    }

    /// <summary>
    /// Queues the invitation as a message-box entry of type UI_Studio_Invitee. The entry carries
    /// the room id, inviter id and inviter name, so accepting it later has what it needs.
    /// </summary>
    void OnInviteeStudioNotice(GameMsgBase msg)
    {
        GameMsg_S2C_InviteeStudioNotice info = (GameMsg_S2C_InviteeStudioNotice)msg;
        StudioInviteeData data = new StudioInviteeData();
        data.RoomID = info.m_nRoomID;
        data.RoleId = info.m_nInviterId;
        data.InviterName = info.m_strInviterName;

        MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.UI_Studio_Invitee, data,info.m_strInviterName);
    }

    /// <summary>
    /// Success reply to the local player's own state change. It stores the new state without any
    /// chat hint.
    /// </summary>
    void OnStudioChangeStateSuc(GameMsgBase msg)
    {
        GameMsg_S2C_StudioChangeStateSuc info = msg as GameMsg_S2C_StudioChangeStateSuc;
        StudioData.StudioState = (StudioState)info.m_StudioState;
    }
    /// <summary>
    /// State change pushed to everyone. Free posts the cancel-prepare hint and any other state
    /// posts the begin-prepare hint to the System chat channel.
    /// </summary>
    void OnNotifyChangeStudioState(GameMsgBase msg)
    {
        GameMsg_S2C_NotifyChangeStudioState info = msg as GameMsg_S2C_NotifyChangeStudioState;
        StudioData.StudioState = (StudioState)info.m_StudioState;

        string text = string.Empty;
        if (StudioData.StudioState == StudioState.Free)
        {
            text = "Studio_TipCancelPrepareStudio";
        }
        else
        {
            text = "Studio_TipBeginPrepareStudio";
        }
        AddChatHint(ChatChannel.System, SystemTips.GetTipsContent(text));

    }

    /// <summary>
    /// Updates one member's state by role id.
    /// </summary>
    void OnNotifyStudioPlayerState(GameMsgBase msg)
    {
        GameMsg_S2C_NotifyStudioPlayerState info = msg as GameMsg_S2C_NotifyStudioPlayerState;
        StudioData.UpdatePlayerState(info.m_nRoleID, info.m_nRoleState);
    }

    void OnRenewSuc(GameMsgBase msg)
    {
        GameMsg_S2C_StudioRenewSuc info = msg as GameMsg_S2C_StudioRenewSuc;
        StudioData.m_StudioTimeRemain = info.m_Time;
    }
    /// <summary>
    /// Adds a newly entered player to the studio data.
    /// </summary>
    void OnEnterStudioPlayer(GameMsgBase msg)
    {
        GameMsg_S2C_EnterStudioPlayer info = msg as GameMsg_S2C_EnterStudioPlayer;
        StudioData.EnterStudioPlayer(info.m_PlayerInfo);
    }
	#endregion
    #region 拼图
    /// <summary>
    /// Replaces the local puzzle data with the full server snapshot.
    /// </summary>
    void OnGetPuzzleData(GameMsgBase msg)
    {
        GameMsg_S2C_SyncPuzzleData info = (GameMsg_S2C_SyncPuzzleData)msg;
        PuzzleData.SerializePuzzleData(info);
    }
    /// <summary>
    /// Marks one piece of one puzzle as filled and records the completion time the server sent.
    /// </summary>
    void OnFillPuzzleSuc(GameMsgBase msg)
    {
        GameMsg_S2C_FillPuzzleSuc info = (GameMsg_S2C_FillPuzzleSuc)msg;
        PuzzleData.FillPuzzle(info.m_PuzzleID, info.m_PieceIndex, info.m_CompleteTime);
    }
    #endregion
    #region 玩乐厅

    /// <summary>
    /// For room type 2, the constellation lobby is destroyed before the room is stored. The room
    /// data is serialized before the switch coroutine starts, so the switch sees it.
    /// </summary>
    void OnEnterAmusementRoom(GameMsgBase msg)
    {
        GameMsg_S2C_RequestCreateAmusementRoomSuc info = (GameMsg_S2C_RequestCreateAmusementRoomSuc)msg;
        if (info.m_RoomInfo.m_RoomType == 2)
        {
            ConstellationLobbyData.DestroyConstellationLobby();
        }

        AmusementData.SerializeAmusementRoom(info.m_RoomInfo);
        MainGame.maingame.StartCoroutine(SwitchToAmusement());
    }

    /// <summary>
    /// Passes the quit type, the kicker id and the hall id to the quit coroutine.
    /// </summary>
    void OnQuitAmusementRoom(GameMsgBase msg)
    {
        GameMsg_S2C_QuitAmusementRoomSuc info = (GameMsg_S2C_QuitAmusementRoomSuc)msg;
        MainGame.maingame.StartCoroutine(AmusementData.QuitAmusementRoom(info.m_QuitType, info.m_KickerID, info.m_HallId));
    }

    void OnPlayerEnterAmusement(GameMsgBase msg)
    {
        GameMsg_S2C_EnterAmusementPlayer info = (GameMsg_S2C_EnterAmusementPlayer)msg;
        MainGame.maingame.StartCoroutine(AmusementData.EnterAmusementPlayer(info.m_PlayerInfo));
    }
    /// <summary>
    /// Item use state is cleared before the player is removed. A new host is promoted, with the
    /// room password, only when the server sends a non-zero host id.
    /// </summary>
    void OnPlayerQuitAmusement(GameMsgBase msg)
    {
        GameMsg_S2C_QuitAmusementPlayer info = (GameMsg_S2C_QuitAmusementPlayer)msg;
        AmusementData.RemoveItemUseState(info.m_QuitPlayerId);

        AmusementData.QuitAmusementPlayer(info.m_QuitPlayerId);
        if (info.m_NewHostId != 0)
        {
            AmusementData.PromoteNewHost(info.m_NewHostId, info.m_Passward);
        }
    }

    /// <summary>
    /// Applies the new name, password and password flag together.
    /// </summary>
    void OnChangeAmusementInfo(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeAmusementRoomInfoSuc info = (GameMsg_S2C_ChangeAmusementRoomInfoSuc)msg;
        AmusementData.ChangeAmusementRoomInfo(info.m_NewName, info.m_NewPwd, info.m_HasPwd);

    }

	/// <summary>
	/// The old host is dismissed before the new host is promoted, so the two steps never leave both
	/// players marked as host.
	/// </summary>
	void OnChangeAmusementHost(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeAmusementRoomHostSuc info = (GameMsg_S2C_ChangeAmusementRoomHostSuc)msg;
        AmusementData.DismissOldHost(info.m_OldHostID);
        AmusementData.PromoteNewHost(info.m_NewHostID, info.m_RoomPwd);
    }

	#region Invite
    /// <summary>
    /// Copies the room and inviter details, including VIP flag and level, into a message-box entry
    /// of type UI_AmusementInvite keyed by the inviter's name.
    /// </summary>
    void OnBeInvitedAmusement(GameMsgBase msg)
    {
        GameMsg_S2C_AmusementInviteNotice info = (GameMsg_S2C_AmusementInviteNotice)msg;
        AmusementInviteData data = new AmusementInviteData();
        data.m_RoomID = info.m_nRoomID;
        data.m_RoomName = info.m_strRoomName;
        data.m_RoleID = info.m_nInviterId;
        data.m_RoleName = info.m_strInviterName;
        data.m_IsVIP = info.m_bIsVIP;
        data.m_VIPLevel = info.m_nVIPLevel;
        MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.UI_AmusementInvite, data, info.m_strInviterName);
    }

    /// <summary>
    /// The server's error string is used directly as the tips key.
    /// </summary>
    void OnResponseInvitFail(GameMsgBase msg)
    {
        GameMsg_S2C_AmusementInviteResponseFail info = (GameMsg_S2C_AmusementInviteResponseFail)msg;
        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(info.m_strError));
    }
	#endregion
	
    /// <summary>
    /// Dispatches an amusement action by its type byte. For pose, stop pose, use item and stop
    /// item, the action is queued in m_ActionList while the room is still being created, and
    /// otherwise applied at once.
    /// </summary>
    void OnDoActionSuc(GameMsgBase msg)
    {
        GameMsg_S2C_DoAmusementActionSuc info = (GameMsg_S2C_DoAmusementActionSuc)msg;
        if (info.m_ActionType == (byte) AmuseActionType.UsePose)
        {
            AmusementActionParam_Pose al = (AmusementActionParam_Pose) info.m_Param;

            if (AmusementData.m_IsCreatingRoom)
            {
                AmusementData.m_ActionList.Add(al);
            }
            else
            {
                AmusementData.DoActionPose(al.m_RoleID, al.m_PoseAniID);
            }
        }
        else if (info.m_ActionType == (byte) AmuseActionType.StopPose)
        {
            AmusementActionParam_StopPose al = (AmusementActionParam_StopPose) info.m_Param;
            if (AmusementData.m_IsCreatingRoom)
            {
                AmusementData.m_ActionList.Add(al);
            }
            else
            {
                AmusementData.StopActionPose(al.m_RoleID);
            }
        }
		else if (info.m_ActionType == (byte)AmuseActionType.UseItem)
		{
            AmusementActionParam_UseItem al = (AmusementActionParam_UseItem)info.m_Param;
            // The item use state is recorded before the creation check, so it stays current even
            // while the action is only queued.
            AmusementData.RecordItemUseState(al.m_RoleID, al.m_ItemIndex);
			if(AmusementData.m_IsCreatingRoom)
			{
				AmusementData.m_ActionList.Add(al);
			}
			else
			{
				// The time egg cost list is applied only in the live path. Queued use-item actions
				// do not update it here.
				AmusementData.DoActionUseItem(al.m_RoleID,al.m_ItemIndex,al.m_PartnerType,al.m_Duration);
                TimeEggData.SerializeCost(al.mListCost);
			}
		}
		else if (info.m_ActionType == (byte)AmuseActionType.StopUseItem)
		{
			AmusementActionParam_StopUseItem al=(AmusementActionParam_StopUseItem)info.m_Param;
            // Cleared before the creation check for the same reason the use state is recorded
            // early.
            AmusementData.RemoveItemUseState(al.m_RoleID);
			if(AmusementData.m_IsCreatingRoom)
			{
				AmusementData.m_ActionList.Add(al);
			}
			else
			{
				AmusementData.StopActionUseItem(al.m_RoleID);
			}
		}
		else if (info.m_ActionType == (byte)AmuseActionType.GetRequest)
		{
			// A device request becomes a message-box entry of type UI_AmusementInviteDevice,
			// labelled with the requester's name.
			AmusementActionParam_GetRequest al=(AmusementActionParam_GetRequest)info.m_Param;
            MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.UI_AmusementInviteDevice, al, al.m_RoleName);
		}
        else if (info.m_ActionType == (byte)AmuseActionType.GetTimeEggGiftList)
        {
            AmusementActionParam_GetTimeEggGiftList al = (AmusementActionParam_GetTimeEggGiftList)info.m_Param;
            // Stores the gift list that can be attached to a time egg.
            TimeEggData.SerilaizeGift(al);
        }
        else if (info.m_ActionType == (byte)AmuseActionType.CommitTimeEggInfo)
        {
            AmusementActionParam_CommitTimeEggInfo al = (AmusementActionParam_CommitTimeEggInfo)info.m_Param;
        }
        else if (info.m_ActionType == (byte)AmuseActionType.CreateEgg)
        {
            // Egg creation plays only if another player shares the local player's item. Only the
            // first such player is checked, and the partner type is Lover when that player is the
            // local player's recorded couple, otherwise None.
            AmusementActionParam_CreateEgg al = (AmusementActionParam_CreateEgg)info.m_Param;
            List<uint> infos = AmusementData.GetOtherPlayerOnItem(AmusementData.m_MeItemIndex, AmusementData.m_MeInfo.m_RoleId);
            if (infos.Count > 0)
            {
                uint roleid = infos[0];
                AmusePartnerType patnertype = AmusePartnerType.None;
                if (CoupleData.m_MyCoupleInfo != null && CoupleData.m_MyCoupleInfo.m_CoupleRoleId == roleid)
                {
                    patnertype = AmusePartnerType.Lover;
                }
                // When the create animation ends, OnCreateTimeEggEnd sends a stop-use-item action.
                // If nobody shares the item, no animation plays and no stop is sent.
                AmusementData.DoActionChangeState(AmusementData.m_MeInfo.m_RoleId,AmusementData.m_MeItemIndex, (byte)patnertype, 0.0f, AmuseActionState.Create, OnCreateTimeEggEnd);
            }


        }
        else if (info.m_ActionType == (byte)AmuseActionType.OpenTimeEgg)
        {
            AmusementActionParam_OpenTimeEgg al = (AmusementActionParam_OpenTimeEgg)info.m_Param;
            // Only the player whose id matches m_nSelfID handles the open. Other clients ignore
            // this action here.
            if (NewPlayer.MainPlayer.RoleAttr.RoleID == al.m_nSelfID)
            {
                if (al.m_bOpenType == (byte)OpenEggType.OpenAlone)
                {
                    // Opening alone shows the reward at once. Opening together first plays the
                    // open animation with the partner, then passes al to OnShowTimeEggReward as
                    // the callback argument.
                    OnShowTimeEggReward(al);
                }
                else if (al.m_bOpenType == (byte)OpenEggType.Together)
                {
                    List<uint> infos = AmusementData.GetOtherPlayerOnItem(AmusementData.m_MeItemIndex, al.m_nSelfID);
                    if (infos.Count > 0)
                    {
                        uint roleid = infos[0];
                        AmusePartnerType patnertype = AmusePartnerType.None;
                        if (CoupleData.m_MyCoupleInfo != null && CoupleData.m_MyCoupleInfo.m_CoupleRoleId == roleid)
                        {
                            patnertype = AmusePartnerType.Lover;
                        }
                        AmusementData.DoActionChangeState(al.m_nSelfID,AmusementData.m_MeItemIndex, (byte)patnertype, 0.0f, AmuseActionState.Open, OnShowTimeEggReward, al);
                    }
                }
            }
        }

    }

    /// <summary>
    /// The argument is ignored. A new stop-use-item parameter with its default fields is sent,
    /// using the action type that the parameter object reports.
    /// </summary>
    void OnCreateTimeEggEnd(object o)
    {
        AmusementActionParam_StopUseItem info = new AmusementActionParam_StopUseItem();
        SendMsg(new GameMsg_C2S_DoAmusementAction { m_ActionType = info.ActionType, m_Param = info });
    }
    /// <summary>
    /// Shows either the egg's message window or the reward window. Any non-empty message text takes
    /// priority over the reward window.
    /// </summary>
    void OnShowTimeEggReward(object o)
    {
        AmusementActionParam_OpenTimeEgg info = (AmusementActionParam_OpenTimeEgg)o;
        if (info.m_strWords.Length > 0)
        {
            UIMgr.ShowUISync(UIFlag.UI_TimeEggMessage,info);
        }
        else
        {
            TimeEggRewardWndParam param = new TimeEggRewardWndParam();
            if (info != null)
            {
                param.m_type = (OpenEggType)info.m_bOpenType;
                param.m_str = info.m_strPartnerName;
                // The displayed money is the sum of both money rewards. For example, extra 50 plus
                // fixed 100 shows 150.
                param.m_money = info.m_nExtraMoneyReward + info.m_nFixedMoneyReward;
                param.m_CoupleId = info.m_nPartnerID;
                // Fixed rewards are added before extra rewards into one list. Gift rewards go into
                // the separate extra-rewards list.
                for (int i = 0; i < info.m_listFixedReward.Count; i++)
                {
                    param.m_rewards.Add(info.m_listFixedReward[i]);
                }
                for (int i = 0; i < info.m_listExtraReward.Count; i++)
                {
                    param.m_rewards.Add(info.m_listExtraReward[i]);
                }
                for (int i = 0; i < info.m_listGiftReward.Count; i++)
                {
                    param.m_extraRewards.Add(info.m_listGiftReward[i]);
                }
            }
            UIMgr.ShowUISync(UIFlag.UI_TimeEggReward, param);
        }
     
    }

	/// <summary>
	/// While the room is being created, events are kept per event id, and a repeated id overwrites
	/// the earlier parameter, so only the latest one survives. Otherwise the event is forwarded to
	/// the current scene. If there is no scene, it is dropped.
	/// </summary>
	void OnAmusementEvent(GameMsgBase msg)
    {
        GameMsg_S2C_AmusementEventNotic info = (GameMsg_S2C_AmusementEventNotic)msg;
        if (AmusementData.m_IsCreatingRoom)
        {
            if (AmusementData.m_EventDic.ContainsKey(info.m_EventID))
            {
                AmusementData.m_EventDic[info.m_EventID] = info.m_Param;
            }
            else
            {
                AmusementData.m_EventDic.Add(info.m_EventID, info.m_Param);
            }
        }
        else if (CSceneBehaviour.Current != null)
        {
            // Unity SendMessage looks up a method named SetAmusementEvent on the scene object.
            // DontRequireReceiver keeps a missing method from logging an error.
            CSceneBehaviour.Current.SendMessage("SetAmusementEvent", info.m_Param, SendMessageOptions.DontRequireReceiver);
        }
    }
	#endregion
    #region Recruit
     /// <summary>
     /// On success, a fixed invitee reward tip is shown. The message fields are not read.
     /// </summary>
     void OnBindInvitationInfoSuc(GameMsgBase bMsg)
    {
        GameMsg_S2C_BindInvitationCodeSuc info = (GameMsg_S2C_BindInvitationCodeSuc)bMsg;
        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Recruit_InviteeRewardContent"));
    }
    
    void OnBindInvitationInfoFail(GameMsgBase bMsg)
    {
        GameMsg_S2C_BindInvitationCodeFail info = (GameMsg_S2C_BindInvitationCodeFail)bMsg;
        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(info.m_strError));
    }

    /// <summary>
    /// Stores the recruit info before opening UI_Recruit, so the window reads current data.
    /// </summary>
    void OnGetInvitationInfoSuc(GameMsgBase bMsg)
    {
        GameMsg_S2C_GetInvitationInviterInfoSuc info = (GameMsg_S2C_GetInvitationInviterInfoSuc)bMsg;
        RecruitData.SerializableRecruit(info);
        UIMgr.ShowUISync(UIFlag.UI_Recruit);

    }

    void OnGetInvitationInfoFail(GameMsgBase bMsg)
    {
        GameMsg_S2C_GetInvitationInviterInfoFail info = (GameMsg_S2C_GetInvitationInviterInfoFail)bMsg;
        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(info.m_strError));

    }

    /// <summary>
    /// Marks the reward at the given type and level as HaveReward, then shows the accumulate tip
    /// or, for any other type, the cycle tip. The m_Cmulation value is placed in the second
    /// argument slot of either tip.
    /// </summary>
    void OnGetInvitationRewardSuc(GameMsgBase bMsg)
    {
        GameMsg_S2C_GetInvitationInviterRewardSuc info = (GameMsg_S2C_GetInvitationInviterRewardSuc)bMsg;

        RecruitRewardType type = (RecruitRewardType)info.m_nType;
        RecruitData.UpdateRewardInfo(type, info.m_nLevel, RecruitRewardFlag.HaveReward);
        if (type == RecruitRewardType.Acclumulate)
        {
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Recruit_InviteRewardContent_Accumulate",new string[]{string.Empty,info.m_Cmulation.ToString()}));
        }
        else
        {
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Recruit_InviteRewardContent_Cycle",new string[]{string.Empty,info.m_Cmulation.ToString()}));
        }
    }

    void OnGetInvitationRewardFail(GameMsgBase bMsg)
    {
        GameMsg_S2C_GetInvitationInviterRewardFail info = (GameMsg_S2C_GetInvitationInviterRewardFail)bMsg;
        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(info.m_strError));

    }
    #endregion
    #region 百度update
    /// <summary>
    /// Asks the player whether to download the full package, showing its size in the prompt. Only
    /// the Yes path starts the download.
    /// </summary>
    void OnUpgradeInstanller(GameMsgBase msg)
    {
        GameExitControl.ShowYesNoBox(SystemTips.GetTipsContent("UpdateResource_DownTips", new string[] { string.Empty, GlobalValue.PackageSize }),OnDownPackageCallBk);
    }

    void OnDownPackageCallBk()
    {
        GlobalFunc.ShowDownloadPackage();
    }
    #endregion

    /// <summary>
    /// Adds every blacklist entry in order, then sets hasRecBlackData, so the flag is set only
    /// after all entries are stored.
    /// </summary>
    void OnGetBlackList(GameMsgBase msg)
    {
        GameMsg_S2C_BlackList info = msg as GameMsg_S2C_BlackList;
        for(int i=0;i<info.m_BlackList.Count;i++)
        {
            FriendData.AddBlackList(info.m_BlackList[i]);
        }

        hasRecBlackData = true;
    }
    /// <summary>
    /// Group data must wait for the main player, so the work is deferred to a coroutine that holds
    /// the message until then.
    /// </summary>
    void OnGetMyDanceGroupInfo(GameMsgBase msg)
    {
        GameMsg_S2C_DanceGroupInfo info = msg as GameMsg_S2C_DanceGroupInfo;
        MainGame.maingame.StartCoroutine(_InitMyDanceGroupInfo(info));
    }


    #region DancegroupActivity 
    /// <summary>
    /// Each of these handlers passes the whole message to MyDanceGroupData for parsing.
    /// </summary>
    void OnSelectDanceGroupTuanhui(GameMsgBase msg)
    {
        MyDanceGroupData.SerializeDanceGroupTuanhuiLockState(msg);
    }
    void OnUnlockDanceGroupTuanhui(GameMsgBase msg)
    {
        MyDanceGroupData.SerializeDanceGroupTuanhuiUnlock(msg);
    }
    void OnDanceGroupActivityStarGetInfo(GameMsgBase msg)
    {
        MyDanceGroupData.SerializeDanceGroupActivityInfo(msg);
    }

    void OnDanceGroupAcitivityAddPower(GameMsgBase msg)
    {
        MyDanceGroupData.SerializeDanceGroupActivityAddPower(msg);
    }

    /// <summary>
    /// Overwrites only the star level and current power of the stored activity info.
    /// </summary>
    void DanceGroupActivityAddPowerNotify(GameMsgBase msg)
    {
        GameMsg_S2C_DanceGroupActivityStarAddPowerNotify info = (GameMsg_S2C_DanceGroupActivityStarAddPowerNotify)msg;
        MyDanceGroupData.m_activityInfo.m_nStarLevel = info.m_nStarLevel;
        MyDanceGroupData.m_activityInfo.m_nCurrentPowerValue = info.m_nCurrentValue;
    }

    /// <summary>
    /// Appends the opened star level to the opened-packet list. A level that is already present is
    /// added again.
    /// </summary>
    void DanceGroupActivityStarOpenPacketResult(GameMsgBase msg)
    {
        GameMsg_S2C_DanceGroupActivityStarOpenPacketResult info = (GameMsg_S2C_DanceGroupActivityStarOpenPacketResult)msg;
        MyDanceGroupData.m_activityInfo.m_openPacketList.Add(info.m_nStarLevel);
    }

    /// <summary>
    /// Replaces the stored records with the server's list. The day-change notice below reuses the
    /// same replacement.
    /// </summary>
    void DanceGroupGetRecordsResult(GameMsgBase msg)
    {
        GameMsg_S2C_DanceGroupGetRecrodsResult info = (GameMsg_S2C_DanceGroupGetRecrodsResult)msg;
        MyDanceGroupData.SerializeDanceGroupRecords(info.m_recordList);
    }

    void DanceGroupAddRecordsNotify(GameMsgBase msg)
    {
        MyDanceGroupData.AddRecord(msg);
    }
    void DanceGroupChangeDayNotify(GameMsgBase msg)
    {
        GameMsg_S2C_DanceGroupChangeDayNotify info = (GameMsg_S2C_DanceGroupChangeDayNotify)msg;
        MyDanceGroupData.SerializeDanceGroupRecords(info.m_recordList);
    }
    #endregion 

    /// <summary>
    /// Polls once per frame until NewPlayer.MainPlayer exists, then stores the group data and sets
    /// hasRecMyDanceGroupData. If the main player never appears, the coroutine keeps waiting.
    /// </summary>
    IEnumerator _InitMyDanceGroupInfo(GameMsg_S2C_DanceGroupInfo msg)
    {
        while (NewPlayer.MainPlayer == null)
        {
            yield return null;
        }
        MyDanceGroupData.SerializeMyDanceGroup(msg);
        hasRecMyDanceGroupData = true;

    }
    /// <summary>
    /// After the full package downloads, it logs the "SmallToBig" analytics event, resets the
    /// package type to Invalid, and logs out.
    /// </summary>
    void OnPackageDownloaded()
    {
        MobclickAgent.onEvent("SmallToBig");
        GlobalValue.s_PackageType = Package_Type.Invalid;
        OnMessageLogout();
    }
    void OnFresherRewardSuc(GameMsgBase msg)
    {
        GameMsg_S2C_GetFresherRewardSuc message = msg as GameMsg_S2C_GetFresherRewardSuc;
        AllActivityData.m_FresherRewardDataInfo.UpdateInfo(message.m_nID);
    }
    /// <summary>
    /// Opens the reward window with the all-sign reward's money and items only when that reward
    /// exists. Otherwise nothing is shown.
    /// </summary>
    void OnFresherAllSignReward(GameMsgBase msg)
    {
        FresherRewardInfo info = AllActivityData.m_FresherRewardDataInfo.GetAllSignReward();
        if (info != null)
        {
            RewardWndParam param = new RewardWndParam();
            param.m_type = RewardWndType.FresherReward;
            param.m_money = info.mMoney;
            param.m_rewards = info.m_ListItem;
            UIMgr.ShowUISync(UIFlag.UI_Reward, param);
        }
    }
    /// <summary>
    /// Unrewarded quest and unread mail counts are copied straight into their data holders.
    /// </summary>
    void OnUpdateQuestCount(GameMsgBase msg)
    {
        GameMsg_S2C_UnRewardQuest info = msg as GameMsg_S2C_UnRewardQuest;
        QuestData.UpdateNewQuestCount(info.m_nQuestCount);
    }
    void OnUpdateMailCount(GameMsgBase msg)
    {
        GameMsg_S2C_UnReadMail info = msg as GameMsg_S2C_UnReadMail;
        MailData.UpdateNewMailCount(info.m_nMailCount);
    }

    #region 玩乐直播
    /// <summary>
    /// Performers and audience members both enter through RoomData.LiveRoomEnterPlayer.
    /// </summary>
    void OnLiveRoomEnterPlayer(GameMsgBase msg)
    {
        GameMsg_S2C_LiveRoomEnterPlayer info = msg as GameMsg_S2C_LiveRoomEnterPlayer;
        RoomData.LiveRoomEnterPlayer(info.m_PlayerInfo);
    }
    void OnLiveRoomEnterAudience(GameMsgBase msg)
    {
        GameMsg_S2C_LiveRoomEnterAudience info = msg as GameMsg_S2C_LiveRoomEnterAudience;
        RoomData.LiveRoomEnterPlayer(info.m_PlayerInfo);
    }

    /// <summary>
    /// If the quitting role is the local player, it starts the room quit with the quit type,
    /// destination and kicker id, then unloads the VIP enter effect. Any other role is removed by
    /// room role type and position.
    /// </summary>
    void OnQuitLiveRoom(GameMsgBase msg)
    {
        GameMsg_S2C_QuitLiveRoomSuc info = (GameMsg_S2C_QuitLiveRoomSuc)msg;
        if (NewPlayer.MainPlayer.RoleAttr.RoleID == info.m_nRoleID)
        {
            MainGame.maingame.StartCoroutine(QuitFromRoom((RoomQuitType)info.m_nQuitType, (RoomQuitTo)info.m_bQuitTo, info.m_nKickRoleID));
            NewPlayer.MainPlayer.UnloadVIPEnterRoomEffect();
        }
        else
        {
            RoomData.LiveRoomQuitPlayer((RoleRoomType)info.m_RoleRoomType, info.m_nRolePos, info.m_nRoleID);
        }
    }
    /// <summary>
    /// The default-cloth flag changes only when the reply's error text is empty. Otherwise the old
    /// setting stays.
    /// </summary>
    void OnSetDefaultCloth(GameMsgBase msg)
    {
        GameMsg_S2C_SetDefaultClothStateRes info = msg as GameMsg_S2C_SetDefaultClothStateRes;
        if (info.m_strError == string.Empty)
        {
            RoomData.UseDefaultCloth = info.m_bUseDefaultCloth;
        }


    }

    void OnCloseLiveRoomSuc(GameMsgBase msg)
    {
        RoomData.RoomStatus = LiveRoomStatus.Ending;
    }
    /// <summary>
    /// Replaces the dancer and audience lists and updates the local player's role type and operator
    /// flag in one call.
    /// </summary>
    void OnUpdateLiveRoomDancer(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateLiveRoomDancerSuc info = msg as GameMsg_S2C_UpdateLiveRoomDancerSuc;
        RoomData.UpdateLiveRoomPlayer(info.mDancerList, (RoleRoomType)info.mSelfRoomType, info.mIsOperator, info.mAudienceList);
    }

    /// <summary>
    /// The anti-addiction text is posted to System chat as sent, with no tips lookup.
    /// </summary>
    void OnAntiAddictionTip(GameMsgBase msg)
    {
        GameMsg_S2C_AntiAddictionTip info = msg as GameMsg_S2C_AntiAddictionTip;
        AddChatHint(ChatChannel.System, info.m_strTipText);
    }
    /// <summary>
    /// Parses a "&amp;@&amp;"-separated string from the Java side, dropping empty pieces. At least
    /// two pieces are required, but only the first is read. For example, "1&amp;@&amp;x" stores
    /// adult 1 and sends it to the server. A first piece that does not parse as a byte (0 to 255)
    /// changes nothing.
    /// </summary>
    void OnAntiAddictionJavaInvoke(string str)
    {
        string[] tmp = str.Split(new string[] { "&@&" }, StringSplitOptions.RemoveEmptyEntries);
        if (tmp.Length >= 2)
        {
            byte adult = 0;
            if (byte.TryParse(tmp[0], out adult))
            {
                ThirdData.Adult = adult;
                SendMsg(new GameMsg_C2S_SynAdult { m_nAdult = adult });
            }

        }
    }

    void OnGetMyAuditionScore(GameMsgBase msg)
    {
        GameMsg_S2C_GetMyAuditionScore info = msg as GameMsg_S2C_GetMyAuditionScore;
        RoomData.UpdateMyAuditionScore(info.m_Score, info.m_ScoreRefreshTime);
    }

    void OnUpdateVoteStateSuc(GameMsgBase msg)
    {
        GameMsg_S2C_OpenVoteSuc info = msg as GameMsg_S2C_OpenVoteSuc;
        RoomData.UpdateVoteState(info.m_OpenVote);
    }

    /// <summary>
    /// The room is serialized, audition mode is set and the room is prepared before the lobby
    /// transition starts. The transition runs only when the live lobby controller exists.
    /// </summary>
    void OnLiveLobbyAutoMatch(GameMsgBase msg)
    {
        GameMsg_S2C_LiveRoomPrepareAudition info = msg as GameMsg_S2C_LiveRoomPrepareAudition;
        RoomData.Serialize(info.m_RoomInfo);
        RoomData.InAuditionMode = true;
        RoomData.PrepareRoom(true, info.m_nPlayScene, info.m_nPlayMusic, (SongMode)info.m_nPlayMode, (SongLevel)info.m_nPlayLevel, info.m_strCheckKey);

        if (LiveLobbyUI_Ctrl.liveLobbycontrol != null)
        {
            MainGame.maingame.StartCoroutine(LiveLobbyUI_Ctrl.liveLobbycontrol.LiveLobbyToMatch(info.m_szStage));
        }
    }

    /// <summary>
    /// Stores the total audition score together with the per-entry scores.
    /// </summary>
    void OnSyncMyAuditionScore(GameMsgBase msg)
    {
        GameMsg_S2C_SyncMyAuditionScore info = msg as GameMsg_S2C_SyncMyAuditionScore;
        RoomData.SyncAuditionScore(info.m_TotalScore, info.m_PerScore);
    }

    /// <summary>
    /// Replaces the dancers' hot-value info.
    /// </summary>
    void OnDancerVoteInfo(GameMsgBase msg)
    {
        GameMsg_S2C_DancerVoteInfo info = msg as GameMsg_S2C_DancerVoteInfo;
        RoomData.SyncDancerHotInfo(info.m_ListPlayerHotInfo);
    }
    #endregion

    #region HeartBeat
    /// <summary>
    /// Stores the team pairing the server sent when partner selection ended.
    /// </summary>
    void OnSetHeartBeatTeam(GameMsgBase msg)
    {
        GameMsg_S2C_EndToSelectPartner info=(GameMsg_S2C_EndToSelectPartner)msg;
        RoomData.SetHeartBeatTeamInfo(info.m_HBTeamInfo);
    }
    /// <summary>
    /// Applies each mark entry one at a time, in the order received.
    /// </summary>
    void OnSetHeartBeatMark(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateHeartBeatMark info=(GameMsg_S2C_UpdateHeartBeatMark)msg;
        foreach (var v in info.m_HeartBeatMarkInfo)
        {
            RoomData.SetHeartBeatMark(v);
        }
    }
    #endregion
}
