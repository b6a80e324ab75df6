/*
 * Shows the target's name, coloured by VIP level only when m_bIsVIP is set. Confirming sends a
 * friend-apply message with the target's role id, while cancelling only hides the window.
 */
using UnityEngine;

/// <summary>
/// Asks the player named in its FriendUIApplyData to be friends; the answers are MainLogic's.
/// </summary>
public class FriendUI_ApplyCtrl : UIWnd
{
	[SerializeField]
	private UILabel m_RoleName;

	private FriendUIApplyData m_ApplyData;

	public override void OnShowWnd(WndData wndData)
	{
		if (wndData != null && wndData.ExData != null)
		{
			m_ApplyData = (FriendUIApplyData)wndData.ExData;
			m_RoleName.text = m_ApplyData.m_strRoleName;
			ushort vipLevel = 0;
			if (m_ApplyData.m_bIsVIP)
			{
				vipLevel = m_ApplyData.m_nVIPLevel;
			}
			m_RoleName.color = VIPData.GetVIPNameColor(vipLevel);
		}
		base.OnShowWnd(wndData);
	}

	/// <summary>
	/// m_ApplyData comes from the last OnShowWnd call that had ExData.
	/// </summary>
	private void OnClickConfirmBtn()
	{
		GameMsg_C2S_SendFriendApply msg = new GameMsg_C2S_SendFriendApply();
		msg.m_nRoleId = m_ApplyData.m_nRoleId;
		MainLogic.SendMsg(msg);
		UIMgr.HideUI(UIID);
	}

	private void OnClickCancelBtn()
	{
		UIMgr.HideUI(UIID);
	}
}
