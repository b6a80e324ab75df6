/*
 * Shows the applicant's name, coloured by VIP level, and answers the application. Either button
 * sends the applicant's role id to MainLogic in an accept or refuse message, then hides the
 * window.
 */
using UnityEngine;

/// <summary>
/// An application that arrived from another player (FriendUIAcceptData): accept or refuse it; the
/// answers are MainLogic's.
/// </summary>
public class FriendUI_AcceptCtrl : UIWnd
{
	[SerializeField]
	private UILabel m_RoleName;

	private FriendUIAcceptData m_AcceptData;

	public override void OnShowWnd(WndData wndData)
	{
		// Without ExData, the label and the stored data stay as they were from an earlier show.
		if (wndData != null && wndData.ExData != null)
		{
			m_AcceptData = (FriendUIAcceptData)wndData.ExData;
			m_RoleName.text = m_AcceptData.m_strRoleName;
			ushort vipLevel = 0;
			if (m_AcceptData.m_bIsVIP)
			{
				vipLevel = m_AcceptData.m_nVIPLevel;
			}
			m_RoleName.color = VIPData.GetVIPNameColor(vipLevel);
		}
		base.OnShowWnd(wndData);
	}

	private void OnClickAgreeBtn()
	{
		GameMsg_C2S_AcceptApplication msg = new GameMsg_C2S_AcceptApplication();
		msg.m_nRoleId = m_AcceptData.m_nRoleId;
		MainLogic.SendMsg(msg);
		UIMgr.HideUI(UIID);
	}

	private void OnClickRefuseBtn()
	{
		GameMsg_C2S_RefuseApplication msg = new GameMsg_C2S_RefuseApplication();
		msg.m_nRoleId = m_AcceptData.m_nRoleId;
		MainLogic.SendMsg(msg);
		UIMgr.HideUI(UIID);
	}
}
