/*
 * Invitation window: OnShowWnd reads an InviteeData from the window data, fills the inviter, room
 * and mode labels, and colours the inviter's name by VIP level. A 30-second countdown runs in
 * Update. Accepting, declining or the countdown reaching zero each send an invitee response for
 * the room and hide the window.
 */
using System;
using UnityEngine;

public class LobbyUI_DRoomInvitee : UIWnd
{
    #region Fields and Consts

    [SerializeField]
    private UILabel m_InviterLabel;
    [SerializeField]
    private UILabel m_RoomLabel;
    [SerializeField]
    private UILabel m_ModeLabel;
    [SerializeField]
    private UILabel m_TimeLabel;

    private InviteeData m_InviteeData = null;

    private float m_fTimeLeft = 30.0f;

	#endregion

    #region Methods

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null && wndData.ExData != null)
        {
            m_InviteeData = (InviteeData)wndData.ExData;

			BeInvited(m_InviteeData.RoomID, m_InviteeData.SongMode, m_InviteeData.InviterName);

			// The VIP level counts only when the inviter is flagged VIP and the level is above
			// zero; otherwise level 0 picks the colour.
			UInt16 nVIPLevel = 0;
			if (m_InviteeData.m_bIsVIP && m_InviteeData.m_nVIPLevel > 0)
			{
				nVIPLevel = m_InviteeData.m_nVIPLevel;
			}
			m_InviterLabel.color = VIPData.GetVIPNameColor(nVIPLevel);
        }

        base.OnShowWnd(wndData);
    }

    #endregion

    #region Event

    private void Update()
    {
        m_fTimeLeft -= Time.deltaTime;
        if (m_fTimeLeft <= 0.0f)
        {
            ResponseInviter(false);
            UIMgr.HideUI(UIID);
        }
        else
        {
            // Rounds up for display: 29.4 seconds left shows 30 and 0.3 shows 01, so 00 never
            // appears before the decline is sent.
            int iTime = (int)(m_fTimeLeft) + 1;
            m_TimeLabel.text = iTime.ToString("D2");
        }
    }

    private void OnConfirmClick(GameObject obj)
    {
        ResponseInviter(true);
		UIMgr.HideUI(UIID);
    }

    private void OnCancelClick(GameObject obj)
    {
        ResponseInviter(false);
		UIMgr.HideUI(UIID);
    }

    private void BeInvited(uint roomID, SongMode mode, string inviterName)
    {
		// The countdown restarts for each invitation shown.
		m_fTimeLeft 			= 30.0f;
		m_TimeLabel.text 		= "30";

        m_InviterLabel.text		= inviterName;
        // Padded to at least three digits: room 7 shows 007, and room 1234 shows 1234.
        m_RoomLabel.text		= roomID.ToString("D3");


        // A mode without a branch here, such as SongMode.None, leaves the mode label's previous
        // text.
        if (mode == SongMode.Taiko)
        {
            m_ModeLabel.text = SystemTips.GetTipsContent("All_TaikoMode");
        }
        else if (mode == SongMode.Tradition)
        {
            m_ModeLabel.text = SystemTips.GetTipsContent("All_TraditionMode");
        }
        else if (mode == SongMode.Osu)
        {
            m_ModeLabel.text = SystemTips.GetTipsContent("All_OsuMode");
        }
        else if (mode == SongMode.Rhythm)
        {
            m_ModeLabel.text = SystemTips.GetTipsContent("All_RhythmMode");
        }
        else if (mode == SongMode.HeartBeat)
        {
            m_ModeLabel.text = SystemTips.GetTipsContent("All_HeartBeatMode");
        }
    }

    private void ResponseInviter(bool bAccept)
    {
        MainLogic.SendMsg(new GameMsg_C2S_InviteeResponse()
        {
            m_bAccept       = bAccept,
            m_nPhoneOS      = (byte)GlobalFunc.GetPhoneOS(),
            m_nRoomID       = m_InviteeData.RoomID,
        });
	}
	

		/// <summary>
		/// 扫描邀请人名片信息按钮点击事件。
		/// </summary>
		private void ScanInfoClickEvent()
		{
			MainLogic.RequestViewInfocard(m_InviteeData.RoleId);
		}

		#endregion
	}

	/// <summary>
	/// Payload passed to the invitation window as WndData.ExData. RoleId identifies the inviter for
	/// the info-card request.
	/// </summary>
	public class InviteeData
	{
		public uint RoomID { get; set; }
		public SongMode SongMode { get; set; }
		public string InviterName { get; set; }
		public UInt32 RoleId {get; set;}
		public bool m_bIsVIP = false;
		public UInt16 m_nVIPLevel = 0;
    }
