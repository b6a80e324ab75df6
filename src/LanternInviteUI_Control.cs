/*
 * Handles a friend's invitation to a lantern stage with a countdown that declines automatically.
 * OnShowWnd takes a LanternInviteData from the window data and fills the labels; Update ticks the
 * timer; ResponseInvite sends the answer, closing the window on decline and, on accept, waiting
 * for either a failure or stage entry. A failure reply shows the server's error and closes the
 * window when dismissed.
 */
using UnityEngine;

/// <summary>
/// Invite payload passed to the window as WndData.ExData.
/// </summary>
public class LanternInviteData
{
    public byte m_ZoneIndex = 0;
    public string m_ZoneName = string.Empty;
    public byte m_StageIndex = 0;
    public uint m_FriendId = 0;
    public string m_FriendName = string.Empty;
    public bool m_IsVIP = false;
    public ushort m_VIPLevel = 0;
}

public class LanternInviteUI_Control : UIWnd
{
    [SerializeField]
    private UILabel m_FriendName;
    [SerializeField]
    private UILabel m_ZoneName;
    [SerializeField]
    private UILabel m_StageIndex;
    [SerializeField]
    private UILabel m_TimeRemain;
    private LanternInviteData m_InviteData;

    private bool m_CountDown = false;
    /// <summary>
    /// Seconds left, ticked by Update.
    /// </summary>
    private float m_Time = 10;

    public override void OnShowWnd(WndData wndData)
    {
        // Without ExData the previous invite data and timer state are left as they were.
        if (wndData != null && wndData.ExData != null)
        {
            m_InviteData = (LanternInviteData)wndData.ExData;
            InitInviteInfo();
        }

        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        base.OnHideWnd();
    }

    // Use this for initialization
	void Start () 
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AnswerLanternRequestFail, OnAnswerLanternRequestFail);
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (m_CountDown)
        {
            m_Time -= Time.deltaTime;
            // Truncation toward zero: -0.5 still gives 0 and shows "00:00", so the automatic
            // decline fires only once m_Time reaches -1 or lower.
            int lastTime = (int)m_Time;
            if (lastTime < 0)
            {
                m_CountDown = false;
                ResponseInvite(false);
            }
            else
            {
                // Always prefixes "00:", so the label assumes under 100 seconds.
                m_TimeRemain.text = "00:" + lastTime.ToString("D2");
            }
        }
	}

    void InitInviteInfo()
    {
        m_CountDown = true;
        m_Time = 10;
        m_TimeRemain.text = "00:10";

        m_ZoneName.text = m_InviteData.m_ZoneName;
        // Only the third template argument is filled, with the stage index.
        m_StageIndex.text = SystemTips.GetTipsContent("LanternBoard_BestPos", new string[3] { string.Empty, string.Empty, 
        m_InviteData.m_StageIndex.ToString()});

        m_FriendName.text = m_InviteData.m_FriendName;
        ushort vipLev = 0;
        // Non-VIP senders, or VIP level 0, get the level-0 name colour.
        if (m_InviteData.m_IsVIP && m_InviteData.m_VIPLevel > 0)
        {
            vipLev = m_InviteData.m_VIPLevel;
        }
        m_FriendName.color = VIPData.GetVIPNameColor(vipLev);
    }

    void OnClickInfoBtn()
    {
        MainLogic.RequestViewInfocard(m_InviteData.m_FriendId);
    }

    void OnConfirmClick()
    {
        ResponseInvite(true);
    }

    void OnClickCancelBtn()
    {
        ResponseInvite(false);
    }

    void ResponseInvite(bool accept)
    {
        // The timer stops first so Update cannot send a second answer.
        m_CountDown = false;
        GameMsg_C2S_AnswerLanternRequest inviteMsg = new GameMsg_C2S_AnswerLanternRequest();
        inviteMsg.m_InviteID = m_InviteData.m_FriendId;
        inviteMsg.m_Accept = accept;
        inviteMsg.m_ZoneIndex = m_InviteData.m_ZoneIndex;
        inviteMsg.m_StageIndex = m_InviteData.m_StageIndex;
        inviteMsg.m_nPhoneOS = (byte)GlobalFunc.GetPhoneOS();
        MainLogic.SendMsg(inviteMsg);

        if (accept)
        {
            // On accept the window stays open until either the failure or the stage entry reply
            // arrives.
            MsgWaitControl.StartWaiting(GameMsgType.MSG_S2C_AnswerLanternRequestFail, GameMsgType.MSG_S2C_EnterStageSuc);
        }
        else
        {
            CloseUI();
        }
    }

    void OnAnswerLanternRequestFail(GameMsgBase msg)
    {
        GameMsg_S2C_AnswerLanternRequestFail failMsg = (GameMsg_S2C_AnswerLanternRequestFail)msg;

        string tips = SystemTips.GetTipsContent(failMsg.m_strError);
        TipsBoxControl.ShowOKTipsBox(tips, CloseUI);
    }

    void CloseUI()
    {
        UIMgr.HideUI(UIID);
    }
}
