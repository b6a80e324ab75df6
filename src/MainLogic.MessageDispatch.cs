/*
 * Binds server message types to handler methods of MainLogic, and adds two small entry points
 * beside that table. _RegNetMsg goes feature by feature, passing each GameMsgType constant, or in
 * three places a bare number, to NetObserver.AddNetMsgProcessor together with a method of this
 * class. No handler listed here is bound until that method has run. OnProcessMsg hands any message
 * object it receives to NetMsgMap.DispatchNetMsg without looking at it. OnPressEsc is static and
 * needs no MainLogic instance: on some platforms it passes the Escape press to the platform layer,
 * and elsewhere it asks the player to confirm in a yes/no box.
 */
using UnityEngine;
using HutongGames.PlayMaker;

/// <summary>
/// 游戏主Network消息分发管理
/// </summary>
public partial class MainLogic : NetMonoBehaviour
{
    /// <summary>
    /// Builds the whole message table in one pass. Each call pairs one type code with one handler
    /// method, so a message type with no line here reaches none of these handlers through
    /// NetObserver. Success and failure replies to the same request are separate types. Both must
    /// be listed if both are to be handled. Nothing in this file removes these registrations.
    /// </summary>
    private void _RegNetMsg()
    {
        // The first lines bind disconnect and connection results. They are followed by the replies
        // to role creation and role query. Each reply type has its own handler rather than one
        // shared handler.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Disconnect, OnDisconnect);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_ConnectionRes, OnConnected);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_CreateRoleRes, OnCreateRole);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_RequireRoleRes, OnRequireRole);
        // The handler name does not echo the type name here. When tracing this notice, search by
        // the OP_BeLoginedNotice constant rather than by OnBeAskedFor.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_BeLoginedNotice, OnBeAskedFor);
        // The incoming heartbeat request is only routed here. Any reply is the job of
        // OnHeartBeatRequest, since this method sends nothing.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_HeartBeatRequest, OnHeartBeatRequest);
        // The Pt, PtBind, money and role attribute notices each map to their own refresh handler.
        // Another notice of this kind needs its own line, because each call binds exactly one type
        // to one handler.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifyRolePtInfo, OnRefreshPt);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifyRolePtBindInfo, OnRefreshPtBind);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_RefreshMoneyInfoNotify, OnRefreshMoney);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotityRoleAttr, OnRefreshChange);
        /*
         * 房间
         */
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_CreateAudRoomRes, OnCreateRoom);
        // Auto match, quit, prepare, start and end are separate room types with one handler each.
        // The stages of a room are therefore handled by different methods, not by one switch.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_AutoMatchSucRes, OnAutoMatch);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_QuitRoomNotify, OnQuitRoom);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_StateRoomPreNotify, OnPrepareRoom);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Notify_Room_Start, OnStartRoom);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Notify_State_End, OnEndRoom);
        //玩家相关信息
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Enter_Room_Notify, OnEnterPlayer);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Notify_RoomPlQuit, OnQuitPlayer);
        // There are three distinct quit types: the room quit notice goes to OnQuitRoom, the
        // per-player notice to OnQuitPlayer, and OP_QuitRoomSuccess to OnQuitMany. Keep them apart
        // when editing.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_QuitRoomSuccess, OnQuitMany);
        //音乐相关信息
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_SetRoomInfoSuccNotify, OnChangeRoomInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_MusicSelectNotify, OnChangeMusicInfo);
        // OP_Notify_RoomPlZhushou and the state update notice change different parts of a player's
        // room entry. They go to OnChangeRoleType and OnChangeRoleState.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Notify_RoomPlZhushou, OnChangeRoleType);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_UpdateStatesNotify, OnChangeRoleState);
        // The type name and the handler name differ here. OnChangeRoomPosState handles the room
        // block info notice.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_MuiltRoomBlockinfoNotify, OnChangeRoomPosState);

        // Host change in a normal room is handled on its own line. The playground has a separate
        // host notice further down.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_SetHostSuccess, OnSetHostSuc);


        // The switch line result has a single handler, and no failure type is registered beside it
        // in this method.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Get_Switch_LineRes, OnGetSwitchLineRes);
        /*
         * 团队赛相关
         * */
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_SwitchRoomTeamModeSuc, OnSwitchRoomTeamModeSuc);
        // Team info arrives at two levels: one role's team data and the whole room's team data.
        // The two levels go to different handlers, so an edit to the team format may need both
        // handlers changed.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_JoinRoomTeamSuc, OnJoinRoomTeamSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_UpdateRoleRoomTeamInfoNotify, OnUpdateRoleRoomTeamInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_UpdateWholeRoomTeamInfoNotify, OnUpdateWholeRoomTeamInfo);
        /*好友相关*/
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_AcceptFriendRes, OnAcceptFriendSuc);
        // From here the friend features mostly come as Suc/Fail pairs. Each half of a pair is a
        // different type bound to a different handler.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_AcceptFriendFail, OnAcceptFriendFail);

        // This notice is bound separately from the accept result above. OnNotityHasBeenAcceptedMsg
        // is reached by its own type, not by OP_AcceptFriendRes.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotityHasBeenAcceptedMsg, OnNotityHasBeenAcceptedMsg);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_BlackListAddSucRes, OnBlackListAddSucc);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_BlackListAddFailRes, OnBlackListAddFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_BlackListRemoveSucRes, OnBlackFriendRemoveSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_BlackListRemoveFailRes, OnBlackFriendRemoveFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifyUpdateFriendInfo, OnUpdateFriendInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_FriendRemoveSucRes, OnFriendRemoveSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_FriendRemoveFailRes, OnFriendRemoveFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_FriendApplicationNotify, OnFriendApplicationResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_FriendRefuseSucRes, OnFriendRefuseSucc);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_FriendRefuseFailRes, OnFriendRefuseFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_GetfriendOnLineRes, GetFriendOnLineInfoResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_SendFriendApplySucRes, OnSendFriendApplySuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_SendFriendApplyFailRes, OnSendFriendApplyFail);
        // There are two different blacklist-add failure types: OP_BlackListAddFailRes goes to
        // OnBlackListAddFail and OP_BlackListAddFailNotify goes to OnBlackFriendAddFail. The
        // handler names are close, so check which type a change belongs to.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_BlackListAddFailNotify, OnBlackFriendAddFail);
        // These two notices concern removals started elsewhere. They get their own handlers, apart
        // from the Suc/Fail replies to removals requested by this client.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifyFriendRemove, OnOtherFriendRemove);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifyBlackRemove, OnOtherBlackRemove);
        // The temporary player add and blacklist online queries follow the same Suc/Fail pairing
        // as the friend lines above.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_AddTempPlSucRes, OnTempPlayerSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_AddTempPlFailRes, OnTempPlayerFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_GetBlacklistOnlineSucRes, OnGetBlackListOnLineSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_GetBlacklistOnlineFailRes, OnGetBlackListOnLineFail);

        NetObserver.AddNetMsgProcessor(GameMsgType.OP_RoleOnlineGetAnnounceNotify, OnGetNewAnnounce);

        // mail
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Notify_MailBox, OnGetMailBox);
        // The mailbox notice and the single-mail query result are bound here. The mail count
        // notice is registered much later, under its own heading.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_QueryMailInfoRet, OnGetMailInfo);

        //world message 
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifyChat, OnRecvChat);
        // World chat and whispers are separate types with separate handlers. A change to the chat
        // format may need both updated.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifyWhisperChat, OnRecvWhisper);

        /*
         * 签到
         */
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_CheckInSystem_GetCheckInInfo, OnGetCheckinInfo);
        // Check-in, re-check-in and reward replies each go to their own handler after the info
        // query result.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_CheckInSystem_Do, OnGetSigninRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_CheckInSystem_ReDo, OnGetReSigninRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_CheckInSystem_GetReward, OnGetRewardRes);

        /*
         * 道具
         * */
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_GetGoodsResult, OnGetGoodsResult);
        // A single-goods result and an all-goods result are different types with different
        // handlers.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_GetAllGoods, OnGetAllGoodsResult);

        /*
         * 每日任务
         * */
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_TaskList, OnMsgGetQuestList);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_AcceptTask, OnAcceptQuestResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_FinishTask, OnGetQuestRewardResult);
        // Quest static bin data arrives through two types. The response uses the OPID_ prefix, and
        // the inactive quest notice goes to OnRcvQuestNewStaticBinData.
        NetObserver.AddNetMsgProcessor(GameMsgType.OPID_RES_QUEST_STATICBIN_DATA, OnRcvQuestStaticBinData);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifyRcvInactiveQuest, OnRcvQuestNewStaticBinData);
        // The quest state change notice is bound here. The quest count notice is bound separately
        // under its own heading near the end.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Notify_QuestStateChanged, OnQuestStateChanged);

        // These miscellaneous types have no shared heading: other player info, the first-charge
        // gift notice and the mall reminder.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Class_s_otherroleinfo, OnGetOtherPlayerInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifyFinFirstChargeGift, OnFinishFirstRecharge);

        NetObserver.AddNetMsgProcessor(GameMsgType.OP_RemindEnterMall, OnEnterMallRemaind);

        // The online time query reply and the broadcast of all online time info go to different
        // handlers. The extra exp notice follows them.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_QueryOnlineTimeAwardRes, OnGetOnlineTimeInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Dispatch_AllOnlineTimeInfo, OnUpdateOnlineTimeInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_UpdateExtraExpInfoNtf, OnUpdateExtraExpInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_InviteRequestNotify, OnInviteeNotice);
        // Invitation requests and invitation response failures are bound as two types with two
        // handlers.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_InviteResponseFailNotify, OnInviteeFail);

        //新手教程        
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Ans_UploadTeachGuideProceSucc, CompleteTeachGuideSuc);
        // Teach guide and procedure guide uploads each report success through their own type. Only
        // success types are registered for them here.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Ans_UploadProcedureGuideProceSucc, CompleteProcGuideSuc);

        // The box reminder result is routed to OnSimulateBoxItem.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_RemindBoxRet, OnSimulateBoxItem);

        /*
         * 舞团相关
         */
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_GetMyDanceGroupRes, GetMyDanceGroup);
        // The dance group lines bind replies, such as entering, quitting, upgrading and renaming,
        // alongside notices that add, update or remove members and applicants.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_EnterDanceGroupRes, EnterDanceGroup);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_KickOutMemberNotify, DanceGroupKickOut);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_QuitDanceGroupRes, QuitDanceGroupRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifyRemoveDanceGroup, DanceGroupRemoved);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifyUpdateDanceGroupProperty, UpdateMyDanceGroupInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifyAddDanceGroupMember, AddMyDanceGroupMember);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifyUpdateDanceGroupMember, UpdateMyDanceGroupMember);
        // Member and applicant notices are split into add, update and remove types. A change to
        // member data may touch several of these handlers.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifyRemoveDanceGroupMember, RemoveMyDanceGroupMember);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifyUpdateApplyMember, UpdateApplyMember);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifyRemoveApplyMember, RemoveApplyMember);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_DanceGroupUpgradeRes, DanceGroupUpgrade);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_DanceGroupChangeNameRes, OnChangeNameRes);
        // Announcement and profile updates are separate types with separate handlers.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_DanceGroupUpdateAnnounce, UpdateDanceGroupAnnounce);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_DanceGroupUpdateProfile, UpdateDanceGroupProfile);
        /*
        * 活动相关
        */
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Get_HourlyBasisRewardRes, OnGetHourlyBasisReward);
        // Activity rewards are bound here: hourly, level-up, charge and item rewards, plus the
        // all-activity data reply and the charge total change notice.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Get_LevelUpRewardRes, OnGetLevelUpReward);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_GetActiveRes, OnGetAllActiveData);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_ChargeReward_GetReward_s, OnGetChargeRewardSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_ChargeReward_TotalChanged_s, OnChangeChargeGroundTotal);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_ItemReward_GetReward_s, OnGetItemRewardSuc);

        /*
         * 情侣
         */
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_GetCoupleApplyNotify, OnGetCoupleApply);
        // A couple application notice and the reply to it are separate types.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_GetCoupleApplyReplyNotify, OnGetCoupleReply);
        // Two types share one handler: the kicked-out notice and the couple-removed notice both go
        // to NotifyBeSeparated. That handler must accept either message, and changing it affects
        // both paths.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Ntf_BekickedOutOfCoupleRes, NotifyBeSeparated);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Ntf_CoupleRemoved, NotifyBeSeparated);
        // Intimacy, title and name changes of a couple each refresh through their own handler.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Ntf_CoupleIntimacyChanged, RefreshCoupleIntimacy);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Ntf_CoupleTitleChanged, RefreshCoupleTitle);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Ntf_CoupleNameChanged, RefreshCoupleName);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_WeddingRoomInfoCoupleRes, PerpareWeddingRemind);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Ntf_WeddingRoomStartWedding, StartWedding);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_EnterWeddingRoomRes, EnterWeddingRoom);
        // This binding uses the bare number 5416 rather than a named GameMsgType constant.
        // Renaming or renumbering the constants will not move it, so it has to be kept in step by
        // hand.
        NetObserver.AddNetMsgProcessor(5416, QuitWeddingRoom);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Ntf_AddWeddingRoomPlayer, EnterWeddingPlayer);
        // This constant carries an SC_ prefix, unlike the OP_ constants around it, and its value
        // is still passed the same way.
        NetObserver.AddNetMsgProcessor(GameMsgType.SC_QuitWeddingPlayer, QuitWeddingPlayer);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Ntf_BeKickOutWeddingRoom, KickWeddingPlayerSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Ntf_ChangeWeddingRoomPass, ChangeWeddingRoomPwd);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_SetWeddingRoomPlayerTypeRes, SetWeddingPlayerType);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Ntf_WeddingRoomPlayerTypeChange, ChangeWeddingPlayerType);
        // The wedding room lines bind password, player type and room state changes as separate
        // types. A player type change has both a reply type and a notice type, with different
        // handlers.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Ntf_ChangeWeddingRoomState, WeddingRoomStateChange);
        /*
         * 格子系统
         */
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_PlayerMoveRes, OnPlayerMoveResult);
        // The group under the grid system heading also binds movement, box and package results,
        // level awards, VIP, room-end rewards and festival replies.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_PlayerMoveTypeRes, OnPlayerMoveTypeResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_OpenBoxRes, OnOpenBoxResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_OpenPackageRes, OnOpenPackageResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_RcvLvAward, OnLevelUpReward);
        // VIP info is bound twice, under different types: MSG_UPDATE_VIP_INFO goes to
        // OnUpdateVIPInfo here, and the bare number 6159 goes to OnNotifyRoleVIPInfoChanged below.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_UPDATE_VIP_INFO, OnUpdateVIPInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_RcvRoomRewards, OnGetRoomEndReward);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_GetFestivalFreeGiftRes, OnGetFestivalFreeGift);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_GetMyWishInfoRes, OnGetFestivalWish);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_GetMyBlessInfoRes, OnGetFestivalBless);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_GetMyGiftInfoRes, OnGetFestivalGift);
        // Wish, bless and gift queries each have their own reply type. Sending a wish returns a
        // further type that goes to OnGetNextWishInfo.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_SendWishRes, OnGetNextWishInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Ntf_ActivityExtraData, OnGetActivityExtraDataSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_AcceptCollectGiftRes, OnGetBlessRewardSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_GetMyGiftFriendDoActionRes, OnGetBlessFromFriend);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_RecciveGiftThanksRes, OnGetBlessFriendReward);
        // Only the failure type of an equipment change is bound in this method.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_ChangeEquipItemResFail, OnChangeEquipItemFail);
        // This line is the second bare-number binding. Like 5416, it will not follow changes to
        // the named constants.
        NetObserver.AddNetMsgProcessor(6159, OnNotifyRoleVIPInfoChanged);

        /*
         * 工作室
         */
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Class_s_ZhushouRoomEnter_Suc_c, OnEnterStudioSuc);
        // Studio enter and quit successes, state changes, timestamp failure, the last-minute
        // notice and invitation results each map to their own handler.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Class_s_ZhushouRoomQuit_Suc_c, OnQuitStudioSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Class_s_ZhushouGetTimestampFailed_c, OnStudioCloseNotification);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Class_s_OnInvitedMsgArrvied_c, OnInviteeStudioNotice);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Class_s_ZhushouRoomChangeState_Suc_c, OnStudioChangeStateSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Class_s_ZhushouRoomChangeState_Notify_c, OnNotifyChangeStudioState);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Class_s_ZhushouRoomSellState_Notify_c, OnNotifyStudioPlayerState);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Class_s_ZhushouRoomLastMinute_PreQuit_c, OnNotifyStudioSoonClose);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Class_s_ZhushouRoomQuit_Notify_c, OnQuitStudioPlayer);
        // Movement change and renew successes, the invite failure and other players entering the
        // studio are separate types.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Class_s_ZhushouRoomChangeMemberActive_Suc_c, OnChangeMovementSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Class_s_OnInvitedMsgFailed_c, OnInViteeResponseFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Class_s_ZhushouRoomExtend_Suc_c, OnRenewSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Class_s_ZhushouRoom_NotifyEnter_c, OnEnterStudioPlayer);
        //抽奖
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Activity_Get_LuckDrawInfo_Response, OnGetLuckDrawData);
        // The luck draw info and luck shop info replies are separate. The draw reward has both a
        // success type and a failure type.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Activity_Get_LuckShopInfo_Response, OnGetLuckExchangeData);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Activity_GetLuckDrawReward_Response, OnGetLuckDrawRewardSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Activity_GetLuckDrawReward_ResponseFail, OnGetLuckDrawRewardFail);
        //拼图
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Activity_GetPuzzleInfo_Response, OnGetPuzzleData);
        // The puzzle info reply and the puzzle item use reply go to different handlers.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Activity_UsePuzzleItem_Response, OnFillPuzzleSuc);
        //道具的静态数据
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_GetItemStaticBinDataNotify, OnRevItemStaticData);

        /*
         * 游乐园
         */
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_EnterPlaygroundSucc, OnEnterAmusementRoom);
        // The playground lines bind room entry and pre-quit, other roles joining or quitting, info
        // and host changes, invitations with their failure type, click results and events.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_PlaygroundPreQuitRoom, OnQuitAmusementRoom);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifyRoleJoinPlayground, OnPlayerEnterAmusement);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifyRoleQuitPlayground, OnPlayerQuitAmusement);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_SetPlaygroundInfoNotify, OnChangeAmusementInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifyPlaygroundHost, OnChangeAmusementHost);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_InvitationPlaygroundPlayer, OnBeInvitedAmusement);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_ResponseInvitationPlaygroundPlayerFail, OnResponseInvitFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_ClickToPlaygroundRes, OnDoActionSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_PlaygroundEvent, OnAmusementEvent);

        // Binding, querying and claiming invitation info each come as a Suc/Fail pair of types
        // with paired handlers.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_BindInvitationInfoRes, OnBindInvitationInfoSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_FailedBindInvitationInfoRes, OnBindInvitationInfoFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_GetInvitationInfoRes, OnGetInvitationInfoSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_FailedGetInvitationInfoRes, OnGetInvitationInfoFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_GetInvitationRewardRes, OnGetInvitationRewardSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_FailedGetInvitationRewardRes, OnGetInvitationRewardFail);
        // The upload success notice is routed to OnUpgradeInstanller.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Ntf_UploadSuccess, OnUpgradeInstanller);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_GetBlackListRes, OnGetBlackList);
        // The dance group info reply and Tuanhui select and unlock replies are bound here, apart
        // from the earlier dance group block.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_DanceGroupInfoRes, OnGetMyDanceGroupInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_DanceGroupTuanhuiSelectRes, OnSelectDanceGroupTuanhui);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_DanceGroupTuanhuiUnlockRes, OnUnlockDanceGroupTuanhui);

        //舞团活动
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_DanceGroupActivityStarGetInfoRes, OnDanceGroupActivityStarGetInfo);
        // The star activity of the dance group has both a reply type and a notice type for adding
        // power, so the local result and the broadcast reach different handlers.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_DanceGroupActivityStarAddPowerRes, OnDanceGroupAcitivityAddPower);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_DanceGroupActivityStarAddPowerNotify, DanceGroupActivityAddPowerNotify);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_DanceGroupActivityStarOpenPacketResult, DanceGroupActivityStarOpenPacketResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_DanceGroupGetRecordsResult, DanceGroupGetRecordsResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_DanceGroupAddRecordsNotify, DanceGroupAddRecordsNotify);
        // The day change notice of the dance group has its own handler, apart from the records
        // notices.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_DanceGroupChangeDayNotify, DanceGroupChangeDayNotify);

        //萌新
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Activity_Newbie_GetReward_ResponseSuccess, OnFresherRewardSuc);
        // The Newbie reward success and the all-gift reply go to separate handlers.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Activity_Newbie_GiftAll_Response, OnFresherAllSignReward);
        /*
         * 任务信息
         */
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifySumQuestInfor, OnUpdateQuestCount);
        /*
         * 邮件信息
         */
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifySumMailInfor, OnUpdateMailCount);

        // The live lobby and live room types are bound here without a heading. They cover
        // entering, room creation and closing, players and audience entering, leaving, cloth
        // defaults and dancer updates.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Ans_EnterLiveLobbySuccess, OnEnterLiveLobbyRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Ans_CreateLiveRoomSuccess, OnCreateLiveRoomSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Notify_EnterLiveRoom, OnLiveRoomEnterPlayer);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Notify_EnterLiveAudRoom, OnLiveRoomEnterAudience);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Notify_QCLiveAudRoom, OnQuitLiveRoom);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Ans_SetClothDefaultSuccess, OnSetDefaultCloth);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Ans_CloseLiveRoomSuccess, OnCloseLiveRoomSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Notify_Sumchange_PreUserInfoNotify, OnUpdateLiveRoomDancer);
        // The FCM notice about long online time is routed to OnAntiAddictionTip.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_FCMIsOnlineForTooLongTimeNotify, OnAntiAddictionTip);

        NetObserver.AddNetMsgProcessor(GameMsgType.OP_GetMyAuditionScoreSuc, OnGetMyAuditionScore);
        // The audition score and vote lines bind a query reply, a vote state update, a lobby auto
        // match and a score sync notice.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_UpdateVoteStateSuc, OnUpdateVoteStateSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_LiveLobbyAutoMatchSuc, OnLiveLobbyAutoMatch);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_SyncMyAuditionScoreNotify, OnSyncMyAuditionScore);
        // This binding uses the bare number 7718 and sends it to OnDancerVoteInfo. It is kept in
        // step with the other end by hand, like the other numeric lines.
        NetObserver.AddNetMsgProcessor(7718, OnDancerVoteInfo);
        /*
         * 组队留念
         * */
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_SetFilledFormationHeartBeatSucc, OnSetHeartBeatTeam);
        // Team and mark heartbeat settings report success types. Making a friend reports a failure
        // type, with its own handler.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_SetSharedMMHeartBeatSucc, OnSetHeartBeatMark);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_MakeFriendHeartBeatFail, OnHeartBeatMakeFriend);
        /*
         * UCVip
         */
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_GetUCVipStateSuc, OnGetUCVIPStateSuc);
        // UCVip lines register success types for state, detail and exp reward. Failure types are
        // registered here only for state and detail.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_GetUCVIPDetailSuc, OnGetUCVIPDetailSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_GetUCVIPExpRewardSuc, OnGetUCVIPExpRewardSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_GetUCVipStateFail, OnGetUCVIPStateFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_GetUCVIPDetailFail, OnGetUCVIPDetailFail);
        /*
         * 萌新任务
         */
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_GetFresherQuestRes, OnGetFresherQuest);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_GetFresherAwardRes, OnGetFresherQuestRewardSuc);
        // The Fresher quest list and award replies are joined by a notice for quests whose rewards
        // are still unclaimed.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifyUnRewardFresherQuest, OnUnRewardFresherQuest);
        /*
         * 再次出发
         */
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Activity_Get_returnAwardInfo_Response, OnGetRecompenstateRes);
        // Return award info arrives both as a reply and as a pushed dispatch, with separate
        // handlers, and has its own failure type.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Dispatch_returnAwardInfo, OnSyncRecompenstateData);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Access_returnAward_ResponseFail, OnGetRecompenstateFail);
        /*
         * 开门红
         * 房间红包
         * 场景色调
         * */
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_SetRoomTheme, OnChangeRoomColorSuc);
        // The lucky package result and lucky package sum notice go to handlers named for time
        // eggs. Room theme changes come just above them.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_CSNotifyRoomLuckyPkgResult, OnQueryTimeEggReward);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_CSNotifySumRoomLuckyPkgInfor, OnSyncRoleTimeEggInfo);
        /*
         * 星座配对
         */
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_GetConstellationMatchInfo, OnGetConstellationMathInfoRes);
        // Constellation lobby entry has Suc and Fail types, followed by a separate auto match
        // success type.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_ReqEnterConstellationLobbySuccess, OnTryEnterConstellationLobbySuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_ReqEnterConstellationLobbyFail, OnTryEnterConstellationFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_ConstellationAutoMatchSuc, OnConstellationMatchSuc);
        /*
         * 偶遇
         */
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_UGCEncounterGameEnterRes, OnEnterEncounterSuc);
        // Encounter entry, reward and photo replies each have their own handler.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_UGCEncounterGameGetRewardRes, OnGetEncounterReward);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_UGCEncounterGameTakePhotoRes, OnEncounterTakePhotoSuc);
        /*
         * 查人
         */
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_FindPlayerGetRoleBaseInfoRes, OnGetFindPlayer);
        /*
         * 服装组合
         */
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Get_Role_ClothGroup_Res, OnGetClothGroups);
        // Cloth group lines cover get, set, system update and alias change. They are followed by
        // other ungrouped replies, such as name change, recharge gift rules, dance sequence, first
        // charge and FuShen.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Set_Role_ClothGroup_Res, OnSelectClothGroup);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Sys_Update_Role_Cloth_Group, OnUpdateClothGroup);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Cha_Role_ClothGroupAlias_Res, OnUpdateClothGroupName);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_ChangeRoleNameRes, OnChangeName);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_SetRechargeGiftApplyEnableSucRes, OnRechargeRewardEnableSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_GetRechargeGiftRulesRes, OnRechargeRewardsRulesSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_FinishDanceSequenceRes, CompleteDanceAni);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_LandaMatchSuccess, OnGetNearbyPlayers);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_NotifyChangeFirstRechargeGiftDisplayState, OnFirstPaymentStateChange);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_GetFirstChargeGiftRes, OnGetFirstRechargeRewards);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_ChangeFuShenRes, OnRefreshTransformID);
        //buff
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_GetActivityBuffInfoRes, OnGetAllBuff);
        // Buff data arrives as a full reply, and removal comes as a separate delete notice.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_DeleteBuffNotify, OnUnApplyBuff);

        //孔明灯
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Get_Star_Reward_Responce, OnGetStarRewardSuc);
        // The lantern lines bind rewards, crystal purchase and recovery, zone and stage info,
        // stage entry and win, boss requests and stories with failure types, rank refresh and
        // query, base info and stage skip.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Polish_Lantern_Responce, OnRubLanternRewardSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Buy_Crystal_Responce, OnBuyCrystalSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Dispatch_Crystal_Message_Notify, OnCrystalRecover);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Get_Instance_Zone_Info_Responce, OnGetInstanceZoneInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Get_Zone_Stage_Message_Responce, OnGetZoneStageInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Notify_Enter_Stage_Success, OnEnterStageSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Dispatch_Stage_Win_Notify, OnLanternStageEnd);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Get_Boss_Request_Responce, OnGetLanternRequest);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Answer_Boss_Request_Responce_Fail, OnAnswerLanternRequestFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Refresh_Lantern_Rank_Notify, OnRefreshMyLanternRank);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Get_Lantern_Rank_Responce, OnGetMyLanternRank);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Get_Boss_Story_Responce, OnGetLanternStory);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Get_Boss_Story_Responce_Fail, OnGetLanternStoryFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Get_Lantern_Base_Info_Responce, OnGetLanternBaseInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Request_Boss_Skip_Responce, OnSkipStageSuc);
        /*
         * 支持cool down
         */
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_GetAllSkillCoolTimeInfoRes, OnGetCoolDown);
        // Cool-down state is loaded in full by one reply and updated by a separate notice.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_CoolDownNotify, OnUpdateCoolDown);
        /*
         * setting
         */
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Get_Role_Setting_Info_Suc, OnGetPlayerSettingSuc);
        // Role settings are fetched by one success type and confirmed after an update by another.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_Update_Role_Setting_Suc, OnOptionSettingSuc);
        //登录统一应答
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_GameServerReLoginRes, OnRoleLoginRes);
        //朋友圈分享
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_GroupMailShareNotify, OnSocialShare);
        // Social share notices and the two activity share replies go to three different handlers.
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_QQTencentgroupWeixingroup_Res, OnActivitySocialShare);
        NetObserver.AddNetMsgProcessor(GameMsgType.OP_QQ_qzone_Weixin_First_Res, OnActivitySocialShareFirst);

    }

    /// <summary>
    /// Passes the message object unchanged to NetMsgMap. Any choice of handler by message type
    /// happens inside NetMsgMap.DispatchNetMsg, not here.
    /// </summary>
    private void OnProcessMsg(GameMsgBase Msg)
    {
        NetMsgMap.DispatchNetMsg(Msg);
    }

    /// <summary>
    /// This method is static, so OnEscYes must be a static member for the call below to compile.
    /// </summary>
    static public void OnPressEsc()
    {
        // Three platform values take the platform path. Every other value of
        // GlobalValue.s_Platform falls to the confirmation box.
        if(GlobalValue.s_Platform == Platform_Type.WL91 || GlobalValue.s_Platform == Platform_Type.QH360 || GlobalValue.s_Platform == Platform_Type.UCWeb)
        {
            // The number 4 is passed to the platform layer as is. No dialog is shown on these
            // platforms.
            GlobalFunc.SendPlatformUnityMsg(4);
        }
        else
        {
            // The prompt text is looked up by the key All_EscPressed, so changing the wording
            // means editing the tips data, not this code.
            string str = SystemTips.GetTipsContent("All_EscPressed");
            // OnEscYes is supplied for the confirming choice. Null is passed for the other choice,
            // so this class supplies no handler for it.
            GameExitControl.ShowYesNoBox(str, OnEscYes, null);
        }
    }
}
