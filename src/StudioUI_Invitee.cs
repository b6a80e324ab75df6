/*
 * Shows a studio invitation with a 60-second countdown, using the invitee data passed as the
 * window's ExData. Confirm, cancel and timeout each send one response message carrying the accept
 * flag and the stored room ID, then hide the window. The relation line reads "invited by couple"
 * or "invited by friend" depending on whether the inviter is the player's couple.
 */
using UnityEngine;

/// <summary>
/// 演播室的被邀请Ui
/// </summary>
public class StudioUI_Invitee : UIWnd
{
    //邀请人的昵称
    [SerializeField]
    private UILabel m_InviterLabel;

    //倒计时文本
    [SerializeField]
    private UILabel m_TimeLabel;

    [SerializeField]
    private UILabel m_IviteRelation;

    //被邀请的数据
    private StudioInviteeData m_InviteeData = null;

    //倒计时
    private float m_fTimeLeft = 60.0f;

    /// <summary>
    /// 界面显示时，显示相关数据
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null && wndData.ExData != null)
        {
            // The stored data is also used later by the response, the relation text and the info
            // card request.
            m_InviteeData = (StudioInviteeData)wndData.ExData;
            this.BeInvited(m_InviteeData.RoomID, m_InviteeData.InviterName);
        }

        string tpis = string.Empty;
        // Uses the couple text only when the player has a couple and that couple's role ID equals
        // the inviter's role ID.
        if (CoupleData.m_HasCouple && CoupleData.m_MyCoupleInfo.m_CoupleRoleId == m_InviteeData.RoleId)
        {
            tpis = SystemTips.GetTipsContent("Studio_InviteByCouple");
        }
        else
        {
            tpis = SystemTips.GetTipsContent("Studio_InviteByFriend");
        }
        m_IviteRelation.text = tpis;

        base.OnShowWnd(wndData);
    }

    /// <summary>
    /// 倒计时更新
    /// </summary>
    void Update()
    {
        this.m_fTimeLeft -= Time.deltaTime;
        // If no button is pressed, the invitation is declined automatically once the countdown
        // reaches zero.
        if (this.m_fTimeLeft <= 0)
        {
            this.ResponseInviter(false);
            UIMgr.HideUI(UIID);
        }
        else
        {
            // Rounds up so the label never shows 00 while time is left. For example, 59.3 seconds
            // gives 59 + 1 = 60, and 0.4 seconds gives "01" because D2 pads to two digits.
            int nLeftNum = (int)this.m_fTimeLeft + 1;
            m_TimeLabel.text = nLeftNum.ToString("D2");
        }
    }

    /// <summary>
    /// 确认按钮
    /// </summary>
    private void OnConfirmClick(GameObject obj)
    {
        this.ResponseInviter(true);
        UIMgr.HideUI(UIID);
    }

    /// <summary>
    /// 取消按钮
    /// </summary>
    private void OnCancelClick(GameObject obj)
    {
        this.ResponseInviter(false);
        UIMgr.HideUI(UIID);
    }

    /// <summary>
    /// 被邀请
    /// </summary>
    private void BeInvited(uint roomID, string inviterName)
    {
        // The countdown is reset on every show because the window object and its fields persist
        // between invitations.
        this.m_fTimeLeft = 60.0f;
        m_TimeLabel.text = "60";
        m_InviterLabel.text = inviterName;
    }

    /// <summary>
    /// 对邀请进行反馈
    /// </summary>
    private void ResponseInviter(bool bAccept)
    {
        MainLogic.SendMsg(new GameMsg_C2S_InviteeStudioResponse
        {
            m_bAccept = bAccept,
            m_nRoomID = m_InviteeData.RoomID
        });
    }

    /// <summary>
    /// 查看好友信息
    /// </summary>
    private void ScanInfoClickEvent()
    {
        MainLogic.RequestViewInfocard(m_InviteeData.RoleId);
    }
}
