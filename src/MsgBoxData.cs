/*
 * Collects in-game notices in a static list, newest first, capped at MsgBoxConst.MsgBox_MaxNum,
 * and drives the shake signal of the message box control. AddMsg and AddTipMsg pass each notice
 * through a parse step (ParseMessageMsg, ParseFucntionMsg or ParseTipMsg). Depending on which
 * scene and windows are showing, that step may open the matching window at once and mark the entry
 * read, decline an invitation through RequestMsgToServer, or return null so nothing is stored. The
 * parse steps share m_bShakeMsgBox and m_IdCount with the add methods. The flag decides what goes
 * to MsgBoxUI_BoxCtrl.NoticeMsgBox, and the counter prefixes each entry's reserved key.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

//消息提醒数据
public class MsgBoxData
{
    /// <summary>
    /// Set by the parse steps. When it is true, the add methods signal shaking directly instead of
    /// scanning for unread entries.
    /// </summary>
    private static bool m_bShakeMsgBox = false;
    /// <summary>
    /// The newest entry sits at index 0, and the oldest is dropped from the end once the cap is
    /// reached.
    /// </summary>
    private static List<MsgBoxInfo> m_MsgBoxList = new List<MsgBoxInfo>();
    //消息ID累计计数器
    private static int m_IdCount = 0;
    /// <summary>
    /// 获取消息盒子抖动状态
    /// </summary>
    public static bool GetMsgBoxShakeStatus()
    {
        // Returns true as soon as any entry is unread; an empty list gives false.
        foreach (MsgBoxInfo info in m_MsgBoxList)
        {
            if (info.m_bRead == false)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 获取消息列表
    /// </summary>
    public static List<MsgBoxInfo> GetMsgBoxList()
    {
        // Returns the live list, so changes made by callers alter the stored messages directly.
        return m_MsgBoxList;
    }

    /// <summary>
    /// 为没有弹出过信息盒子的请求发送网络消息
    /// </summary>
    public static void RequestMsgToServer(MsgBoxInfo info)
    {
        // Only unread entries trigger a reply. Each branch casts m_WndData to the type that
        // matches its flag, so flag and payload must agree or the cast throws
        // InvalidCastException. Flags not listed send nothing.
        if (info.m_bRead == false)
        {
            //已请求从而不会再弹1次 
            if (info.m_UIFlag == UIFlag.UI_Friend_Accept)
            {
                GameMsg_C2S_RefuseApplication msg = new GameMsg_C2S_RefuseApplication();
                FriendUIAcceptData data = (FriendUIAcceptData)info.m_WndData;
                msg.m_nRoleId = data.m_nRoleId;
                MainLogic.SendMsg(msg);
            }
            else if (info.m_UIFlag == UIFlag.UI_Invitee)
            {
                GameMsg_C2S_InviteeResponse msg = new GameMsg_C2S_InviteeResponse();
                InviteeData data = (InviteeData)info.m_WndData;
                // Each invitation branch replies with acceptance set to false, which declines the
                // invitation.
                msg.m_bAccept = false;
                msg.m_nPhoneOS = (byte)GlobalFunc.GetPhoneOS();
                msg.m_nRoomID = data.RoomID;
                MainLogic.SendMsg(msg);
            }
            else if (info.m_UIFlag == UIFlag.UI_Studio_Invitee)
            {
                GameMsg_C2S_InviteeStudioResponse msg = new GameMsg_C2S_InviteeStudioResponse();
                StudioInviteeData data = (StudioInviteeData)info.m_WndData;
                msg.m_bAccept = false;
                msg.m_nRoomID = data.RoomID;
                MainLogic.SendMsg(msg);
            }
            else if (info.m_UIFlag == UIFlag.UI_AmusementInvite)
            {
                GameMsg_C2S_AmusementInviteResponse msg = new GameMsg_C2S_AmusementInviteResponse();
                AmusementInviteData data = (AmusementInviteData)info.m_WndData;
                msg.m_bAccept = false;
                msg.m_nRoomID = data.m_RoomID;
                MainLogic.SendMsg(msg);
            }
            else if (info.m_UIFlag == UIFlag.UI_AmusementInviteDevice)
            {
                GameMsg_C2S_DoAmusementAction msg = new GameMsg_C2S_DoAmusementAction();
                AmusementActionParam_GetRequest param = (AmusementActionParam_GetRequest)info.m_WndData;
                // The device case wraps the refusal in a generic action message whose action type
                // is taken from the response object.
                AmusementActionParam_Response reponseData = new AmusementActionParam_Response();
                reponseData.m_Accept = false;
                reponseData.m_RoleID = param.m_RoleID;
                reponseData.m_ItemIndex = param.m_ItemIndex;
                msg.m_ActionType = reponseData.ActionType;
                msg.m_Param = reponseData;
                MainLogic.SendMsg(msg);
            }
        }
    }

    /// <summary>
    /// 清空消息
    /// </summary>
    public static void ClearMsgBoxCache()
    {
        // The counter is reset too, so keys start again from "0_".
        m_MsgBoxList.Clear();
        m_IdCount = 0;
        // The list is empty at this point, so the control is told not to shake.
        MsgBoxUI_BoxCtrl.NoticeMsgBox(GetMsgBoxShakeStatus());
    }

    public static void DelMsg(MsgBoxInfo info)
    {
        // Removal uses List equality, and MsgBoxInfo as shown has no Equals override, so only that
        // same instance is removed.
        if (m_MsgBoxList.Contains(info))
        {
            m_MsgBoxList.Remove(info);
        }
    }


    /// <summary>
    /// 增加消息管理
    /// </summary>
    /// <param name="type">消息类型</param>
    /// <param name="uiFlag">对应的UI界面ID</param>
    /// <param name="wndData">对应界面的数据</param>
    /// <param name="reversed">备用参数</param>
    public static void AddMsg(MsgBoxInfoType type, UIFlag uiFlag, object wndData, string reversed)
    {
        // Stays null for an unknown type, which only logs an error; the shake notice below still
        // runs.
        MsgBoxInfo msgboxinfo = null;
        if (type == MsgBoxInfoType.Message)
        {
            //解析消息型消息
            msgboxinfo = ParseMessageMsg(uiFlag, wndData, reversed);
        }
        else if (type == MsgBoxInfoType.Function)
        {
            //解析功能型消息
            msgboxinfo = ParseFucntionMsg(uiFlag, wndData, reversed);
        }
        else
        {
            Debug.LogError("Unknown messageBoxInfo type,UIFlag=" + (UIFlag)uiFlag);
        }
        // The lookup matches on a substring of the reserved key plus the same UI flag. A null
        // result from the parse step means the notice was shown, declined or merged, and skips
        // storage.
        if (msgboxinfo != null && GetMsgByReserved(msgboxinfo.m_strReserved, uiFlag) == null)//判重
        {
            int msgcount = m_MsgBoxList.Count;
            // With MsgBox_MaxNum at 200 and 200 entries stored, the last (oldest) entry is removed
            // before the new one goes to index 0, so the count stays at 200.
            if (msgcount >= MsgBoxConst.MsgBox_MaxNum)//设置最大值
            {
                MsgBoxInfo msginfoLast = m_MsgBoxList[msgcount - 1];
                m_MsgBoxList.Remove(msginfoLast);
            }
            m_MsgBoxList.Insert(0, msgboxinfo);
        }
        // m_bShakeMsgBox keeps whatever value the parse step left. When it is false, the state is
        // worked out from the unread entries, so older unread messages still keep the box shaking.
        if (m_bShakeMsgBox == true)
        {
            MsgBoxUI_BoxCtrl.NoticeMsgBox(m_bShakeMsgBox);
        }
        else
        {
            MsgBoxUI_BoxCtrl.NoticeMsgBox(GetMsgBoxShakeStatus());
        }
	}

    public static void AddTipMsg(MsgBoxInfoType type, string showTxt, object wndData, GameObject targetObj, string functionName)
    {
        // Tip entries always use UIFlag.None, so the duplicate lookup only compares against
        // entries whose flag is None.
        MsgBoxInfo msgboxinfo = ParseTipMsg(showTxt, wndData, targetObj, functionName, type, UIFlag.None);
        if (msgboxinfo != null && GetMsgByReserved(msgboxinfo.m_strReserved, UIFlag.None) == null)//判重
        {
            int msgcount = m_MsgBoxList.Count;
            if (msgcount >= MsgBoxConst.MsgBox_MaxNum)//设置最大值
            {
                MsgBoxInfo msginfoLast = m_MsgBoxList[msgcount - 1];
                m_MsgBoxList.Remove(msginfoLast);
            }
            m_MsgBoxList.Insert(0, msgboxinfo);
        }
        if (m_bShakeMsgBox == true)
        {
            MsgBoxUI_BoxCtrl.NoticeMsgBox(m_bShakeMsgBox);
        }
        else
        {
            MsgBoxUI_BoxCtrl.NoticeMsgBox(GetMsgBoxShakeStatus());
        }
    }

	/// <summary>
    /// 增加消息类消息
    /// </summary>
    /// <param name="uiFlag">对应界面ID</param>
    /// <param name="wndData">对应界面的数据</param>
    /// <param name="reversed">备用参数</param>
    /// <returns>增加的单条建议信息</returns>
    private static MsgBoxInfo ParseMessageMsg(UIFlag uiFlag, object wndData, string reversed)
    {
        // Starts from the case of a new unread entry. Branches below clear the flag when they show
        // the window at once or drop the entry.
        m_bShakeMsgBox = true;
        MsgBoxInfo tempInfo = new MsgBoxInfo();
        tempInfo.m_Type = MsgBoxInfoType.Message;
        tempInfo.m_UIFlag = uiFlag;
        tempInfo.m_WndData = wndData;
        tempInfo.m_bRead = false;
        tempInfo.m_fRevTime = DateTime.Now;
        // The key is the current counter plus the caller's string; for example, counter 5 and
        // "abc" give "5_abc".
        tempInfo.m_strReserved = m_IdCount + "_" + reversed;
        if (uiFlag == UIFlag.UI_Friend_Accept)
        {
            // A friend request pops up only outside live rooms, in a JudgeInWLRC scene, and with
            // no other invite-style window open. Otherwise it is declined and no entry is kept.
            if (JudgeInLiveRoom() == false && JudgeInWLRC() == true)
            {
                if (JudgeUIOpen() == false)
                {
                    UIMgr.ShowUISync(uiFlag, wndData, UIFlag.UI_MsgBox);
                    tempInfo.m_bRead = true;
                    m_bShakeMsgBox = false;
                }
                else
                {
                    RequestMsgToServer(tempInfo);
                    m_bShakeMsgBox = false;
                    return null;
                }
            }
            else
            {
                RequestMsgToServer(tempInfo);
                m_bShakeMsgBox = false;
                return null;
            }

            tempInfo.m_strTxt = SystemTips.GetTipsContent("MsgBox_AcceptFriend", string.Empty, reversed);
        }
        else if (uiFlag == UIFlag.UI_MyDanceGroup)
        {
            // The dance group notice opens no window here. It is stored already read only when the
            // player is in a JudgeInWLR scene with no invite-style window open.
            if (JudgeInLiveRoom() == false && JudgeInWLR() == true && JudgeUIOpen() == false)
            {
                tempInfo.m_bRead = true;
                m_bShakeMsgBox = false;
            }
            tempInfo.m_strTxt = SystemTips.GetTipsContent("MsgBox_AcceptDanceGroup", string.Empty, reversed);
        }
        else if (uiFlag == UIFlag.UI_AskForBy)
        {
            tempInfo.m_strTxt = SystemTips.GetTipsContent("MsgBox_AskForBy", string.Empty, reversed);
        }
        else if (uiFlag == UIFlag.UI_Reward)
        {

            // The reward window opens only when at least one of these windows is showing or
            // cached.
            UIFlag[] flags ={ UIFlag.UI_Lobby, UIFlag.UI_Room, UIFlag.UI_World, UIFlag.UI_ItemBag,
            UIFlag.UI_Mall,UIFlag.UI_Activity,UIFlag.UI_LanternWorld,UIFlag.UI_LanternZone};

            if (JudgeInLiveRoom() == false && JudgeInStage() == false && IsInShow(flags) == true && JudgeUIOpen() == false)
            {
                UIMgr.ShowUISync(uiFlag, wndData, UIFlag.UI_MsgBox);
                tempInfo.m_bRead = true;
                m_bShakeMsgBox = false;
            }
            // wndData must be a RewardWndParam for this flag. A reward type not listed below uses
            // the raw reserved string as its text.
            RewardWndParam data = (RewardWndParam)wndData;
            switch (data.m_type)
            {
                case RewardWndType.OnlineTime_AlreadyGet:
                    tempInfo.m_strTxt = SystemTips.GetTipsContent("MsgBox_OnLineReward", string.Empty, reversed);
                    break;
                case RewardWndType.HourlyBasis:
                    tempInfo.m_strTxt = SystemTips.GetTipsContent("MsgBox_TimeUp_Notify", string.Empty, reversed);
                    break;
                case RewardWndType.FirstRecharge:
                    tempInfo.m_strTxt = SystemTips.GetTipsContent("MsgBox_FirstRecharge_Notify");
                    break;
                case RewardWndType.OpenBox:
                    tempInfo.m_strTxt = SystemTips.GetTipsContent("MsgBox_OpenBox_Notify");
                    break;
                case RewardWndType.OpenPackage:
                    tempInfo.m_strTxt = SystemTips.GetTipsContent("MsgBox_OpenPackage_Notify");
                    break;
                case RewardWndType.VIPLevelUp:
                    tempInfo.m_strTxt = SystemTips.GetTipsContent("MsgBox_VIPLevelUp_Notify", string.Empty, reversed);
                    break;
                case RewardWndType.LanternStarRewardGained:
                    tempInfo.m_strTxt = SystemTips.GetTipsContent("MsgBox_LanternStarReward_Notify");
                    break;
                case RewardWndType.LanternStarDustReward:
                    tempInfo.m_strTxt = SystemTips.GetTipsContent("MsgBox_LanternDustReward_Notify", string.Empty, LanternData.m_StarDustName);
                    break;
                default:
                    tempInfo.m_strTxt = reversed;
                    break;
            }
        }
        else if (uiFlag == UIFlag.UI_Invitee)
        {
            // Invitations are never stored. The window opens when possible, otherwise the
            // invitation is declined, and null is returned either way.
            if (JudgeInLiveRoom() == false)
            {
                if (JudgeInWLR() == true)
                {
                    if (JudgeUIOpen() == false)
                    {
                        UIMgr.ShowUISync(uiFlag, wndData);
                    }
                    else
                    {
                        RequestMsgToServer(tempInfo);
                    }
                }
                else
                {
                    RequestMsgToServer(tempInfo);
                }
            }
            else
            {
                RequestMsgToServer(tempInfo);
            }
            m_bShakeMsgBox = false;
            return null;
        }
        else if (uiFlag == UIFlag.UI_RewardLevUp)
        {
            // The level-up reward and both couple cases pop up only outside live rooms and stages,
            // with no invite-style window open. The entry is stored either way.
            if (JudgeInLiveRoom() == false && JudgeInStage() == false && JudgeUIOpen() == false)
            {
                UIMgr.ShowUISync(uiFlag, wndData, UIFlag.UI_MsgBox);
                tempInfo.m_bRead = true;
                m_bShakeMsgBox = false;
            }

            tempInfo.m_strTxt = SystemTips.GetTipsContent("MsgBox_LevelUpReward", string.Empty, reversed);
        }
        else if (uiFlag == UIFlag.UI_Couple_Accept)
        {
            if (JudgeInLiveRoom() == false && JudgeInStage() == false && JudgeUIOpen() == false)
            {
                UIMgr.ShowUISync(uiFlag, wndData, UIFlag.UI_MsgBox);
                tempInfo.m_bRead = true;
                m_bShakeMsgBox = false;
            }

            tempInfo.m_strTxt = SystemTips.GetTipsContent("MsgBox_CoupleApply", string.Empty, reversed);
        }
        else if (uiFlag == UIFlag.UI_Couple_AppRes)
        {
            if (JudgeInLiveRoom() == false && JudgeInStage() == false && JudgeUIOpen() == false)
            {
                UIMgr.ShowUISync(uiFlag, wndData, UIFlag.UI_MsgBox);
                tempInfo.m_bRead = true;
                m_bShakeMsgBox = false;
            }

            tempInfo.m_strTxt = SystemTips.GetTipsContent("MsgBox_CoupleReply", string.Empty, reversed);
        }
        else if (uiFlag == UIFlag.UI_Studio_Invitee)
        {
            // Besides not being in a live room or on stage, studio invites need one of these
            // windows to be showing or cached.
            UIFlag[] flags ={ UIFlag.UI_World, UIFlag.UI_Studio_Create, UIFlag.UI_Activity, UIFlag.UI_Lobby };

            if (JudgeInLiveRoom() == false)
            {
                if (JudgeInStage() == false && IsInShow(flags) == true)
                {
                    if (JudgeUIOpen() == false)
                    {
                        UIMgr.ShowUISync(uiFlag, wndData);
                    }
                    else
                    {
                        RequestMsgToServer(tempInfo);
                    }
                }
                else
                {
                    RequestMsgToServer(tempInfo);
                }
            }
            else
            {
                RequestMsgToServer(tempInfo);
            }
            m_bShakeMsgBox = false;
            return null;
        }
        else if (uiFlag == UIFlag.UI_AmusementInvite)
        {
            if (JudgeInLiveRoom() == false)
            {
                if (JudgeInWLRC() == true && JudgeUIOpen() == false)
                {
                    UIMgr.ShowUISync(uiFlag, wndData);
                }
                else
                {
                    RequestMsgToServer(tempInfo);
                }
            }
            else
            {
                RequestMsgToServer(tempInfo);
            }
            m_bShakeMsgBox = false;
            return null;
        }
        else if (uiFlag == UIFlag.UI_AmusementInviteDevice)
        {
            if (JudgeInLiveRoom() == false)
            {
                if (JudgeInWLRC() == true && JudgeUIOpen() == false)
                {
                    UIMgr.ShowUISync(uiFlag, wndData);
                }
                else
                {
                    RequestMsgToServer(tempInfo);
                }
            }
            else
            {
                RequestMsgToServer(tempInfo);
            }
            m_bShakeMsgBox = false;
            return null;
        }
        else if (uiFlag == UIFlag.UI_HeartBeatMakeFriend)
        {
            // Unlike the other pop-ups, this one skips the live room check.
            if (JudgeInStage() == false && JudgeUIOpen() == false)
            {
                UIMgr.ShowUISync(uiFlag, wndData, UIFlag.UI_MsgBox);
                tempInfo.m_bRead = true;
                m_bShakeMsgBox = false;
            }

            tempInfo.m_strTxt = SystemTips.GetTipsContent("HeartBeat_MakeFriend", string.Empty, reversed);
        }
        else if (uiFlag == UIFlag.UI_LanternInvite)
        {
            if (JudgeInLiveRoom() == false)
            {
                if (JudgeInWLRC() == true && JudgeUIOpen() == false)
                {
                    UIMgr.ShowUISync(uiFlag, wndData);
                }
                else
                {
                    RequestMsgToServer(tempInfo);
                }
            }
            else
            {
                RequestMsgToServer(tempInfo);
            }
            m_bShakeMsgBox = false;
            return null;
        }
        // Reached only when an entry is returned, so dropped notices do not use up an ID.
        m_IdCount++;

        return tempInfo;
    }

	/// <summary>
    /// 增加功能类消息
    /// </summary>
    /// <param name="uiFlag">对应界面ID</param>
    /// <param name="wndData">对应界面的数据</param>
    /// <param name="reversed">备用参数</param>
    /// <returns>增加的单条建议信息</returns>
    private static MsgBoxInfo ParseFucntionMsg(UIFlag uiFlag, object wndData, string reversed)
    {
        string txt = string.Empty;
        // Quest notices are kept only while CheckQuestState finds a matching quest. An existing
        // entry with the same key and flag is marked unread again instead of adding a duplicate.
        if (uiFlag == UIFlag.UI_Quest)
        {
            if (CheckQuestState(reversed) == true)
            {
                m_bShakeMsgBox = true;
                MsgBoxInfo tempInfo = GetMsgByReserved(reversed, uiFlag);
                if (tempInfo != null)
                {
                    tempInfo.m_bRead = false;
                    return null;
                }
            }
            else
            {
                return null;
            }
            // Any other reserved value leaves the text empty.
            if (reversed == MsgBoxConst.Function_QuestNew)
            {
                txt = SystemTips.GetTipsContent("MsgBox_QuestNew");
            }
            else if (reversed == MsgBoxConst.Function_QuestComplete)
            {
                txt = SystemTips.GetTipsContent("MsgBox_QuestComplete");
            }
        }
        else if (uiFlag == UIFlag.UI_MyDanceGroup)
        {
            txt = SystemTips.GetTipsContent("MsgBox_AcceptDanceGroup", string.Empty, reversed);
        }
        else if (uiFlag == UIFlag.UI_Mail)
        {
            //新消息优先
            if (CheckMailState(MsgBoxConst.Function_MailFull) == true)
            {
                m_bShakeMsgBox = true;
                // A full mailbox is checked before new mail, so a full box reports MailFull even
                // when unread mail exists. reversed is replaced by the matching constant, which
                // then drives both the key and the text.
                reversed = MsgBoxConst.Function_MailFull;
                MsgBoxInfo tempInfo = GetMsgByReserved(MsgBoxConst.Function_MailFull, uiFlag);
                if (tempInfo != null)
                {
                    tempInfo.m_bRead = false;
                    return null;
                }
            }
            else if (CheckMailState(MsgBoxConst.Function_MailNew) == true)
            {
                m_bShakeMsgBox = true;
                reversed = MsgBoxConst.Function_MailNew;
                MsgBoxInfo tempInfo = GetMsgByReserved(MsgBoxConst.Function_MailNew, uiFlag);
                if (tempInfo != null)
                {
                    tempInfo.m_bRead = false;
                    return null;
                }
            }
            else
            {
                // Neither mail condition holds, so no mail notice is produced.
                return null;
            }
            if (reversed == MsgBoxConst.Function_MailNew)
            {
                txt = SystemTips.GetTipsContent("MsgBox_MailNew");
            }
            else if (reversed == MsgBoxConst.Function_MailFull)
            {
                txt = SystemTips.GetTipsContent("MsgBox_MailFull");
            }
        }
        else if (uiFlag == UIFlag.UI_Chat)
        {
            // A chat notice with the same reserved string marks the existing entry unread again
            // instead of adding another.
            m_bShakeMsgBox = true;
            MsgBoxInfo tempInfo = GetMsgByReserved(reversed, uiFlag);
            if (tempInfo != null)
            {
                tempInfo.m_bRead = false;
                return null;
            }
            txt = SystemTips.GetTipsContent("MsgBox_PrivateChat", string.Empty, reversed);
        }
        // Flags not handled above still produce an entry, with empty text. m_bShakeMsgBox is left
        // untouched for them and for the dance group case.
        MsgBoxInfo info = new MsgBoxInfo();
        info.m_bRead = false;
        info.m_Type = MsgBoxInfoType.Function;
        info.m_UIFlag = uiFlag;
        info.m_WndData = wndData;
        info.m_strTxt = txt;
        info.m_fRevTime = DateTime.Now;
        info.m_strReserved = m_IdCount + "_" + reversed;
        m_IdCount++;
        return info;
    }

    private static MsgBoxInfo ParseTipMsg(string showTxt, object wndData, GameObject targetObj, string functionName, MsgBoxInfoType type, UIFlag uiFlag)
    {
        m_bShakeMsgBox = true;
        MsgBoxInfo tempInfo = new MsgBoxInfo();
        tempInfo.m_Type = type;
        tempInfo.m_UIFlag = uiFlag;
        tempInfo.m_strTxt = showTxt;
        tempInfo.m_WndData = wndData;
        tempInfo.m_bRead = false;
        tempInfo.m_FunctionName = functionName;
        tempInfo.m_Target = targetObj;
        tempInfo.m_fRevTime = DateTime.Now;
        // The key uses the enum name; for example, counter 5 and type Message give "5_Message".
        tempInfo.m_strReserved = m_IdCount + "_" + type.ToString();
        // In a JudgeInWLRB scene the tip is delivered at once through Unity SendMessage, calling
        // functionName on targetObj, and the entry is stored already read. targetObj must be
        // non-null here. DontRequireReceiver means no error is raised if nothing handles the call.
        if (JudgeInWLRB() == true)
        {
            m_bShakeMsgBox = false;
            tempInfo.m_bRead = true;
            targetObj.SendMessage(functionName, wndData, SendMessageOptions.DontRequireReceiver);
        }
        m_IdCount++;
        return tempInfo;
    }

	/// <summary>
    /// 判断在选人界或者大厅或者舞房
    /// </summary>
    /// <returns></returns>
    private static bool JudgeInWLR()
    {
        // Each of the three JudgeInWL checks first requires not being on stage, then accepts a set
        // of windows. This one accepts lobby, room and world.
        return JudgeInStage() == false && (IsInShow(UIFlag.UI_Lobby) == true || IsInShow(UIFlag.UI_Room) == true
            || IsInShow(UIFlag.UI_World) == true);
    }

    /// <summary>
    /// 选人界或者大厅或者舞房或者婚礼大厅或者婚礼仪式现场
    /// </summary>
    /// <returns></returns>
    private static bool JudgeInWLRB()
    {
        // Adds the two wedding windows to the JudgeInWLR set.
        return JudgeInStage() == false && (IsInShow(UIFlag.UI_Lobby) == true || IsInShow(UIFlag.UI_Room) == true
            || IsInShow(UIFlag.UI_World) == true || IsInShow(UIFlag.UI_WeddingHall) || IsInShow(UIFlag.UI_WeddingRoom));
    }

    /// <summary>
    /// 选人界或者大厅或者舞房或者婚礼大厅或者婚礼仪式现场
    /// </summary>
    /// <returns></returns>
    private static bool JudgeInWLRC()
    {
        // Adds the studio, amusement and lantern world windows to the JudgeInWLRB set.
        return JudgeInStage() == false && (IsInShow(UIFlag.UI_Lobby) == true || IsInShow(UIFlag.UI_Room) == true
            || IsInShow(UIFlag.UI_World) == true || IsInShow(UIFlag.UI_WeddingHall) || IsInShow(UIFlag.UI_WeddingRoom) || IsInShow(UIFlag.UI_Studio_Create)
            || IsInShow(UIFlag.UI_Studio_Interior) || IsInShow(UIFlag.UI_AmusementHall) || IsInShow(UIFlag.UI_AmusementRoom) || IsInShow(UIFlag.UI_LanternWorld));
    }

    /// <summary>
    /// 判断是否在舞台舞房
    /// </summary>
    /// <returns></returns>
    private static bool JudgeInStage()
    {
        bool result = false;
        StageScene stageScene = null;
        // With no current scene the player counts as on stage, which blocks every pop-up that
        // checks this. An active match also counts as on stage.
        if (CSceneBehaviour.Current != null)
        {
            stageScene = CSceneBehaviour.Current.gameObject.GetComponent<StageScene>();
            if (stageScene != null)
            {
                result = true;
            }
        }
        else
        {
            result = true;
        }

        //正在匹配直接返回
        if (RoomData.HasInMatch == true)
        {
            result = true;
        }

        return result;
    }

    /// <summary>
    /// 判断是否直播间
    /// </summary>
    /// <returns></returns>
    private static bool JudgeInLiveRoom()
    {
        bool result = false;
        RoomScene roomScene = null;
        // With no current scene this also returns true. Otherwise only a RoomScene whose room type
        // is Personal, DanceGroup or Other counts.
        if (CSceneBehaviour.Current != null)
        {
            roomScene = CSceneBehaviour.Current.gameObject.GetComponent<RoomScene>();
            if (roomScene != null)
            {
                if (RoomData.RoomType == CreateRoomType.Personal || RoomData.RoomType == CreateRoomType.DanceGroup
                    || RoomData.RoomType == CreateRoomType.Other)
                {
                    result = true;
                }
            }
        }
        else
        {
            result = true;
        }
        return result;
    }

    /// <summary>
    /// 是否打开了邀请相关界面
    /// </summary>
    private static bool JudgeUIOpen()
    {
        // True when any invite-style window is showing or cached. This keeps a second pop-up from
        // opening on top of it.
        return IsInShow(UIFlag.UI_Friend_Accept) == true || IsInShow(UIFlag.UI_AskForBy) == true
            || IsInShow(UIFlag.UI_Reward) == true || IsInShow(UIFlag.UI_Invitee) == true
            || IsInShow(UIFlag.UI_RewardLevUp) == true || IsInShow(UIFlag.UI_Couple_Accept) == true
            || IsInShow(UIFlag.UI_Couple_AppRes) == true || IsInShow(UIFlag.UI_Studio_Invitee) == true
            || IsInShow(UIFlag.UI_AmusementInvite) == true || IsInShow(UIFlag.UI_AmusementInviteDevice) == true
            || IsInShow(UIFlag.UI_HeartBeatMakeFriend) == true;
    }

    /// <summary>
    /// 判断界面是否在显示或者隐藏但被缓存(消息盒子界面弹出特定窗口的限制条件)
    /// </summary>
    /// <param name="uiFlag">界面标识</param>
    /// <returns></returns>
    private static bool IsInShow(UIFlag uiFlag)
    {
        // If GetUIWnd gives a result, the window's showing state decides; otherwise a cached
        // window counts.
        if (UIMgr.GetUIWnd(uiFlag))
        {
            return UIMgr.IsUIShowing(uiFlag);
        }
        return UIMgr.IsUICaching(uiFlag);
    }

    /// <summary>
    /// 判断数组内的界面是否在显示或者隐藏但被缓存(消息盒子界面弹出特定窗口的限制条件)
    /// </summary>
    /// <param name="arrUIFlag">界面标识数组</param>
    /// <returns></returns>
    private static bool IsInShow(UIFlag[] arrUIFlag)
    {
        // Returns true on the first match; an empty array gives false.
        foreach (UIFlag item in arrUIFlag)
        {
            if (IsInShow(item) == true)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 通过唯一标识获取消息信息
    /// </summary>
    private static MsgBoxInfo GetMsgByReserved(string strReserved, UIFlag uiFlag)
    {
        foreach (MsgBoxInfo info in m_MsgBoxList)
        {
            // Matches by substring, so "QuestNew" matches a key such as "3_QuestNew" with the same
            // flag. The scan starts from index 0, the newest entry, and returns the first hit.
            if (info.m_strReserved.Contains(strReserved) == true && info.m_UIFlag == uiFlag)
            {
                return info;
            }
        }
        return null;
    }

    /// <summary>
    /// 获取任务状态，确定是否响应
    /// </summary>
    /// <param name="reversed">备用参数</param>
    /// <returns></returns>
    private static bool CheckQuestState(string reversed)
    {
        if (reversed == MsgBoxConst.Function_QuestComplete)
        {
            // A completion notice needs some quest in the UnAward state, and a new-quest notice
            // needs some quest in UnRead. Any other string gives false.
            List<QuestItem> quest = QuestData.GetQuests();
            foreach (QuestItem item in quest)
            {
                if (item.m_nState == (uint)QuestState.UnAward)//成功
                {
                    return true;
                }
            }
        }
        else if (reversed == MsgBoxConst.Function_QuestNew)
        {
            List<QuestItem> quest = QuestData.GetQuests();
            foreach (QuestItem item in quest)
            {
                if (item.m_nState == (uint)QuestState.UnRead)//刷新
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 获取邮箱状态，确定是否响应
    /// </summary>
    /// <param name="reversed">备用参数</param>
    /// <returns></returns>
    private static bool CheckMailState(string reversed)
    {
        if (reversed == MsgBoxConst.Function_MailNew)//新邮件
        {
            Dictionary<long, MailBaseInfo> unReadMails = MailData.GetBaseMails();
            foreach (MailBaseInfo tempInfo in unReadMails.Values)
            {
                // m_bRead is numeric here, and 0 marks an unread mail.
                if (tempInfo.m_bRead == 0)//未读
                {
                    return true;
                }

            }
        }
        else if (reversed == MsgBoxConst.Function_MailFull)//邮箱爆满
        {
            Dictionary<long, MailBaseInfo> mailAll = MailData.GetBaseMails();
            // With Mail_MaxNum at 100, 100 or more stored mails count as full, whether read or
            // not.
            if (mailAll.Count >= MsgBoxConst.Mail_MaxNum)
            {
                return true;
            }
        }
        return false;
    }
}

/// <summary>
/// 消息盒子数据信息
/// </summary>
public class MsgBoxInfo
{
    /// <summary>
    /// Key used for the duplicate lookup, built as counter + "_" + suffix.
    /// </summary>
    public string m_strReserved;
    public MsgBoxInfoType m_Type;
    public bool m_bRead;
    public UIFlag m_UIFlag;
    public object m_WndData;
    public string m_strTxt;
    /// <summary>
    /// Set to DateTime.Now when the entry is created.
    /// </summary>
    public DateTime m_fRevTime;
    /// <summary>
    /// Only tip entries set a target and a function name.
    /// </summary>
    public GameObject m_Target;
    public string m_FunctionName;
}

/// <summary>
/// 消息盒子常量信息
/// </summary>
public class MsgBoxConst
{
    public const int Mail_MaxNum = 100;
    public const int MsgBox_MaxNum = 200;

    /// <summary>
    /// These are static strings rather than const. They serve both as key suffixes and to pick the
    /// notice text.
    /// </summary>
    public static string Function_MailNew = "MailNew";
    public static string Function_MailFull = "MailFull";
    public static string Function_QuestNew = "QuestNew";
    public static string Function_QuestComplete = "QuestComplete";
}
