/*
 * Handles an incoming couple application: the window shows the applicant and lets the player view
 * the applicant's card, accept, ignore or open the refuse sub-panel. Accepting sends the accept
 * message and waits for a success or failure reply, handled by the processors registered in Start.
 * On success the couple is recorded in CoupleData, and the window closes when its tip is
 * confirmed. The refuse sub-panel calls back into RequestRefuse with the chosen reason, which
 * sends the refusal and closes the window.
 */
using UnityEngine;



public class CoupleUI_AcceptControl : UIWnd {
    [SerializeField]
    private UILabel m_RoleName;
    [SerializeField]
    private GameObject m_AgreeCon;
    [SerializeField]
    private UILabel m_AgreeRoleName;
    [SerializeField]
    private CoupleUI_AcceptRefuse m_RefuseCon;

    private CoupleApplyData m_ApplyRole;

    public override void OnShowWnd(WndData wndData)
    {
        // Without ExData the previous applicant and panel state are kept; with it, both the agree
        // and refuse panels are hidden so the window opens on its base view.
        if (wndData != null && wndData.ExData != null)
        {
            m_ApplyRole = (CoupleApplyData)wndData.ExData;

            m_RoleName.text = m_ApplyRole.m_RoleName;

            m_AgreeCon.SetActive(false);
            m_RefuseCon.gameObject.SetActive(false);
        }

        base.OnShowWnd(wndData);
    }

    //请求同意
    public void RequestAgree()
    {
        // Reads m_ApplyRole, so OnShowWnd must have stored an applicant first.
        GameMsg_C2S_AcceptCoupleApply msg = new GameMsg_C2S_AcceptCoupleApply();

        msg.m_RoleId = m_ApplyRole.m_RoleId;

        MainLogic.SendMsg(msg);

        MsgWaitControl.StartWaiting(new GameMsgType[2] { GameMsgType.MSG_S2C_AcceptCoupleRequestSuc, GameMsgType.MSG_S2C_AcceptCoupleRequestFail });
    }
    //请求忽略
    public void RequestRefuse(string reason)
    {
        GameMsg_C2S_RefuseCoupleApply msg = new GameMsg_C2S_RefuseCoupleApply();

        msg.m_RoleId = m_ApplyRole.m_RoleId;
        msg.m_Reason = reason;

        MainLogic.SendMsg(msg);

        OnClickCloseBtn();
    }
    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AcceptCoupleRequestSuc, new NetMsgProcessor(OnAcceptSuc));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AcceptCoupleRequestFail, new NetMsgProcessor(OnAcceptFail));
    }

    //点击查看
    void OnClickViewBtn()
    {
        // Skips a missing applicant, a zero id and the player's own id.
        if (m_ApplyRole != null && m_ApplyRole.m_RoleId != 0 && m_ApplyRole.m_RoleId != NewPlayer.MainPlayer.RoleAttr.RoleID)
        {
            MainLogic.RequestViewInfocard(m_ApplyRole.m_RoleId);
        }
    }

    //同意
    void OnClickAgreeBtn()
    {
        RequestAgree();
    }

    //拒绝
    void OnClickRefuseBtn()
    {
        m_RefuseCon.gameObject.SetActive(true);

        m_RefuseCon.InitRefuseInfo(m_ApplyRole.m_RoleName);
    }

    //关闭
    void OnClickCloseBtn()
    {
        UIMgr.HideUI(UIID);
    }

    //忽略
    void OnClickIgnorBtn()
    {
        RequestRefuse(string.Empty);

        OnClickCloseBtn();
    }

    void OnAcceptSuc(GameMsgBase msg)
    {
        GameMsg_S2C_AcceptCoupleRequestSuc acceptSuc = (GameMsg_S2C_AcceptCoupleRequestSuc)msg;

        // The couple record is built from the reply message, not from m_ApplyRole.
        CoupleData.BeCouple(new CoupleInfo() { m_CoupleRoleId = acceptSuc.m_RoleId, m_CoupleName = acceptSuc.m_RoleName, m_CoupleDate = acceptSuc.m_CoupleDate });

        string strTip = SystemTips.GetTipsContent("Couple_AcceptSuc", string.Empty, acceptSuc.m_RoleName);
        TipsBoxControl.ShowOKTipsBox(strTip, OnClickCloseBtn);
    }
    void OnAcceptFail(GameMsgBase msg)
    {
        GameMsg_S2C_AcceptCoupleRequestFail acceptFail = (GameMsg_S2C_AcceptCoupleRequestFail)msg;

        // The reply carries a tip key, which is resolved to text here; the tip leaves the window
        // open.
        string strTip = SystemTips.GetTipsContent(acceptFail.m_strError);
        TipsBoxControl.ShowOKTipsBox(strTip, null);
    }
}
