/*
 * Applies server-to-client messages to client state. Most handlers cast the incoming GameMsgBase
 * to one concrete message type and pass its fields to a static data holder (quests, mall,
 * activities, dance group, couple, wedding room, amusement), or queue a window through MsgBoxData.
 * Several handlers act only when the result code is 0. The two movement handlers find the target
 * player by the scene id in the message. _EnterTheWorld runs the entry sequence after role
 * creation and polls three hasRec flags, one of which OnGetAllGoodsResult sets, before building
 * the main player's physics. RoomToMatch runs an optional countdown and then loads the match
 * stage.
 */
using System;
using System.Collections;
using UnityEngine;

public partial class MainLogic : NetMonoBehaviour
{
    /// <summary>
    /// Uses `as` instead of a direct cast, so a message of another type is skipped instead of
    /// throwing. LoadPart can run once per received part, and IsGoodsLoaded decides when the mall
    /// data counts as complete.
    /// </summary>
    private void OnGetAllGoodsResult(GameMsgBase msg)
    {
        GameMsg_S2C_AllMallGoodsInfo retMsg = msg as GameMsg_S2C_AllMallGoodsInfo;
        if (retMsg != null)
        {
            MallGoodsData.LoadPart(retMsg);
            // hasRecMallData is one of the three flags that _EnterTheWorld polls. If IsGoodsLoaded
            // stays false, entering the world waits at that loop and never reaches physics
            // creation.
            hasRecMallData = MallGoodsData.IsGoodsLoaded;
        }
    }

    private void OnMsgGetQuestList(GameMsgBase msg)
    {
        GameMsg_S2C_GetQuestList AccRetMsg = (GameMsg_S2C_GetQuestList)msg;
        // The quest list and the accept result (below) go through the same QuestData.AddQuest
        // name, each with its own message type.
        QuestData.AddQuest(AccRetMsg);
    }

    private void OnAcceptQuestResult(GameMsgBase msg)
    {
        GameMsg_S2C_AcceptQuestResult AccRetMsg = (GameMsg_S2C_AcceptQuestResult)msg;
        QuestData.AddQuest(AccRetMsg);
    }

    /// <summary>
    /// 领取任务奖励 
    /// </summary>
    /// <param name="pmsgbase"></param>
    private void OnGetQuestRewardResult(GameMsgBase pmsgbase)
    {
        GameMsg_S2C_GetQuestRewardResult ret = (GameMsg_S2C_GetQuestRewardResult)pmsgbase;
        // A non-zero result leaves the quest state unchanged. Only result 0 writes state value 5
        // for the quest id.
        if (ret.m_nResult == 0)
        {
            QuestData.SetQuestState(ret.m_nQuestID, 5);
        }
    }

    private void OnGetOtherPlayerInfo(GameMsgBase msg)
    {
        GameMsg_S2C_AskPlayInfo retMsg = (GameMsg_S2C_AskPlayInfo)msg;
        // A RoleID above 0 means the server found the player and the info card opens. A RoleID of
        // 0 or below shows the player-offline tip instead.
        if (retMsg.pPlayerCardInfo.m_nRoleID > 0)//存在
        {
            UIMgr.ShowUISync(UIFlag.UI_InfoCard, retMsg.pPlayerCardInfo);
        }
        else
        {
            TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Infocard_PlayerOffLine"));
        }
    }

    #region 充值

    private void OnFinishFirstRecharge(GameMsgBase msg)
    {
        GameMsg_S2C_FinishedFirstPayment retMsg = (GameMsg_S2C_FinishedFirstPayment)msg;
        // The direct cast above throws on a wrong type, so this check only skips a null msg.
        if (retMsg != null)
        {
            RewardWndParam param = new RewardWndParam();
            param.m_type = RewardWndType.FirstRecharge;
            param.m_money = retMsg.m_Money;
            param.m_rewards = retMsg.m_listRewards;
            param.m_mcoin = retMsg.m_Mcoin;
            MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.UI_Reward, param, param.m_str);
            // The flag is set after the reward window is queued, and it stays set for the rest of
            // the session on the client side.
            NewPlayer.MainPlayer.RoleAttr.HasFirstReCharge = true;
        }
    }
    #endregion

    #region 商城
    private void OnEnterMallRemaind(GameMsgBase msg)
    {
        GameMsg_S2C_EnterMallRes retMsg = (GameMsg_S2C_EnterMallRes)msg;
        // Only stores the help text and title. Nothing is shown here, so whatever displays the
        // mall help reads these fields later.
        MallGoodsData.m_strMallHelpContent = retMsg.m_strMallTip;
        MallGoodsData.m_strMallHelpTitle = retMsg.m_strMallTipTitle;
    }
    #endregion

    #region 活动
    /// <summary>
    /// 收到在线时长数据
    /// </summary>
    /// <param name="msg"></param>
    private void OnGetOnlineTimeInfo(GameMsgBase msg)
    {
        GameMsg_S2C_GetOnlineRewardSuc retMsg = (GameMsg_S2C_GetOnlineRewardSuc)msg;
        // Passes both the next reward info and the current index together, so the activity data
        // advances its step and the following countdown in one call.
        AllActivityData.GetOlTimeSuc(retMsg.m_NextInfo, retMsg.m_CurIndex);
    }

    /// <summary>
    /// 更新在线时长倒计时
    /// </summary>
    /// <param name="msg"></param>
    private void OnUpdateOnlineTimeInfo(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateOnlineRewardInfo retMsg = (GameMsg_S2C_UpdateOnlineRewardInfo)msg;
        AllActivityData.SetOlTimeInfo(retMsg.m_NewInfo);
    }

    /// <summary>
    /// 收到额外经验活动状态改变信息
    /// </summary>
    /// <param name="msg"></param>
    private void OnUpdateExtraExpInfo(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateExtraExpActivityState retMsg = (GameMsg_S2C_UpdateExtraExpActivityState)msg;
        // Overwrites the flag with the server's value each time, so both opening and closing come
        // through this one handler.
        ExtraExpData.m_ExtraExpOpen = retMsg.m_bOpening;
    }
    #endregion

    #region 新手引导
    /// <summary>
    /// 完成新手教学成功
    /// </summary>
    /// <param name="msg"></param>
    private void CompleteTeachGuideSuc(GameMsgBase msg)
    {
        // Reads nothing from the message. Its arrival alone marks the teaching guide complete.
        NewPlayer.MainPlayer.RoleAttr.CompleteTeachGuide = true;
    }
    #endregion

    #region 被邀请

    private void OnInviteeNotice(GameMsgBase msg)
    {
        GameMsg_S2C_InviteeNotice retMsg = (GameMsg_S2C_InviteeNotice)msg;
        InviteeData data = new InviteeData();
        data.RoomID = retMsg.m_nRoomID;
        // The numeric mode from the message is cast straight to SongMode. An unknown number
        // becomes an enum value that has no name, and no exception is thrown.
        data.SongMode = (SongMode)retMsg.m_nSongMode;
        data.InviterName = retMsg.m_strInviterName;
        data.RoleId = retMsg.m_nInviterId;
        data.m_bIsVIP = retMsg.m_bIsVIP;
        data.m_nVIPLevel = retMsg.m_nVIPLevel;
        // The inviter name is passed as the message label next to the InviteeData payload for the
        // invitee window.
        MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.UI_Invitee, data, retMsg.m_strInviterName);
    }

    private void OnInviteeFail(GameMsgBase msg)
    {
        GameMsg_S2C_InviteeFail retMsg = (GameMsg_S2C_InviteeFail)msg;
        // m_strError is used as a key into SystemTips, not as display text, so the server must
        // send a key that exists in the tips table.
        TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent(retMsg.m_strError));
    }
    #endregion

    #region 奖励模块
    /// <summary>
    /// 经验增长时获得整点基本奖励
    /// </summary>
    /// <param name="msg"></param>
    private void OnGetHourlyBasisReward(GameMsgBase msg)
    {
        GameMsg_S2C_InTimeOnlineReward retMsg = (GameMsg_S2C_InTimeOnlineReward)msg;
        RewardWndParam param = new RewardWndParam();
        param.m_type = RewardWndType.HourlyBasis;
        // "D2" pads each part to two digits. For example, hour 9 and minute 5 give "09:05", which
        // becomes both the window text and the message label.
        param.m_str = retMsg.m_nRewardHour.ToString("D2") + ":" + retMsg.m_nRewardMinute.ToString("D2");
        param.m_money = retMsg.m_nRewardMoney;
        param.m_rewards = retMsg.m_RewardItemList;
        MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.UI_Reward, param, param.m_str);
    }

    /// <summary>
    /// 升级会触发整点奖励和升级奖励
    /// </summary>
    /// <param name="msg"></param>
    private void OnGetLevelUpReward(GameMsgBase msg)
    {
        GameMsg_S2C_LevelUpRewardInfo retMsg = (GameMsg_S2C_LevelUpRewardInfo)msg;

        // Carries the reward for the level just reached and the preview for the next level in one
        // param. The label is the current level as text, for example "12".
        LevUpRewardParam param = new LevUpRewardParam();
        param.m_ThisLev = retMsg.m_nCurLevel;
        param.m_ThisLevMoney = retMsg.m_nCurMoney;
        param.m_ThisLevReward = retMsg.m_CurRewardList;
        param.m_NextLev = retMsg.m_nNextLevel;
        param.m_NextLevMoney = retMsg.m_nNextMoney;
        param.m_NextLevReward = retMsg.m_NextRewardList;

        MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.UI_RewardLevUp, param, param.m_ThisLev.ToString());
    }
    #endregion

    #region PROC新手引导
    /// <summary>
    /// 完成PROC新手教学成功
    /// </summary>
    /// <param name="msg"></param>
    private void CompleteProcGuideSuc(GameMsgBase msg)
    {
    }
    #endregion

    private void CompleteDanceAni(GameMsgBase msg)
    {
        // Guards against a missing main player, unlike the teaching-guide handler above.
        if (NewPlayer.MainPlayer != null)
            NewPlayer.MainPlayer.RoleAttr.CompleteDanceAni = true;
    }

    #region 测试消息
    private void OnSimulateBoxItem(GameMsgBase msg)
    {
        GameMsg_S2C_SimulateBoxItem simMsg = (GameMsg_S2C_SimulateBoxItem)msg;
        string retStr = string.Empty;
        int count = simMsg.m_ItemList.Count;
        // m_ItemCount is read at the same index as m_ItemList, so it must have at least as many
        // entries. For example, item 1001 with count 2, matune 0 and multiplier 3 adds
        // "(1001,2,0)*3  ".
        for (int i = 0; i < count; ++i)
        {
            RewardItemElem item = simMsg.m_ItemList[i];
            string str = "(" + item.m_nItemID.ToString() + "," + item.m_nCount.ToString() + "," + item.m_nMatune.ToString() + ")" + "*" + simMsg.m_ItemCount[i].ToString() + "  ";
            retStr += str;
        }

        TipsBoxControl.ShowOKTipsBox(retStr, null);
    }
    #endregion

    #region 舞团相关
    private void GetMyDanceGroup(GameMsgBase msg)
    {
        GameMsg_S2C_SendDanceGroupInfo my = (GameMsg_S2C_SendDanceGroupInfo)msg;

        // Group info is applied first, then every member and every applicant, so anything read
        // afterwards sees the full snapshot.
        MyDanceGroupData.UpdateGroupAllInfo(my.m_GroupInfo);

        foreach (var item in my.m_DanceGroupMemberList)
        {
            MyDanceGroupData.UpdateMemberInfo(item);
        }

        foreach (var item in my.m_ApplyMemberList)
        {
            MyDanceGroupData.UpdateApplyInfo(item);
        }

        // The position is checked after the member list is applied. The join hint goes to the
        // System channel only when the position is not None.
        if (MyDanceGroupData.m_MyPosition != (int)DanceGroupPosition.None)
        {
            string tip = SystemTips.GetTipsContent("DanceGroup_EnterGroup", null, MyDanceGroupData.m_MyGroupInfo.m_strGroupName);
            AddChatHint(ChatChannel.System, tip);
        }

        // Runs whatever the position is. Badge and effect are cast to byte, which keeps only the
        // low 8 bits; for example, 300 becomes 44.
        NewPlayer.MainPlayer.RoleTitle.SetDanceGroup(MyDanceGroupData.m_MyGroupInfo.m_strGroupName, MyDanceGroupData.m_MyPosition, (byte)MyDanceGroupData.m_MyGroupInfo.m_nBadge, (byte)MyDanceGroupData.m_MyGroupInfo.m_nEffect);
    }

    private void EnterDanceGroup(GameMsgBase msg)
    {
        GameMsg_S2C_EnterDanceGroupSuccess retMsg = (GameMsg_S2C_EnterDanceGroupSuccess)msg;
        MyDanceGroupData.m_MyGroupId = retMsg.m_nGroupID;
        MyDanceGroupData.m_HasDanceGroup = true;

        // DONT_REQUIRE_LISTENER lets the broadcast go out with no subscriber without raising an
        // error. The payload is always 0.
        Messenger<ushort>.Broadcast("QuestAddDanceGroup", 0, MessengerMode.DONT_REQUIRE_LISTENER);
    }

    /// <summary>
    /// 退出舞团结果
    /// </summary>
    /// <param name="msg"></param>
    private void QuitDanceGroupRes(GameMsgBase msg)
    {
        GameMsg_S2C_ExitDanceGroupResult retMsg = (GameMsg_S2C_ExitDanceGroupResult)msg;
        // Any non-zero result leaves the group data in place and shows no hint.
        if (retMsg.m_nResult == 0)
        {
            MyDanceGroupData.RemoveGroupInfo();
            string tip = SystemTips.GetTipsContent("DanceGroup_QuitAlready");
            AddChatHint(ChatChannel.System, tip);
        }
    }

    /// <summary>
    /// 被踢出舞团
    /// </summary>
    /// <param name="msg"></param>
    private void DanceGroupKickOut(GameMsgBase msg)
    {
        // The tip reads the group name from m_MyGroupInfo before RemoveGroupInfo runs, so it uses
        // the name as it stands before removal. Keep this order if the steps are changed.
        string tip = SystemTips.GetTipsContent("DanceGroup_BeKickOut", null, MyDanceGroupData.m_MyGroupInfo.m_strGroupName);
        AddChatHint(ChatChannel.System, tip);
        MyDanceGroupData.RemoveGroupInfo();
    }

    /// <summary>
    /// 舞团被解散
    /// </summary>
    /// <param name="msg"></param>
    private void DanceGroupRemoved(GameMsgBase msg)
    {
        // The dismissal tip needs no group name, so removal can come before the hint here.
        MyDanceGroupData.RemoveGroupInfo();
        string tip = SystemTips.GetTipsContent("DanceGroup_BeDismissed");
        AddChatHint(ChatChannel.System, tip);
    }

    /// <summary>
    /// 更新自己舞团信息
    /// </summary>
    /// <param name="msg"></param>
    private void UpdateMyDanceGroupInfo(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateDanceGroupBaseInfo my = (GameMsg_S2C_UpdateDanceGroupBaseInfo)msg;
        MyDanceGroupData.UpdateGroupDataInfo(my.m_MyGroupInfo);
    }

    private void UpdateDanceGroupAnnounce(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateDanceGroupAnnounce my = (GameMsg_S2C_UpdateDanceGroupAnnounce)msg;
        MyDanceGroupData.UpdateGroupAnnouncement(my.m_NewAnnounce);
    }

    private void UpdateDanceGroupProfile(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateDanceGroupProfile my = (GameMsg_S2C_UpdateDanceGroupProfile)msg;
        MyDanceGroupData.UpdateGroupProfile(my.m_NewProfile);
    }

    private void AddMyDanceGroupMember(GameMsgBase msg)
    {
        GameMsg_S2C_AddDanceGroupMember my = (GameMsg_S2C_AddDanceGroupMember)msg;
        if (NewPlayer.MainPlayer != null)
        {
            MyDanceGroupData.UpdateMemberInfo(my.m_MemberInfo);
            // Only other players joining produce a DanceGroup-channel hint. The name lookup runs
            // after UpdateMemberInfo, so the new member is already in the data.
            if (my.m_MemberInfo.m_nRoleId != NewPlayer.MainPlayer.RoleAttr.RoleID)
            {
                string tip = SystemTips.GetTipsContent("DanceGroup_MemberEnter", null, MyDanceGroupData.GetMemberNameById(my.m_MemberInfo.m_nRoleId));
                AddChatHint(ChatChannel.DanceGroup, tip);
            }
        }
    }

    private void UpdateMyDanceGroupMember(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateDanceGroupMember my = (GameMsg_S2C_UpdateDanceGroupMember)msg;
        if (NewPlayer.MainPlayer != null)
        {
            MyDanceGroupData.UpdateMemberInfo(my.m_MemberInfo);
        }
    }

    private void RemoveMyDanceGroupMember(GameMsgBase msg)
    {
        GameMsg_S2C_RemoveDanceGroupMember my = (GameMsg_S2C_RemoveDanceGroupMember)msg;
        // The name is looked up before RemoveMemberInfo so the departing member can still be
        // found. The player's own removal gives no hint.
        if (my.m_nRoleID != NewPlayer.MainPlayer.RoleAttr.RoleID)
        {
            string tip = SystemTips.GetTipsContent("DanceGroup_MemberQuit", null, MyDanceGroupData.GetMemberNameById(my.m_nRoleID));
            AddChatHint(ChatChannel.DanceGroup, tip);
        }
        MyDanceGroupData.RemoveMemberInfo(my.m_nRoleID);
    }

    private void UpdateApplyMember(GameMsgBase msg)
    {
        GameMsg_S2C_NotifyRequestEnterDanceGroup my = (GameMsg_S2C_NotifyRequestEnterDanceGroup)msg;
        MyDanceGroupData.UpdateApplyInfo(my.m_ApplyInfo);
    }

    private void RemoveApplyMember(GameMsgBase msg)
    {
        GameMsg_S2C_NotifyRemoveRequestEnter my = (GameMsg_S2C_NotifyRemoveRequestEnter)msg;
        MyDanceGroupData.RemoveApplyInfo(my.m_nRoleID);
    }

    private void DanceGroupUpgrade(GameMsgBase msg)
    {
        GameMsg_S2C_RequestUpgradeGroupResult my = (GameMsg_S2C_RequestUpgradeGroupResult)msg;
        if (my.m_nResult == 0)
        {
            // On success, the new level and three new resource caps are applied together in one
            // call.
            MyDanceGroupData.UpgradeGroupLevel(my.m_nCurLevel, my.m_nNewMaxResA, my.m_nNewMaxResB, my.m_nNewMaxResC);
        }
    }

    /// <summary>
    /// 舞团改名结果
    /// </summary>
    private void OnChangeNameRes(GameMsgBase msg)
    {
        GameMsg_S2C_RequestChangeDanceGroupNameResult my = (GameMsg_S2C_RequestChangeDanceGroupNameResult)msg;
        if (my.m_nResult == 0)
        {
            // Only result 0 renames the group in local data.
            MyDanceGroupData.ChangeGroupName(my.m_strNewName);
        }
    }
    #endregion

    #region 活动
    private void OnGetAllActiveData(GameMsgBase msg)
    {
        GameMsg_S2C_GetAllActivitiesInfoSuc Msg = (GameMsg_S2C_GetAllActivitiesInfoSuc)msg;
        // Passes the whole message, not single fields, to AllActivityData.
        AllActivityData.SerializeAllActivity(Msg);
    }

    private void OnGetChargeRewardSuc(GameMsgBase msg)
    {
        GameMsg_S2C_GetCumulativeRechargeRewardSuc Msg = (GameMsg_S2C_GetCumulativeRechargeRewardSuc)msg;
        // The level field of the message selects which cumulative-recharge reward is marked as
        // received.
        AllActivityData.GetChargeRewardSuc(Msg.n_nLevel);
    }

    private void OnChangeChargeGroundTotal(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateCumulativeRechargeNum Msg = (GameMsg_S2C_UpdateCumulativeRechargeNum)msg;
        // The new recharge total from the server is passed as it is received.
        AllActivityData.ChangeChargeGroundTotal(Msg.n_nRechargeCount);
    }

    private void OnGetItemRewardSuc(GameMsgBase msg)
    {
        GameMsg_S2C_ExchangeItemSuc Msg = (GameMsg_S2C_ExchangeItemSuc)msg;
        // The message's level field is passed as the index of the exchange entry whose coin count
        // changes.
        AllActivityData.ChangeCoinCountByIndex(Msg.n_nLevel);
    }
    #endregion

    #region 情侣相关
    private void OnGetCoupleApply(GameMsgBase msg)
    {
        GameMsg_S2C_GetCoupleApply my = (GameMsg_S2C_GetCoupleApply)msg;
        CoupleApplyData data = new CoupleApplyData();
        data.m_RoleId = my.m_RoleId;
        data.m_RoleName = my.m_RoleName;
        // The applicant's name is the message label for the accept window, and the role id in the
        // data is what a reply would refer to.
        MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.UI_Couple_Accept, data, data.m_RoleName);
    }

    private void OnGetCoupleReply(GameMsgBase msg)
    {
        GameMsg_S2C_GetCoupleReply my = (GameMsg_S2C_GetCoupleReply)msg;
        // The couple record is stored only when the other side agreed. The result window below is
        // queued either way and carries the reason.
        if (my.m_Agree == true)
        {
            CoupleData.BeCouple(new CoupleInfo()
            {
                m_CoupleRoleId = my.m_RoleId,
                m_CoupleName = my.m_RoleName,
                m_CoupleDate = my.m_CoupleDate
            });
        }
        CoupleApplyResData data = new CoupleApplyResData();
        data.m_RoleId = my.m_RoleId;
        data.m_RoleName = my.m_RoleName;
        data.m_IsAgree = my.m_Agree;
        data.m_Reason = my.m_Reason;
        MsgBoxData.AddMsg(MsgBoxInfoType.Message, UIFlag.UI_Couple_AppRes, data, data.m_RoleName);
    }

    private void NotifyBeSeparated(GameMsgBase msg)
    {
        //弹出提示给另外一半
        string title = string.Empty;
        string content = string.Empty;
        // The married flag and partner name are read before BeSeparate at the end, so the divorce
        // or breakup wording uses the state from before the separation.
        if (CoupleData.m_MyCoupleInfo.m_HasMarried)
        {
            title = SystemTips.GetTipsContent("Couple_DivorceNoticTitle");
            content = SystemTips.GetTipsContent("Couple_DivorceNotic", string.Empty, CoupleData.m_MyCoupleInfo.m_CoupleName);
        }
        else
        {
            title = SystemTips.GetTipsContent("Couple_SeparateNoticTitle");
            content = SystemTips.GetTipsContent("Couple_SeparateNotic", string.Empty, CoupleData.m_MyCoupleInfo.m_CoupleName);
        }
        // The target gameObject and the method name string point to ShowSeparateNotic below.
        // Renaming that method without changing this string stops the follow-up tip from showing.
        MsgBoxData.AddTipMsg(MsgBoxInfoType.Message, title, content, gameObject, "ShowSeparateNotic");
        CoupleData.BeSeparate();
    }

    private void ShowSeparateNotic(object wndData)
    {
        // The window data must be a string. Any other type makes this cast throw
        // InvalidCastException.
        string content = (string)wndData;
        TipsBoxControl.ShowOKTipsBox(content);
    }

    private void RefreshCoupleIntimacy(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateCoupleIntimacy retMsg = (GameMsg_S2C_UpdateCoupleIntimacy)msg;
        CoupleData.UpdateIntimacy(retMsg.m_NewIntimacy);
    }

    private void RefreshCoupleTitle(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateCoupleTitle retMsg = (GameMsg_S2C_UpdateCoupleTitle)msg;
        CoupleData.UpdateCoupleTitle(retMsg.m_NewTitle, retMsg.m_NewIntimacy);
    }

    private void RefreshCoupleName(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateCoupleName retMsg = (GameMsg_S2C_UpdateCoupleName)msg;
        CoupleData.UpdateCoupleName(retMsg.m_NewName);
    }

    private void UpdateCoupleLoveDeclaration(GameMsgBase msg)
    {
    }

    private void PerpareWeddingRemind(GameMsgBase msg)
    {
        GameMsg_S2C_NotifyWeddingPerpare retMsg = (GameMsg_S2C_NotifyWeddingPerpare)msg;
        // m_Time is cast to int and read as seconds counted from 1970, then formatted as
        // year-month-day. The room id is padded to three digits, so 7 becomes "007".
        string date = GlobalFunc.GetDateTimeByInt32From1970((int)retMsg.m_Time).ToString("yyyy-MM-dd");
        string content = SystemTips.GetTipsContent("Couple_Perare", string.Empty, date, retMsg.m_strLineName, retMsg.m_RoomId.ToString("D3"));
        string title = SystemTips.GetTipsContent("Couple_WeddingPerpareRemind");
        MsgBoxData.AddTipMsg(MsgBoxInfoType.Message, title, content, gameObject, "ShowWeddingRemind");
    }

    private void ShowWeddingRemind(object wndData)
    {
        string tip = (string)wndData;
        TipsBoxControl.ShowOKTipsBox(tip);
    }

    private void StartWedding(GameMsgBase msg)
    {
        GameMsg_S2C_NotifyWeddingStart retMsg = (GameMsg_S2C_NotifyWeddingStart)msg;
        // Only the groom or the bride records the marriage date. Every receiver resets the
        // remaining time and switches into the room.
        if (NewPlayer.MainPlayer.RoleAttr.RoleID == retMsg.m_GroomId || NewPlayer.MainPlayer.RoleAttr.RoleID == retMsg.m_Brideid)
        {
            CoupleData.BeMarried(retMsg.m_WeddingDate);
        }
        MyWeddingRoomData.m_WeddingTimeRemain = 0;
        // The coroutine is started on MainGame.maingame rather than on this component, so it runs
        // on that object.
        MainGame.maingame.StartCoroutine(SwitchToWeddingInRoom(MyWeddingRoomData.m_WeddingType));
    }

    private void EnterWeddingRoom(GameMsgBase msg)
    {
        GameMsg_S2C_EnterWeddingRoomSuc retMsg = (GameMsg_S2C_EnterWeddingRoomSuc)msg;
        // The room info is stored before the scene switch starts, and the switch uses the wedding
        // type taken from the same message.
        MyWeddingRoomData.SerializeWeddingRoom(retMsg.m_RoomInfo);
        MainGame.maingame.StartCoroutine(SwitchToWeddingOutRoom(retMsg.m_RoomInfo.m_nWeddingType));
    }

    private void QuitWeddingRoom(GameMsgBase msg)
    {
        // Leaving runs as a coroutine, so room cleanup can take several frames.
        MainGame.maingame.StartCoroutine(MyWeddingRoomData.QuitRoom());
    }

    private void EnterWeddingPlayer(GameMsgBase msg)
    {
        GameMsg_S2C_EnterWeddingPlayer retMsg = (GameMsg_S2C_EnterWeddingPlayer)msg;
        MainGame.maingame.StartCoroutine(MyWeddingRoomData.EnterPlayer(retMsg.m_PlayerInfo));
    }

    private void QuitWeddingPlayer(GameMsgBase msg)
    {
        GameMsg_S2C_QuitWeddingPlayer retMsg = (GameMsg_S2C_QuitWeddingPlayer)msg;
        // The quit and kick-success handlers both end in QuitPlayer, so a kicked guest is removed
        // the same way as one who left.
        MyWeddingRoomData.QuitPlayer(retMsg.m_QuitPlayerId);
    }

    private void KickWeddingPlayerSuc(GameMsgBase msg)
    {
        GameMsg_S2C_KickWeddingPlayerSuc retMsg = (GameMsg_S2C_KickWeddingPlayerSuc)msg;
        MyWeddingRoomData.QuitPlayer(retMsg.m_RoleId);
    }

    private void ChangeWeddingRoomPwd(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeWeddingRoomPwdSuc retMsg = (GameMsg_S2C_ChangeWeddingRoomPwdSuc)msg;
        MyWeddingRoomData.ChangeWeddingRoomPwd(retMsg.m_NewPwd);
    }

    private void SetWeddingPlayerType(GameMsgBase msg)
    {
        GameMsg_S2C_SetWeddingPlayerTypeSuc retMsg = (GameMsg_S2C_SetWeddingPlayerTypeSuc)msg;
        // This handler (own request succeeded) and the notify handler below (change made by
        // someone else) share SetWeddingPlayerType.
        MyWeddingRoomData.SetWeddingPlayerType(retMsg.m_RoleId, retMsg.m_PlayerType);
    }

    private void ChangeWeddingPlayerType(GameMsgBase msg)
    {
        GameMsg_S2C_NotifyChangeWeddingPlayerType retMsg = (GameMsg_S2C_NotifyChangeWeddingPlayerType)msg;
        MyWeddingRoomData.SetWeddingPlayerType(retMsg.m_RoleId, retMsg.m_PlayerType);
    }

    private void WeddingRoomStateChange(GameMsgBase msg)
    {
        GameMsg_S2C_WeddingRoomStateChanged retMsg = (GameMsg_S2C_WeddingRoomStateChanged)msg;
        // Only the room becoming invalid is acted on. A valid state changes nothing on the client.
        if (retMsg.m_IsValid == false)
        {
            MyWeddingRoomData.WeddingRoomNotValid();
        }
    }
    #endregion

    #region 角色移动

    private void OnPlayerMoveResult(GameMsgBase baseMsg)
    {
        GameMsg_S2C_PlayerMoveTo PMotion = (GameMsg_S2C_PlayerMoveTo)baseMsg;

        // The numeric scene id decides where the player is looked up. Scenes other than WeddingOut
        // and Amusement leave player null, and the message has no effect.
        SceneMove smove = (SceneMove)PMotion.m_nSceneID;
        NewPlayer player = null;
        //分场景玩家
        if (smove == SceneMove.WeddingOut)
        {
            //婚礼
            player = MyWeddingRoomData.GetWeddingPlayerById(PMotion.m_nRoleID);
            if (player != null)
                player.RoleAttr.RolePosition = new Vector3(PMotion.m_fPosX, PMotion.m_fPosY, PMotion.m_fPosZ);
        }
        else if (smove == SceneMove.Amusement)
        {
            //游乐屋
            AmusementPlayer useplayer = AmusementData.GetAmusementGuestById(PMotion.m_nRoleID);
            // An amusement guest follows server movement only while idle in the force-stay item
            // and with pose 0. Otherwise the player object is never looked up.
            if (useplayer != null && useplayer.m_ItemIndex == (byte)AmusementItemIdx.IdleForceStay && useplayer.m_PoseAniID == 0)
            {
                player = AmusementData.GetAmusementPlayerById(PMotion.m_nRoleID);
                player.RoleAttr.RolePosition = new Vector3(PMotion.m_fPosX, PMotion.m_fPosY, PMotion.m_fPosZ);
            }
        }
        if (player != null)
        {
            if (player.MovementMotor != null)
            {
                // A direction of exactly (0, 0) means stop. The transform snaps to the server
                // position. A non-zero direction only steers from the current transform position.
                if (PMotion.m_fDirectionX == 0 && PMotion.m_fDirectionZ == 0)
                {
                    player.transform.position = new Vector3(PMotion.m_fPosX, PMotion.m_fPosY, PMotion.m_fPosZ);
                }
                // Y is always zeroed, so the motor gets horizontal steering only. For example, X 1
                // and Z 0.5 give (1, 0, 0.5).
                player.MovementMotor.movementDirection = new Vector3(PMotion.m_fDirectionX, 0, PMotion.m_fDirectionZ);
            }
        }
    }

    private void OnPlayerMoveTypeResult(GameMsgBase baseMsg)
    {
        GameMsg_S2C_PlayerMoveType PMotion = (GameMsg_S2C_PlayerMoveType)baseMsg;

        // Uses the same scene selection as the move handler, plus the waiting room, where players
        // are looked up through RoomData.
        SceneMove smove = (SceneMove)PMotion.m_nSceneID;
        //分场景玩家
        NewPlayer player = null;
        if (smove == SceneMove.WeddingOut)
        {
            player = MyWeddingRoomData.GetWeddingPlayerById(PMotion.m_nRoleID);
        }
        else if (smove == SceneMove.Amusement)
        {
            AmusementPlayer useplayer = AmusementData.GetAmusementGuestById(PMotion.m_nRoleID);
            if (useplayer != null && useplayer.m_ItemIndex == (byte)AmusementItemIdx.IdleForceStay && useplayer.m_PoseAniID == 0)
            {
                player = AmusementData.GetAmusementPlayerById(PMotion.m_nRoleID);
            }
        }
        else if (smove == SceneMove.WaitingRoom)
        {
            player = RoomData.GetRoomPlayerByID(PMotion.m_nRoleID);
        }


        // Both the player and its RoleStyle are needed. If either is missing, the change is only
        // logged as a warning.
        if (player != null
            && player.RoleStyle != null)
        {
            // The move type is set before ChangeMoveAnimation so the animation change sees the new
            // type.
            player.PlayerMoveType = (PlayerMoveType)PMotion.m_nMoveType;
            player.RoleStyle.ChangeMoveAnimation();
        }
        else
        {
            Debug.LogWarning("Update move type failed.Player can not be null.");
        }
    }

    #endregion

    /// <summary>
    /// Each buffer is fetched from the create-role message by a name string. These names must match
    /// the packet names the message holds, or the loader gets a different buffer.
    /// </summary>
    private void _SyncExtraData(GameMsg_S2C_CreateRoleSuc msgCreateRole)
    {
        //加载所有乐谱
        StaticData.MusicDataMgr.LoadBoard(msgCreateRole.GetPacketBuffer("MusicBoard"));
        MediaPlayerData.SerializeMedia(msgCreateRole.GetPacketBuffer("BGM"));
        StaticData.SysMgr.LoadSystemSetInfo(msgCreateRole.GetPacketBuffer("SystemSetting"));
        CMallCommendData.SerializeData(msgCreateRole.GetPacketBuffer("MallDataMgr"));
        
        CoupleData.SerializeCoupleData(msgCreateRole.GetPacketBuffer("Couple"));
        VIPData.Instance.LoadVIPData(msgCreateRole.GetPacketBuffer("VIP"));
        FestivalData.SerializeFesticalData(msgCreateRole.GetPacketBuffer("AllActivitiesConfig"));
    }

    /// <summary>
    /// Called after role creation. The main player's logic object is created first, then loading,
    /// scene switching and physics follow across frames.
    /// </summary>
    private IEnumerator _EnterTheWorld(GameMsg_S2C_CreateRoleSuc msg)
    {
        LoadingControl.ShowLoading(false);
        NewPlayer.CreateMainPlayerLogic(msg);

        // The creation event is reported only on the first entry after a role is created, and the
        // flag is then cleared. Any exception from analytics or the Android call is logged so
        // entry continues.
        if (UnCreateRoleFlag)
        {
            try
            {
                MobclickAgent.onEvent("ddl_" + (int)GlobalValue.s_Platform + "_createrolesuc");
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    jo.Call("analysisCreateRoleSuccess", "ddl_" + (int)GlobalValue.s_Platform + "_createrolesuc");
            }
            catch (Exception e)
            {
                Debug.LogWarning("analysis data error," + e);
            }

            UnCreateRoleFlag = false;
        }

        // Nested enumerators are pumped by hand, one step per frame. Whatever they yield is
        // discarded and replaced with null, so a yielded wait object is not honoured.
        IEnumerator itor = SwitchingControl.ShowSwitching();

        while (itor.MoveNext())
            yield return null;

        itor = MainGame.LoadClientResource();

        while (itor.MoveNext())
            yield return null;

        // Room and stage scene animations are cleared after client resources load and before the
        // world scene is built.
        AnimationLoader.ClearRoomSceneAnimation();
        AnimationLoader.ClearStageSceneAnimation();

        // Blocks until block-list data, mall data and the player's own dance-group data have all
        // arrived through other handlers. If any flag stays false, entry stops here.
        while (!hasRecBlackData || !hasRecMallData || !hasRecMyDanceGroupData)
            yield return null;

        // Physics for the main player is built only after that data is present, using the World
        // style.
        itor = NewPlayer.CreateMainPlayerPhysics(PlayerStyleType.World);
        while (itor.MoveNext())
            yield return null;

        // The payment string depends on the platform. When MainPlayer is null, the UCWeb and MIUI
        // role fields stay empty strings, and MIUI also sends money, VIP level and group name.
        if (GlobalValue.s_Platform == Platform_Type.Efunfun)
        {
            if (NewPlayer.MainPlayer != null)
                GlobalFunc.SetPlatformPaymentString(NewPlayer.MainPlayer.RoleAttr.RoleName);
        }
        else if (GlobalValue.s_Platform == Platform_Type.UCWeb)
        {
            string roleId = string.Empty;
            string roleName = string.Empty;
            string roleLevel = string.Empty;
            if (NewPlayer.MainPlayer != null)
            {
                roleId = NewPlayer.MainPlayer.RoleAttr.RoleID.ToString();
                roleName = NewPlayer.MainPlayer.RoleAttr.RoleName;
                roleLevel = NewPlayer.MainPlayer.RoleAttr.Level.ToString();
            }
            GlobalFunc.SetPlatformPaymentString(msg.m_strPayment, roleId, roleName, roleLevel);
        }
        else if (GlobalValue.s_Platform == Platform_Type.MIUI)
        {
            string roleId = string.Empty;
            string roleName = string.Empty;
            string roleLevel = string.Empty;
            string money = string.Empty;
            string vipLevel = string.Empty;
            string group = string.Empty;
            if (NewPlayer.MainPlayer != null)
            {
                roleId = NewPlayer.MainPlayer.RoleAttr.RoleID.ToString();
                roleName = NewPlayer.MainPlayer.RoleAttr.RoleName;
                roleLevel = NewPlayer.MainPlayer.RoleAttr.Level.ToString();
                money = NewPlayer.MainPlayer.RoleAttr.Money.ToString();
                vipLevel = NewPlayer.MainPlayer.RoleAttr.VIPLevel.ToString();
                group = MyDanceGroupData.m_MyGroupInfo.m_strGroupName;
            }
            GlobalFunc.SetPlatformPaymentString(msg.m_strPayment, roleId, roleName, roleLevel, money, vipLevel, group);
        }
        else
        {
            GlobalFunc.SetPlatformPaymentString(msg.m_strPayment);
        }

        // Voice login and hiding the switching screen happen only after ChangeScene has finished.
        itor = ChangeScene();
        while (itor.MoveNext())
            yield return null;

        //跟换场景后
        GlobalFunc.VoiceLogin(NewPlayer.MainPlayer.RoleAttr.RoleName);

        SwitchingControl.HideSwitching();
    }

    private IEnumerator RoomToMatch(byte[] stageInfo, ushort countDownTime)
    {
        IEnumerator itor = null;

        // A countdown of 0 skips both the countdown window and the wait loop below.
        if (countDownTime > 0)
        {
            itor = UIMgr.ShowUIAsync(UIFlag.UI_LiveRoomCountDown, (float)countDownTime);
            while (itor.MoveNext())
                yield return null;
        }
        float time = (float)countDownTime;
        // The wait is measured with Time.deltaTime, so a countdown of 3 runs for about three
        // seconds of frames, overshooting by at most one frame.
        while (time > 0)
        {
            time -= Time.deltaTime;
            yield return null;
        }

        MediaPlayerControl.StopMusic();
        Loading_StageCtrl.ShowStageLoading(true);

        // The flags are set before the wait on IsCreatingRoom, so other code already sees the room
        // as in a match while room creation finishes.
        RoomData.HasInMatch = true;
        RoomData.HasInEquip = false;

        while (RoomData.IsCreatingRoom)
            yield return null;

        RoomData.ResetNewPlayer(false);
        // All UI is destroyed before the match stage loads, and the stage loading screen stays
        // visible until LoadMatch completes.
        UIMgr.DestoryAllUI();

        RequestProgressMsg(10);

        itor = UIMgr.LoadMatch(stageInfo);

        while (itor.MoveNext())
            yield return null;

        Loading_StageCtrl.ShowStageLoading(false);
    }
}
