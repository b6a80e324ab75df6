/*
 * Confirm dialog for sending a couple application to the role passed in ExData. Confirm sends the
 * request and waits for a success or failure reply, handled by processors registered in Start.
 * Success shows a tip whose OK closes the window. On failure the tip is chosen by error type, and
 * one type offers to open the mall cart.
 */
using UnityEngine;
using System.Collections.Generic;


public class CoupleUI_ApplyControl : UIWnd
{
    [SerializeField]
    private UILabel m_RoleName;

    private CoupleApplyData m_TargetRole;

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null && wndData.ExData != null)
        {
            m_TargetRole = (CoupleApplyData)wndData.ExData;

            m_RoleName.text = m_TargetRole.m_RoleName;
        }

        base.OnShowWnd(wndData);
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendCoupleApplySuc, new NetMsgProcessor(OnSendApplySuc));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendCoupleApplyFail, new NetMsgProcessor(OnSendApplyFail));
    }

    //点击查看
    void OnClickViewBtn()
    {
        if (m_TargetRole != null && m_TargetRole.m_RoleId != 0 && m_TargetRole.m_RoleId != NewPlayer.MainPlayer.RoleAttr.RoleID)
        {
            MainLogic.RequestViewInfocard(m_TargetRole.m_RoleId);
        }
    }

    //请求申请情侣关系
    void OnClickConfirmBtn()
    {
        // Reads m_TargetRole, so OnShowWnd must have stored a target first.
        GameMsg_C2S_SendCoupleApply msg = new GameMsg_C2S_SendCoupleApply();

        msg.m_TargetId = m_TargetRole.m_RoleId;

        MainLogic.SendMsg(msg);

        MsgWaitControl.StartWaiting(new GameMsgType[2] { GameMsgType.MSG_S2C_SendCoupleApplySuc, GameMsgType.MSG_S2C_SendCoupleApplyFail });
    }
    //关闭
    void OnClickCancelBtn()
    {
        UIMgr.HideUI(UIID);
    }

    #region Msg
    void OnSendApplySuc(GameMsgBase msg)
    {
        string strTip = SystemTips.GetTipsContent("Couple_ApplySuc");
        TipsBoxControl.ShowOKTipsBox(strTip, OnClickCancelBtn);
    }
    void OnSendApplyFail(GameMsgBase msg)
    {
        GameMsg_S2C_SendCoupleApplyFail applyFail = (GameMsg_S2C_SendCoupleApplyFail)msg;
        string strTip = string.Empty;
        // Type 5 offers a buy button and passes the item id as a ushort, so the unboxing cast in
        // OnGotoMallCart matches. Types 3 and 8 fill the tip with the minimum couple level. All
        // other types show the plain error tip.
        if (applyFail.m_ErrorType == 5)
        {
            strTip = SystemTips.GetTipsContent(applyFail.m_Error);
            TipsBoxControl.ShowYesNoTipsBox(strTip, SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, (ushort)31017, null, null);
        }
        else if (applyFail.m_ErrorType == 3 || applyFail.m_ErrorType == 8)
        {
            strTip = SystemTips.GetTipsContent(applyFail.m_Error, string.Empty, StaticData.SysMgr.m_MinLevForCouple.ToString());
            TipsBoxControl.ShowOKTipsBox(strTip, null);
        }
        else
        {
            strTip = SystemTips.GetTipsContent(applyFail.m_Error);
            TipsBoxControl.ShowOKTipsBox(strTip, null);
        }

    }

    void OnGotoMallCart(object idObj)
    {
        // The object must be a boxed ushort or this cast throws InvalidCastException; the id is
        // sent as a one-item list with cart type 4.
        ushort id = (ushort)idObj;
        int cartType = 4;
        List<ushort> idList = new List<ushort>();
        idList.Add(id);

        CartControl.CallMallCart((CartControl.CartType)cartType, idList);
    }
    #endregion
}
