/*
 * Runs the dance-group window: it switches between the information, member, manage and activity
 * tabs, turns panel actions into client-to-server messages, and sends the server's replies back to
 * whichever panel is open. Request methods only build and send a message. Start registers one
 * handler per reply type with NetObserver. Most handlers refresh a panel only while its GameObject
 * is active, so a hidden panel gets new data when its tab is next opened. The player's group
 * position in MyDanceGroupData decides whether the manage tab is offered; it is checked again on
 * show, after a leader change and when the player's own member record changes. Badge effects are
 * loaded by coroutines run on MainGame.maingame and released through EffectLoader.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MyDanceGroupUI_Control : UIWnd
{
    /// <summary>
    /// The four tab panels; the tab handlers below keep at most one of information, member and
    /// manage active at a time.
    /// </summary>
    [SerializeField]
    private MyDanceGroupUI_Infomation m_Infomation = null;
    [SerializeField]
    private MyDanceGroupUI_Member m_Member = null;
    [SerializeField]
    private MyDanceGroupUI_Manage m_Manage = null;
    [SerializeField]
    private MyDanceGroupUI_Activity m_Activity = null;

    /// <summary>
    /// Pop-up dialogs opened from the tabs; InitAllInfo turns every one of them off each time the
    /// window is shown.
    /// </summary>
    [SerializeField]
    private MyDanceGroupUI_ChangePos m_ChangePos = null;
    [SerializeField]
    private MyDanceGroupUI_KickOut m_KickOut = null;
    [SerializeField]
    private MyDanceGroupUI_ChangeLogo m_ChangeLogo = null;
    [SerializeField]
    private MyDanceGroupUI_ChangeTuanhui m_ChangeTuanhui = null;
    [SerializeField]
    private MyDanceGroupUI_Upgrade m_Upgrade = null;
    [SerializeField]
    private MyDanceGroupUI_Contribute m_Contribute = null;
    [SerializeField]
    private MyDanceGroupUI_Shop m_Shop = null;

    /// <summary>
    /// Tab checkboxes. The manage checkbox is hidden for low positions, and the info checkbox is
    /// the fallback tab whenever the manage tab is taken away.
    /// </summary>
    [SerializeField]
    private UICheckboxExtern m_InfoCheckbox = null;
    [SerializeField]
    private UICheckboxExtern m_ManageCheckbox = null;


    /// <summary>
    /// Resets the panels before the base show logic runs, so the window never opens on a stale
    /// pop-up or on a manage tab the player may no longer have rights to.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        InitAllInfo();
        base.OnShowWnd(wndData);
    }

    /// <summary>
    /// Releases the manage panel's loaded effects before hiding, because they stay loaded while the
    /// window is closed otherwise.
    /// </summary>
    public override void OnHideWnd()
    {
        m_Manage.UnloadEffect();
        base.OnHideWnd();
    }

    /// <summary>
    /// Fire-and-forget: the outcome arrives later in OnQuitGroupRes, which closes the window on
    /// success.
    /// </summary>
    public void RequestQuitDanceGroup()
    {
        GameMsg_C2S_ExitDanceGroup inputData = new GameMsg_C2S_ExitDanceGroup();
        MainLogic.SendMsg(inputData);
    }

    /// <summary>
    /// Sends nothing itself; the dismiss message goes out only from DoDismiss when the player
    /// confirms the yes/no box.
    /// </summary>
    public void RequestDismissGroup()
    {
        string strTips = SystemTips.GetTipsContent("DanceGroup_DismissGroup");
        TipsBoxControl.ShowYesNoTipsBox(strTips, DoDismiss);
    }

    public void RequestCancelDismissGroup()
    {
        GameMsg_C2S_CancelDismissDanceGroup inputData = new GameMsg_C2S_CancelDismissDanceGroup();
        MainLogic.SendMsg(inputData);
    }

    /// <summary>
    /// Every Request method follows this pattern: fill the message fields from the arguments and
    /// send it; the matching reply handler is the one registered in Start.
    /// </summary>
    public void RequestChangeGroupColor(ushort color)
    {
        GameMsg_C2S_UpdateDanceGroupColor inputData = new GameMsg_C2S_UpdateDanceGroupColor();
        inputData.m_nColor = color;
        MainLogic.SendMsg(inputData);
    }

    public void RequestChangeGroupLogo(ushort logoId)
    {
        GameMsg_C2S_UpdateDanceGroupBadge inputData = new GameMsg_C2S_UpdateDanceGroupBadge();
        inputData.m_nBadge = logoId;
        MainLogic.SendMsg(inputData);
    }

    /// <summary>
    /// pos is the numeric position whose title text is renamed, not a member; success is reported
    /// through OnChangePosTitleRes.
    /// </summary>
    public void RequestChangePosTitle(ushort pos, string title)
    {
        GameMsg_C2S_UpdateDanceGroupTitleName inputData = new GameMsg_C2S_UpdateDanceGroupTitleName();
        inputData.m_nTitle = pos;
        inputData.m_strTitleName = title;
        MainLogic.SendMsg(inputData);
    }

    public void RequestChangeIntro(string newIntro)
    {
        GameMsg_C2S_UpdateDanceGroupProfile inputData = new GameMsg_C2S_UpdateDanceGroupProfile();
        inputData.m_strProfile = newIntro;
        MainLogic.SendMsg(inputData);
    }

    public void RequestChangeBriefing(string newBrief)
    {
        GameMsg_C2S_UpdateDanceGroupAnnouncement inputData = new GameMsg_C2S_UpdateDanceGroupAnnouncement();
        inputData.m_strAnnouncement = newBrief;
        MainLogic.SendMsg(inputData);
    }

    /// <summary>
    /// Delegates to MainLogic; no reply handler in this class takes part.
    /// </summary>
    public void RequestViewInfocard(uint roleId)
    {
        MainLogic.RequestViewInfocard(roleId);
    }

    /// <summary>
    /// Moves one member, identified by role id, to the new position; OnChangePosRes only shows the
    /// result text.
    /// </summary>
    public void RequestChangePosition(uint roleId, uint newPos)
    {
        GameMsg_C2S_ChangeDanceGroupTitle inputData = new GameMsg_C2S_ChangeDanceGroupTitle();
        inputData.m_nTargetRoleID = roleId;
        inputData.m_nNewTitle = newPos;
        MainLogic.SendMsg(inputData);
    }

    public void RequestKickOut(uint roleId)
    {
        GameMsg_C2S_KickOutDanceGroupMember inputData = new GameMsg_C2S_KickOutDanceGroupMember();
        inputData.m_nTargetRoleID = roleId;
        MainLogic.SendMsg(inputData);
    }

    /// <summary>
    /// reply true accepts the applicant and false refuses; the per-applicant result comes back in
    /// OnGetApplyRes.
    /// </summary>
    public void RequestReplyApplication(uint roleId, bool reply)
    {
        GameMsg_C2S_ReplyRequestEnterDanceGroup inputData = new GameMsg_C2S_ReplyRequestEnterDanceGroup();
        inputData.m_nRoleID = roleId;
        inputData.m_bAllow = reply;
        MainLogic.SendMsg(inputData);
    }

    public void RequestChangeLeader(uint roleId)
    {
        GameMsg_C2S_ChangeDanceGroupLeader inputData = new GameMsg_C2S_ChangeDanceGroupLeader();
        inputData.m_nNewLeaderID = roleId;
        MainLogic.SendMsg(inputData);
    }

    public void RequestChangeGroupName(string newName)
    {
        GameMsg_C2S_RequestChangeDanceGroupName inputData = new GameMsg_C2S_RequestChangeDanceGroupName();
        inputData.m_strNewName = newName;
        MainLogic.SendMsg(inputData);
    }

    public void RequestUpgradeGroup()
    {
        GameMsg_C2S_RequestUpgradeGroup inputData = new GameMsg_C2S_RequestUpgradeGroup();
        MainLogic.SendMsg(inputData);
    }

    /// <summary>
    /// The three counts are sent as given in one message; OnContributeRes refreshes the information
    /// panel when the server accepts.
    /// </summary>
    public void RequestContributeRes(uint resA, uint resB, uint resC)
    {
        GameMsg_C2S_RequestContribute inputData = new GameMsg_C2S_RequestContribute();
        inputData.m_nResACount = resA;
        inputData.m_nResBCount = resB;
        inputData.m_nResCCount = resC;
        MainLogic.SendMsg(inputData);
    }

    public void RequestSelectDanceGroupTuanhui(ushort nType)
    {
        GameMsg_C2S_SelectDanceGroupTuanhui inputData = new GameMsg_C2S_SelectDanceGroupTuanhui();
        MainLogic.SendMsg(inputData);
    }

    /// <summary>
    /// The item type is fixed to the effect type here; badge and effect unlock replies are told
    /// apart in UnlockDanceGroupTuanhuiResult by the type the server echoes back.
    /// </summary>
    public void RequestUnlockDanceGroupTuanhui(ushort nEffectId)
    {
        GameMsg_C2S_UnlockDanceGroupTuanhui inputData = new GameMsg_C2S_UnlockDanceGroupTuanhui();
        inputData.m_nTye = (ushort)eTuanhuiItemType.ETuanhuiItem_Effect;
        inputData.m_nUnlockId = nEffectId;
        MainLogic.SendMsg(inputData);
    }

    /// <summary>
    /// Reads the badge and effect currently selected in the ChangeTuanhui dialog at send time; the
    /// obj argument is not read.
    /// </summary>
    public void RequestSaveDanceGroupTuanhui(object obj)
    {
        GameMsg_C2S_SaveDanceGroupTuanhui inputData = new GameMsg_C2S_SaveDanceGroupTuanhui();
        inputData.m_nBadgeId = m_ChangeTuanhui.m_selectBadgeId;
        inputData.m_nEffectId = m_ChangeTuanhui.m_selectEffectId;
        MainLogic.SendMsg(inputData);
    }

    /// <summary>
    /// Called when the activity tab opens and again from DanceGroupActivityReset; the reply fills
    /// the activity panel only if it is still visible.
    /// </summary>
    public void RequestDanceGroupActivityStarGetInfo()
    {
        GameMsg_C2S_DanceGroupActivityStarGetInfo inputData = new GameMsg_C2S_DanceGroupActivityStarGetInfo();
        MainLogic.SendMsg(inputData);
    }

    public void RequestDanceGroupActivityStarAddPower(ushort nType)
    {
        GameMsg_C2S_DanceGroupActivityStarAddPower inputData = new GameMsg_C2S_DanceGroupActivityStarAddPower();
        inputData.m_nType = nType;
        MainLogic.SendMsg(inputData);
    }

    public void RequestDanceGroupActivityStarOpenPacket(ushort nStarLevel)
    {
        GameMsg_C2S_DanceGroupActivityStarOpenPacket inputData = new GameMsg_C2S_DanceGroupActivityStarOpenPacket();
        inputData.m_nStarLevel = nStarLevel;
        MainLogic.SendMsg(inputData);
    }

    public void RequestDanceGroupGetShopList()
    {
        GameMsg_C2S_DanceGroupShopGetInfo inputData = new GameMsg_C2S_DanceGroupShopGetInfo();
        MainLogic.SendMsg(inputData);
    }

    public void RequestDanceGroupShopExchange(ushort nIndex)
    {
        GameMsg_C2S_DanceGroupShopExchange inputData = new GameMsg_C2S_DanceGroupShopExchange();
        inputData.m_nIndex = nIndex;
        MainLogic.SendMsg(inputData);
    }

    public void RequestDanceGroupGetRecords()
    {
        GameMsg_C2S_DanceGroupGetRecords inputData = new GameMsg_C2S_DanceGroupGetRecords();
        MainLogic.SendMsg(inputData);
    }

    /// <summary>
    /// Unity calls Start once, before the component's first frame, so each handler is registered
    /// once for the lifetime of this window object. Several message types share one handler: delete
    /// and dismiss both close the window, and member-list and apply-list results both rebuild the
    /// member views.
    /// </summary>
    private void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_ExitDanceGroupResult, OnQuitGroupRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_DismissDanceGroupResult, OnDismissGroupRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_CancelDismissDanceGroupResult, OnCancelDismissGroupRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_UpdateDanceGroupColorResult, OnChangeNameColorRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_UpdateDanceGroupBadgeResult, OnChangeLogoRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_UpdateDanceGroupTitleNameResult, OnChangePosTitleRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_UpdateDanceGroupProfileResult, OnChangeIntroRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_UpdateDanceGroupAnnouncementResult, OnChangeBriefRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_ChangeDanceGroupTitleResult, OnChangePosRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_KickOutDanceGroupMemberResult, OnKickOutRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_ChangeDanceGroupLeaderResult, OnChangeLeaderRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_ReplyRequestEnterDanceGroupResult, OnGetApplyRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_RequestChangeDanceGroupNameResult, OnChangeNameRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_RequestContributeResult, OnContributeRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_RequestUpgradeGroupResult, OnUpgradeRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_DeleteDanceGroup, DanceGroupRemoved);
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_DismissDanceGroup, DanceGroupRemoved);
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_UpdateDanceGroup, UpdateMyDanceGroupInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_GetDanceGroupMemberListResult, UpdateGroupMemberList);
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_UpdateDanceGroupMember, UpdateGroupMemberListInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_GetDanceGroupApplyMemberList, UpdateGroupMemberList);
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_UpdateDanceGroupApplyMember, UpdateApplyMemberList);
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_NotifyRemoveDanceGroupApplyMember, UpdateApplyMemberList);
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_UpdateDanceGroupAnnouncement, UpdateDanceGroupAnnounce);
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_UpdateDanceGroupProfile, UpdateDanceGroupProfile);
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_SelectDanceGroupTuanhuiResult, SelectDanceGroupTuanhuiResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_UnlockDanceGroupTuanhuiResult, UnlockDanceGroupTuanhuiResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_SaveDanceGroupTuanhuiResult, SaveDanceGroupTuanhuiResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_DanceGroupActivityStarGetInfoResult, DanceGroupActivityStarGetInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_DanceGroupActivityStarGetPowerInfoResult, DanceGroupActivityStarGetPowerInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_DanceGroupActivityStarAddPowerResult, DanceGroupActivityAddPower);
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_DanceGroupActivityStarAddPowerMCoin2MoneyResult, DanceGroupActivityAddPowerMCoin2MoneyResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_DanceGroupActivityStarAddPowerNotify, DanceGroupActivityAddPowerNotify);
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_DanceGroupActivityStarOpenPacketResult, DanceGroupActivityStarOpenPacketResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_DanceGroupActivityReset, DanceGroupActivityReset);
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_DanceGroupShopGetInfoResult, DanceGroupShopGetInfoResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_DanceGroupShopExchangeResult, DanceGroupShopExchangeResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_DanceGroupGetRecordsResult, DanceGroupGetRecordsResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_ReplyRequestListEnterDanceGroupResult, OnGetListApplyRes);
    }

    /// <summary>
    /// Closes every pop-up, re-checks manage rights and returns to the information tab. It is also
    /// rerun after a successful leader change, because the player's own position has changed.
    /// </summary>
    private void InitAllInfo()
    {
        m_ChangePos.gameObject.SetActive(false);
        m_KickOut.gameObject.SetActive(false);
        m_ChangeLogo.gameObject.SetActive(false);
        m_ChangeTuanhui.gameObject.SetActive(false);
        m_Upgrade.gameObject.SetActive(false);
        m_Contribute.gameObject.SetActive(false);
        m_Activity.gameObject.SetActive(false);
        m_Shop.gameObject.SetActive(false);

        // The position is compared as a number against the rights threshold. Any position below
        // Operater hides the manage tab.
        if (MyDanceGroupData.m_MyPosition < (ushort)PositionLev.Operater)
        {
            m_ManageCheckbox.gameObject.SetActive(false);
        }
        else
        {
            m_ManageCheckbox.gameObject.SetActive(true);
        }

        // With the info tab already checked, the panels are switched and filled here directly;
        // otherwise only the info checkbox is checked and the panels are left to that change.
        if (m_InfoCheckbox.isChecked)
        {
            m_Infomation.gameObject.SetActive(true);
            m_Member.gameObject.SetActive(false);
            m_Manage.gameObject.SetActive(false);
            m_Activity.gameObject.SetActive(false);

            m_Infomation.SetMyDanceGroupInfo();
        }
        else
        {
            m_InfoCheckbox.CheckedInstantly = true;
        }
    }

    /// <summary>
    /// Tab handlers receive the new checked state; only the tab being turned on does work, except
    /// manage and activity, which also clean up when turned off.
    /// </summary>
    private void OnClickInfoBtn(bool active)
    {
        if (active)
        {
            m_Infomation.gameObject.SetActive(true);
            m_Member.gameObject.SetActive(false);
            m_Manage.gameObject.SetActive(false);

            m_Infomation.SetMyDanceGroupInfo();
        }
    }

    /// <summary>
    /// Rebuilds the member list every time the tab is opened, so member updates that arrived while
    /// it was hidden are not lost.
    /// </summary>
    private void OnClickMemberBtn(bool active)
    {
        if (active)
        {
            m_Member.gameObject.SetActive(true);
            m_Infomation.gameObject.SetActive(false);
            m_Manage.gameObject.SetActive(false);

            m_Member.InitMemberList();
        }
    }

    /// <summary>
    /// Unchecking the manage tab releases its effects, the same cleanup OnHideWnd does, so
    /// switching tabs does not keep them loaded.
    /// </summary>
    private void OnClickManageBtn(bool active)
    {
        if (active)
        {
            m_Manage.gameObject.SetActive(true);
            m_Infomation.gameObject.SetActive(false);
            m_Member.gameObject.SetActive(false);

            m_Manage.InitManage();
        }
        else
        {
            m_Manage.UnloadEffect();
        }
    }

    /// <summary>
    /// Shows the panel before sending the info request; DanceGroupActivityStarGetInfo drops the
    /// reply if the panel is no longer active.
    /// </summary>
    private void OnClickActivityBtn(bool active)
    {
        if (active)
        {
            m_Activity.gameObject.SetActive(true);
            m_Manage.gameObject.SetActive(false);
            m_Infomation.gameObject.SetActive(false);
            m_Member.gameObject.SetActive(false);

            RequestDanceGroupActivityStarGetInfo();
        }
        else
        {
            m_Activity.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The window is hidden first; the hall is entered only when the current scene object carries a
    /// WorldScene component, and nothing else happens if there is no current scene.
    /// </summary>
    private void OnClickGoToDanceGroupHallBtn()
    {
        UIMgr.HideUI(UIID);

        if (CSceneBehaviour.Current != null)
        {
            WorldScene worldScene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
            if (worldScene != null)
            {
                worldScene.EnterBuilding(UIFlag.UI_DanceGroupHall);
            }

            UIWnd worldUIWnd = UIMgr.GetUIWnd(UIFlag.UI_World);
            if (worldUIWnd != null)
            {
                WorldUI_Control worldUIControl = worldUIWnd.gameObject.GetComponent<WorldUI_Control>();
                if (worldUIControl != null)
                {
                }
            }
        }
    }

    private void OnClickCloseBtn()
    {
        UIMgr.HideUI(UIID);
    }

    /// <summary>
    /// Confirm callback of the yes/no box opened by RequestDismissGroup.
    /// </summary>
    private void DoDismiss()
    {
        GameMsg_C2S_DismissDanceGroup inputData = new GameMsg_C2S_DismissDanceGroup();
        MainLogic.SendMsg(inputData);
    }

    /// <summary>
    /// The tip text key is the prefix plus the server's result code, so a code of 3 looks up
    /// DanceGroup_QuitGroupRes_3. Only code 0 closes the window, and it does so when the player
    /// presses OK.
    /// </summary>
    private void OnQuitGroupRes(GameMsgBase msg)
    {
        GameMsg_S2C_ExitDanceGroupResult resultData = (GameMsg_S2C_ExitDanceGroupResult)msg;
        string resultStr = SystemTips.GetTipsContent("DanceGroup_QuitGroupRes_" + resultData.m_nResult.ToString());
        if (resultData.m_nResult == 0)
        {
            TipsBoxControl.ShowOKTipsBox(resultStr, OnClickCloseBtn);
        }
        else
        {
            TipsBoxControl.ShowOKTipsBox(resultStr, null);
        }
    }

    /// <summary>
    /// Success refreshes the dismiss countdown in the manage panel; the result text is shown for
    /// every code, including 0.
    /// </summary>
    private void OnDismissGroupRes(GameMsgBase msg)
    {
        GameMsg_S2C_DismissDanceGroupResult resultData = (GameMsg_S2C_DismissDanceGroupResult)msg;
        if (resultData.m_nResult == 0)
        {
            m_Manage.UpdateDismissTime();
        }
        string resultStr = SystemTips.GetTipsContent("DanceGroup_DismissGroupRes_" + resultData.m_nResult.ToString());
        TipsBoxControl.ShowOKTipsBox(resultStr, null);
    }

    /// <summary>
    /// Same flow as the dismiss reply: the countdown is refreshed on code 0, then the tip is shown.
    /// </summary>
    private void OnCancelDismissGroupRes(GameMsgBase msg)
    {
        GameMsg_S2C_CancelDismissDanceGroupResult resultData = (GameMsg_S2C_CancelDismissDanceGroupResult)msg;
        if (resultData.m_nResult == 0)
        {
            m_Manage.UpdateDismissTime();
        }
        string resultStr = SystemTips.GetTipsContent("DanceGroup_CancelDismissGroupRes_" + resultData.m_nResult.ToString());
        TipsBoxControl.ShowOKTipsBox(resultStr, null);
    }

    /// <summary>
    /// The manage panel's changeable fields are redrawn on success; the colour, badge, title-name
    /// and profile replies share this shape.
    /// </summary>
    private void OnChangeNameColorRes(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateDanceGroupColorResult resultData = (GameMsg_S2C_UpdateDanceGroupColorResult)msg;
        if (resultData.m_nResult == 0)
        {
            m_Manage.UpdateChangeInfo();
        }
        string resultStr = SystemTips.GetTipsContent("DanceGroup_ChangeNameColorRes_" + resultData.m_nResult.ToString());
        TipsBoxControl.ShowOKTipsBox(resultStr, null);
    }

    private void OnChangeLogoRes(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateDanceGroupBadgeResult resultData = (GameMsg_S2C_UpdateDanceGroupBadgeResult)msg;
        if (resultData.m_nResult == 0)
        {
            m_Manage.UpdateChangeInfo();
        }
        string resultStr = SystemTips.GetTipsContent("DanceGroup_ChangeLogoRes_" + resultData.m_nResult.ToString());
        TipsBoxControl.ShowOKTipsBox(resultStr, null);
    }

    private void OnChangePosTitleRes(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateDanceGroupTitleNameResult resultData = (GameMsg_S2C_UpdateDanceGroupTitleNameResult)msg;
        if (resultData.m_nResult == 0)
        {
            m_Manage.UpdateChangeInfo();
        }
        string resultStr = SystemTips.GetTipsContent("DanceGroup_ChangePosTitleRes_" + resultData.m_nResult.ToString());
        TipsBoxControl.ShowOKTipsBox(resultStr, null);
    }

    private void OnChangeIntroRes(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateDanceGroupProfileResult resultData = (GameMsg_S2C_UpdateDanceGroupProfileResult)msg;
        if (resultData.m_nResult == 0)
        {
            m_Manage.UpdateChangeInfo();
        }
        string resultStr = SystemTips.GetTipsContent("DanceGroup_ChangeIntroRes_" + resultData.m_nResult.ToString());
        TipsBoxControl.ShowOKTipsBox(resultStr, null);
    }

    /// <summary>
    /// The announcement reply refreshes only the briefing part of the manage panel, not all
    /// changeable fields.
    /// </summary>
    private void OnChangeBriefRes(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateDanceGroupAnnouncementResult resultData = (GameMsg_S2C_UpdateDanceGroupAnnouncementResult)msg;
        if (resultData.m_nResult == 0)
        {
            m_Manage.UpdateBrief();
        }
        string resultStr = SystemTips.GetTipsContent("DanceGroup_ChangeBriefRes_" + resultData.m_nResult.ToString());
        TipsBoxControl.ShowOKTipsBox(resultStr, null);
    }

    /// <summary>
    /// Position-change, kick-out and per-applicant replies only show the coded result text; the
    /// list views are updated by the member and apply update handlers instead.
    /// </summary>
    private void OnChangePosRes(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeDanceGroupTitleResult resultData = (GameMsg_S2C_ChangeDanceGroupTitleResult)msg;
        string resultStr = SystemTips.GetTipsContent("DanceGroup_ChangePosRes_" + resultData.m_nResult.ToString());
        TipsBoxControl.ShowOKTipsBox(resultStr, null);
    }

    private void OnKickOutRes(GameMsgBase msg)
    {
        GameMsg_S2C_KickOutDanceGroupMemberResult resultData = (GameMsg_S2C_KickOutDanceGroupMemberResult)msg;
        string resultStr = SystemTips.GetTipsContent("DanceGroup_KickOutRes_" + resultData.m_nResult.ToString());
        TipsBoxControl.ShowOKTipsBox(resultStr, null);
    }

    /// <summary>
    /// Success reruns InitAllInfo, which closes pop-ups and may hide the manage tab now that the
    /// player is no longer leader.
    /// </summary>
    private void OnChangeLeaderRes(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeDanceGroupLeaderResult resultData = (GameMsg_S2C_ChangeDanceGroupLeaderResult)msg;
        if (resultData.m_nResult == 0)
        {
            InitAllInfo();
        }
        string resultStr = SystemTips.GetTipsContent("DanceGroup_ChangeLeaderRes_" + resultData.m_nResult.ToString());
        TipsBoxControl.ShowOKTipsBox(resultStr, null);
    }

    private void OnGetApplyRes(GameMsgBase msg)
    {
        GameMsg_S2C_ReplyRequestEnterDanceGroupResult resultData = (GameMsg_S2C_ReplyRequestEnterDanceGroupResult)msg;
        string resultStr = SystemTips.GetTipsContent("DanceGroup_ApplyRes_" + resultData.m_nResult.ToString());
        TipsBoxControl.ShowOKTipsBox(resultStr, null);
    }

    /// <summary>
    /// The refresh runs before the codes are checked, so a success still reaches the else branch
    /// and shows the DanceGroup_ChangeNameRes_0 text.
    /// </summary>
    private void OnChangeNameRes(GameMsgBase msg)
    {
        GameMsg_S2C_RequestChangeDanceGroupNameResult resultData = (GameMsg_S2C_RequestChangeDanceGroupNameResult)msg;
        if (resultData.m_nResult == 0)
        {
            m_Manage.UpdateChangeInfo();
            UpdateMyDanceGroupInfo(resultData);
        }
        string resultStr = string.Empty;
        // Code 7 offers a purchase: the value 31023 is boxed as a ushort and passed to
        // OnGotoMallCart, which must unbox it as the same type.
        if (resultData.m_nResult == 7)
        {
            resultStr = SystemTips.GetTipsContent("DanceGroup_ChangeNameRes_7");
            TipsBoxControl.ShowYesNoTipsBox(resultStr, SystemTips.GetTipsContent("All_Buy"),
                                            OnGotoMallCart, (ushort)31023, null);
        }
        else if (resultData.m_nResult == 6)
        {
            // Code 6 formats the remaining cooldown; the tip receives an array whose first slot is
            // empty and whose second is the time string.
            string cdTimestr = SetCdTime(resultData.m_nCdTime);
            resultStr = SystemTips.GetTipsContent("DanceGroup_ChangeNameRes_6", new string[] { string.Empty, cdTimestr });
            TipsBoxControl.ShowOKTipsBox(resultStr, null);
        }
        else
        {
            resultStr = SystemTips.GetTipsContent("DanceGroup_ChangeNameRes_" + resultData.m_nResult.ToString());
            TipsBoxControl.ShowOKTipsBox(resultStr, null);
        }
    }

    /// <summary>
    /// Unboxing with (ushort) throws InvalidCastException unless the object was boxed as a ushort,
    /// which the caller above does. The cart is opened with a one-item list.
    /// </summary>
    private void OnGotoMallCart(object idObj)
    {
        ushort nGoodsId = (ushort)idObj;
        int cartType = (int)CartControl.CartType.DHZ_Diamond;
        List<ushort> listId = new List<ushort>();
        listId.Add(nGoodsId);
        CartControl.CallMallCart((CartControl.CartType)cartType, listId);
    }

    /// <summary>
    /// Turns a seconds count into HH:MM:SS. For example, 3725.5 gives hour (3725 % 86400) / 3600 =
    /// 1, minute 125 / 60 = 2 and second 3725 % 60 = 5, so the result is "01:02:05". Whole days are
    /// dropped by the modulo, so 90000 prints as "01:00:00". Zero or a negative value returns an
    /// empty string.
    /// </summary>
    private string SetCdTime(float times)
    {
        string strCd = string.Empty;
        if (times > 0)
        {
            int hour = (int)(times % (24 * 3600)) / 3600;
            int minute = (int)(times % 3600) / 60;
            int second = (int)(times) % 60;
            strCd = hour.ToString("D2") + ":" + minute.ToString("D2") + ":" + second.ToString("D2");
        }
        return strCd;
    }

    /// <summary>
    /// The tip is shown before the refresh here; the information panel is redrawn only on code 0.
    /// </summary>
    private void OnContributeRes(GameMsgBase msg)
    {
        GameMsg_S2C_RequestContributeResult resultData = (GameMsg_S2C_RequestContributeResult)msg;
        string resultStr = SystemTips.GetTipsContent("DanceGroup_ContributeRes_" + resultData.m_nResult.ToString());
        TipsBoxControl.ShowOKTipsBox(resultStr, null);
        if (resultData.m_nResult == 0)
        {
            UpdateMyDanceGroupInfo(resultData);
        }
    }

    /// <summary>
    /// An upgrade can change group data and member limits, so on success both the information panel
    /// and the member views are refreshed.
    /// </summary>
    private void OnUpgradeRes(GameMsgBase msg)
    {
        GameMsg_S2C_RequestUpgradeGroupResult resultData = (GameMsg_S2C_RequestUpgradeGroupResult)msg;
        string resultStr = SystemTips.GetTipsContent("DanceGroup_UpgradeRes_" + resultData.m_nResult.ToString());
        TipsBoxControl.ShowOKTipsBox(resultStr, null);
        if (resultData.m_nResult == 0)
        {
            UpdateMyDanceGroupInfo(resultData);
            UpdateGroupMemberList(resultData);
        }
    }

    /// <summary>
    /// Accepting recharge leaves this window: recharge is requested and then the window is hidden.
    /// </summary>
    private void OnRechargeEvent()
    {
        MainLogic.RequestRecharge();
        UIMgr.HideUI(UIID);
    }

    /// <summary>
    /// Yes-callback for the insufficient-money case of adding power; its reply goes to
    /// DanceGroupActivityAddPowerMCoin2MoneyResult.
    /// </summary>
    private void OnM2MoneyEvent()
    {
        GameMsg_C2S_DanceGroupActivtyStarAddPowerMCoin2Money inputData = new GameMsg_C2S_DanceGroupActivtyStarAddPowerMCoin2Money();
        MainLogic.SendMsg(inputData);
    }

    /// <summary>
    /// Registered for both the delete and the dismiss notice; any such message closes the window
    /// without reading it.
    /// </summary>
    private void DanceGroupRemoved(GameMsgBase msg)
    {
        UIMgr.HideUI(UIID);
    }

    /// <summary>
    /// The message is ignored, which lets the name, contribute and upgrade handlers reuse this with
    /// their own reply objects.
    /// </summary>
    private void UpdateMyDanceGroupInfo(GameMsgBase msg)
    {
        if (m_Infomation.gameObject.activeSelf)
        {
            m_Infomation.SetMyDanceGroupInfo();
        }
    }

    /// <summary>
    /// The announcement shows in both the information and manage panels, so each is redrawn if
    /// visible.
    /// </summary>
    private void UpdateDanceGroupAnnounce(GameMsgBase msg)
    {
        if (m_Infomation.gameObject.activeSelf)
        {
            m_Infomation.SetMyDanceGroupInfo();
        }
        if (m_Manage.gameObject.activeSelf)
        {
            m_Manage.UpdateBrief();
        }
    }

    private void UpdateDanceGroupProfile(GameMsgBase msg)
    {
        if (m_Manage.gameObject.activeSelf)
        {
            m_Manage.UpdateChangeInfo();
        }
    }

    /// <summary>
    /// Shared by the member-list result, the apply-list result and a successful upgrade. false
    /// tells the manage panel the change is not about the player's own record.
    /// </summary>
    private void UpdateGroupMemberList(GameMsgBase msg)
    {
        if (m_Member.gameObject.activeSelf)
        {
            m_Member.InitMemberList();
        }
        if (m_Manage.gameObject.activeSelf)
        {
            m_Manage.UpdateMemberList(false);
        }
    }

    /// <summary>
    /// When the updated member is the player, the position may have changed, so the information
    /// panel and the manage rights are re-evaluated before the lists are redrawn.
    /// </summary>
    private void UpdateGroupMemberListInfo(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateDanceGroupMember resultData = (GameMsg_S2C_UpdateDanceGroupMember)msg;
        bool isMe = false;
        if (resultData.m_MemberInfo.m_nRoleId == NewPlayer.MainPlayer.RoleAttr.RoleID)
        {
            isMe = true;
            if (m_Infomation.gameObject.activeSelf)
            {
                m_Infomation.SetMyDanceGroupInfo();
            }
            // On losing rights while the manage tab is selected, the info tab is checked first and
            // the manage checkbox is hidden after, so no hidden tab is left as the current one.
            if (MyDanceGroupData.m_MyPosition < (ushort)PositionLev.Operater)
            {
                if (m_ManageCheckbox.isChecked)
                {
                    m_InfoCheckbox.CheckedInstantly = true;
                }
                m_ManageCheckbox.gameObject.SetActive(false);
            }
            else
            {
                m_ManageCheckbox.gameObject.SetActive(true);
            }
        }

        if (m_Member.gameObject.activeSelf)
        {
            m_Member.InitMemberList();
        }
        if (m_Manage.gameObject.activeSelf)
        {
            // isMe lets the manage panel react differently when the player's own entry changed.
            m_Manage.UpdateMemberList(isMe);
        }
    }

    /// <summary>
    /// Used for both an applicant update and an applicant removal; only the manage panel shows the
    /// apply list.
    /// </summary>
    private void UpdateApplyMemberList(GameMsgBase msg)
    {
        if (m_Manage.gameObject.activeSelf)
        {
            m_Manage.UpdateApplyList();
        }
    }

    /// <summary>
    /// Ignored unless the ChangeTuanhui dialog is open. On success it shows the badge page; on any
    /// error the dialog is closed.
    /// </summary>
    private void SelectDanceGroupTuanhuiResult(GameMsgBase msg)
    {
        if (m_ChangeTuanhui.gameObject.activeSelf)
        {
            GameMsg_S2C_SelectDanceGroupTuanhuiResult resultData = (GameMsg_S2C_SelectDanceGroupTuanhuiResult)msg;
            if (resultData.m_nErrorCode == 0)
            {
                m_ChangeTuanhui.ShowTuanhuiInfo((int)eTuanhuiItemType.ETuanhuiItem_Badge, true);
            }
            else
            {
                m_ChangeTuanhui.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// On success the page for the type the server unlocked is redrawn. Error codes 5 and 8 show
    /// tips; other codes are silent.
    /// </summary>
    private void UnlockDanceGroupTuanhuiResult(GameMsgBase msg)
    {
        if (m_ChangeTuanhui.gameObject.activeSelf)
        {
            GameMsg_S2C_UnlockDanceGroupTuanhuiResult resultData = (GameMsg_S2C_UnlockDanceGroupTuanhuiResult)msg;
            if (resultData.m_nErrorCode == 0)
            {
                if (resultData.m_nType == (ushort)eTuanhuiItemType.ETuanhuiItem_Badge)
                {
                    m_ChangeTuanhui.ShowTuanhuiInfo((int)eTuanhuiItemType.ETuanhuiItem_Badge, false);
                }
                else
                {
                    m_ChangeTuanhui.ShowTuanhuiInfo((int)eTuanhuiItemType.ETuanhuiItem_Effect, false);
                }
            }
            else
            {
                if (resultData.m_nErrorCode == 5)
                {
                    string strTips = SystemTips.GetTipsContent("DanceGroup_TanhuiEffectUnlock_NoEnoughRes");
                    TipsBoxControl.ShowOKTipsBox(strTips, null);
                }
                else if (resultData.m_nErrorCode == 8)
                {
                    string strTips = SystemTips.GetTipsContent("DanceGroup_TanhuiEffectUnlock_HasUnlocked");
                    TipsBoxControl.ShowOKTipsBox(strTips, null);
                }
            }
        }
    }

    /// <summary>
    /// Passed straight to the manage panel, whether or not it is visible, so the logo button there
    /// can reflect the save result code.
    /// </summary>
    private void SaveDanceGroupTuanhuiResult(GameMsgBase msg)
    {
        GameMsg_S2C_SaveDanceGroupTuanhuiResult resultData = (GameMsg_S2C_SaveDanceGroupTuanhuiResult)msg;
        m_Manage.ChangeLogoBtnState(resultData.m_nErrorCode);
    }

    /// <summary>
    /// The star info is applied only when the server reports no error and the activity panel is
    /// still open.
    /// </summary>
    private void DanceGroupActivityStarGetInfo(GameMsgBase msg)
    {
        if (m_Activity.gameObject.activeSelf)
        {
            GameMsg_S2C_DanceGroupActivityStarGetInfoResult resultData = (GameMsg_S2C_DanceGroupActivityStarGetInfoResult)msg;
            if (resultData.m_nErrorCode == 0)
            {
                m_Activity.InitActivity(false);
            }
        }
    }

    /// <summary>
    /// Registered in Start but does nothing with the power-info reply.
    /// </summary>
    private void DanceGroupActivityStarGetPowerInfo(GameMsgBase msg)
    {
    }

    /// <summary>
    /// Success resets the power display and may show the first-login reward. Codes 7 and 8 offer
    /// follow-up actions: 7 converts currency through OnM2MoneyEvent and 8 goes to recharge; codes
    /// 4, 5 and 9 only show tips.
    /// </summary>
    private void DanceGroupActivityAddPower(GameMsgBase msg)
    {
        if (m_Activity.gameObject.activeSelf)
        {
            GameMg_S2C_DanceGroupActivityAddPowerResult resultData = (GameMg_S2C_DanceGroupActivityAddPowerResult)msg;
            if (resultData.m_nErrorCode == 0)
            {
                m_Activity.ResetPower();
                if (resultData.m_bReward)
                {
                    m_Activity.ShowFirstLoginReward();
                }
            }
            else
            {
                if (resultData.m_nErrorCode == 4)
                {
                    string strTips = SystemTips.GetTipsContent("DanceGroup_ActivityNumlimit");
                    TipsBoxControl.ShowOKTipsBox(strTips, null);
                }
                else if (resultData.m_nErrorCode == 5)
                {
                    string strTips = SystemTips.GetTipsContent("DanceGroup_ActivityMaxStar");
                    TipsBoxControl.ShowOKTipsBox(strTips, null);
                }
                else if (resultData.m_nErrorCode == 7)
                {
                    string strTips = SystemTips.GetTipsContent("DanceGroup_ActivityStar_NoEnoughMoney");
                    TipsBoxControl.ShowYesNoTipsBox(strTips, OnM2MoneyEvent, null);
                }
                else if (resultData.m_nErrorCode == 8)
                {
                    string strTips = SystemTips.GetTipsContent("DanceGroup_ActivtyStar_NoEnoughMCoin");
                    TipsBoxControl.ShowYesNoTipsBox(strTips, OnRechargeEvent, null);
                }
                else if (resultData.m_nErrorCode == 9)
                {
                    string strTips = SystemTips.GetTipsContent("DanceGroup_ActivtyStar_JoinDGSameDay");
                    TipsBoxControl.ShowOKTipsBox(strTips, null);
                }
            }
        }
    }

    /// <summary>
    /// Only failure is handled; it offers recharge, the same as code 8 of the add-power reply.
    /// </summary>
    private void DanceGroupActivityAddPowerMCoin2MoneyResult(GameMsgBase msg)
    {
        GameMsg_S2C_DanceGroupActivityStarAddPowerMCoin2MoneyResult resultData = (GameMsg_S2C_DanceGroupActivityStarAddPowerMCoin2MoneyResult)msg;
        if (resultData.m_nErrorCode != 0)
        {
            string strTips = SystemTips.GetTipsContent("DanceGroup_ActivtyStar_NoEnoughMCoin");
            TipsBoxControl.ShowYesNoTipsBox(strTips, OnRechargeEvent, null);
        }
    }

    /// <summary>
    /// Power added by others is passed to the activity panel only while it is visible.
    /// </summary>
    private void DanceGroupActivityAddPowerNotify(GameMsgBase msg)
    {
        if (m_Activity.gameObject.activeSelf)
        {
            GameMsg_S2C_DanceGroupActivityStarAddPowerNotify resultData = (GameMsg_S2C_DanceGroupActivityStarAddPowerNotify)msg;
            m_Activity.AddPowerNotify(resultData);
        }
    }

    /// <summary>
    /// On success the packet for the returned star level is opened. Codes 6 and 9 show tips; other
    /// codes are silent.
    /// </summary>
    private void DanceGroupActivityStarOpenPacketResult(GameMsgBase msg)
    {
        if (m_Activity.gameObject.activeSelf)
        {
            GameMsg_S2C_DanceGroupActivityStarOpenPacketResult resultData = (GameMsg_S2C_DanceGroupActivityStarOpenPacketResult)msg;
            if (resultData.m_nErrorCode == 0)
            {
                m_Activity.OpenPacket(resultData.m_nStarLevel);
            }
            else
            {
                if (resultData.m_nErrorCode == 6)
                {
                    string strTips = SystemTips.GetTipsContent("DanceGroup_ActivityOpenedPacket");
                    TipsBoxControl.ShowOKTipsBox(strTips, null);
                }
                else if (resultData.m_nErrorCode == 9)
                {
                    string strTips = SystemTips.GetTipsContent("DanceGroup_ActivtyStar_JoinDGSameDay");
                    TipsBoxControl.ShowOKTipsBox(strTips, null);
                }
            }
        }
    }

    /// <summary>
    /// A reset always sends a new info request, even with the panel hidden; the reply handler then
    /// decides whether to apply it.
    /// </summary>
    private void DanceGroupActivityReset(GameMsgBase msg)
    {
        GameMsg_C2S_DanceGroupActivityStarGetInfo inputData = new GameMsg_C2S_DanceGroupActivityStarGetInfo();
        MainLogic.SendMsg(inputData);
    }

    /// <summary>
    /// The shop panel is filled from the reply only while it is open and the error code is 0.
    /// </summary>
    private void DanceGroupShopGetInfoResult(GameMsgBase msg)
    {
        if (m_Shop.gameObject.activeSelf)
        {
            GameMsg_S2C_DanceGroupShopGetInfoResult resultData = (GameMsg_S2C_DanceGroupShopGetInfoResult)msg;
            if (resultData.m_nErrorCode == 0)
            {
                m_Shop.InitShopInfo(resultData);
            }
        }
    }

    /// <summary>
    /// On success only the exchanged item's count is updated, by id, rather than reloading the
    /// shop. Codes 4 and 5 explain a refusal.
    /// </summary>
    private void DanceGroupShopExchangeResult(GameMsgBase msg)
    {
        if (m_Shop.gameObject.activeSelf)
        {
            GameMsg_S2C_DanceGroupShopExchangeResult resultData = (GameMsg_S2C_DanceGroupShopExchangeResult)msg;
            if (resultData.m_nErrorCode == 0)
            {
                m_Shop.ChangeExchangeCount(resultData.m_nId, resultData.m_nUseCount);
            }
            else
            {
                if (resultData.m_nErrorCode == 4)
                {
                    string strTips = SystemTips.GetTipsContent("DanceGroup_ShopNotEnoughContribution");
                    TipsBoxControl.ShowOKTipsBox(strTips, null);
                }
                else if (resultData.m_nErrorCode == 5)
                {
                    string strTips = SystemTips.GetTipsContent("DanceGroup_ShopLimitExchangCount");
                    TipsBoxControl.ShowOKTipsBox(strTips, null);
                }
            }
        }
    }

    /// <summary>
    /// A batch accept shows the accepted count, or the DanceGroup_ApplyRes_6 text when none were
    /// accepted; a batch deny has its own text.
    /// </summary>
    private void OnGetListApplyRes(GameMsgBase msg)
    {
        GameMsg_S2C_ReplyRequestListEnterDanceGroupResult resultData = (GameMsg_S2C_ReplyRequestListEnterDanceGroupResult)msg;       
        if (resultData.m_bAllow)
        {
            if (resultData.m_nAllowCount != 0)
            {
                string strCount = resultData.m_nAllowCount.ToString();
                string resultStr = SystemTips.GetTipsContent("DanceGroup_ApplyRes_BatchAccept", new string[] { string.Empty, strCount });
                TipsBoxControl.ShowOKTipsBox(resultStr, null);
            }
            else
            {
                string resultStr = SystemTips.GetTipsContent("DanceGroup_ApplyRes_6");
                TipsBoxControl.ShowOKTipsBox(resultStr, null);
            }

        }
        else
        {
            string resultStr = SystemTips.GetTipsContent("DanceGroup_ApplyRes_BatchDeny");
            TipsBoxControl.ShowOKTipsBox(resultStr, null);
        }

        // Applicant items whose role id is no longer in the apply map are dropped. They are
        // collected first and removed in a second loop, because removing from a List while a
        // foreach walks it throws InvalidOperationException.
        List<MyDanceGroupUI_Manage_ApplyItem> tmpApplyList = new List<MyDanceGroupUI_Manage_ApplyItem>();
        foreach (MyDanceGroupUI_Manage_ApplyItem item in MyDanceGroupData.m_ManagerApplyItemList)
        {
            if (!MyDanceGroupData.m_ApplyMemberMap.ContainsKey(item.m_ApplyInfo.m_nRoleID))
            {
                tmpApplyList.Add(item);
            }
        }
        foreach (MyDanceGroupUI_Manage_ApplyItem item in tmpApplyList)
        {
            MyDanceGroupData.m_ManagerApplyItemList.Remove(item);
        }
    }


    /// <summary>
    /// The manage panel's record list is updated on success whether or not that panel is visible.
    /// </summary>
    private void DanceGroupGetRecordsResult(GameMsgBase msg)
    {
        GameMsg_S2C_DanceGroupGetRecrodsResult resultData = (GameMsg_S2C_DanceGroupGetRecrodsResult)msg;
        if (resultData.m_nErrorCode == 0)
        {
            m_Manage.UpdateRecordList(false, null);
        }
    }

    /// <summary>
    /// Returns at once. The coroutine runs on MainGame.maingame rather than on this component, so
    /// it keeps running if this window's GameObject is deactivated.
    /// </summary>
    public void AddEffectPartSync(EffectBase effectBase, int nEffectId, bool bShowLoading)
    {
        MainGame.maingame.StartCoroutine(LoadEffectPartAsyn(effectBase, nEffectId, bShowLoading));
    }

    /// <summary>
    /// The old effect is released under its old name before EffectName is overwritten, so the
    /// release matches what was loaded. If no effect info exists for the id, nothing new is loaded,
    /// but the loading indicator is still turned off.
    /// </summary>
    public IEnumerator LoadEffectPartAsyn(EffectBase effectBase, int nEffectId, bool bShowLoading)
    {
        if (bShowLoading)
        {
            LoadingControl.ShowLoading(true);
        }

        UnloadEffectSync(effectBase);

        CTuanhuiEffectInfo effectInfo = StaticData.EffectInfoMgr.GetTuanhuiEffectInfoById((ushort)nEffectId);
        if (effectInfo != null)
        {
            effectBase.EffectName = effectInfo.m_name;
            // The inner iterator is stepped by hand with one frame per step. Any value it yields
            // is not passed to Unity, so waits inside it become frame-by-frame polling.
            IEnumerator itor = _LoadEffectAsync(effectBase);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        if (bShowLoading)
        {
            LoadingControl.ShowLoading(false);
        }
    }

    /// <summary>
    /// Does nothing when EffectName is null or empty. The loaded asset is looked up again by name
    /// after loading, and nothing is created if it is not found.
    /// </summary>
    private IEnumerator _LoadEffectAsync(EffectBase effectBase)
    {
        if (!string.IsNullOrEmpty(effectBase.EffectName))
        {
            IEnumerator itor = EffectLoader.LoadEffectAsync(effectBase.EffectName);
            while (itor.MoveNext()) { yield return null; }

            GameObject effectAsset = EffectLoader.GetEffectSource(effectBase.EffectName);
            if (effectAsset != null)
            {
                // Assumes the effect is an EffectElemTuanhui; any other EffectBase makes these
                // casts throw InvalidCastException.
                effectBase.EffectMain = (GameObject)GameObject.Instantiate(effectAsset);
                // Placed under the parent of the element's transform at its world position, with
                // unit scale, and moved to the UI layer so the UI camera renders it.
                effectBase.EffectMain.transform.parent = ((EffectElemTuanhui)effectBase).tf.parent;
                effectBase.EffectMain.transform.position = ((EffectElemTuanhui)effectBase).Pos;
                Vector3 scale = Vector3.one;
                effectBase.EffectMain.transform.localScale = scale;
                GlobalFunc.SetLayer(effectBase.EffectMain, GameLayer.UI, true);
            }
        }
    }

    /// <summary>
    /// EffectMain is cleared before the object is destroyed and the name released. A second call
    /// therefore finds no object and does nothing, so unloading twice does not release the name
    /// twice.
    /// </summary>
    public void UnloadEffectSync(EffectBase effectBase)
    {
        if (effectBase != null && !string.IsNullOrEmpty(effectBase.EffectName))
        {
            GameObject effectObj = effectBase.EffectMain;
            if (effectObj != null)
            {
                effectBase.EffectMain = null;
                GameObject.Destroy(effectObj);
                EffectLoader.ReleaseEffect(effectBase.EffectName);
            }
        }
    }
}
