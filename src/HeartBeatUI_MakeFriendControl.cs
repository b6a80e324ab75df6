/*
 * Window offering to befriend a heart-beat partner. It shows the name in the VIP color and can
 * open the info card. On confirm it requests the friendship unless the two are already friends,
 * then closes.
 */
using UnityEngine;

public class HeartBeatUI_MakeFriendControl : UIWnd
{
	[SerializeField]
	private UILabel m_RoleName;

	private HeartBeatMakeFriendData m_FriendData;

	public override void OnShowWnd(WndData wndData)
	{
		if (wndData != null && wndData.ExData != null)
		{
			// ExData must hold a HeartBeatMakeFriendData. With no data, the fields from the
			// previous showing remain.
			m_FriendData = (HeartBeatMakeFriendData)wndData.ExData;
			m_RoleName.text = m_FriendData.m_FriendName;
			ushort vipLevel = 0;
			// A non-VIP or a VIP at level 0 both get the level-0 color.
			if (m_FriendData.m_IsVip && m_FriendData.m_VipLev > 0)
			{
				vipLevel = m_FriendData.m_VipLev;
			}
			m_RoleName.color = VIPData.GetVIPNameColor(vipLevel);
		}
		base.OnShowWnd(wndData);
	}

	private void OnClickViewBtn()
	{
		MainLogic.RequestViewInfocard(m_FriendData.m_FriendID);
	}

	private void OnConfirmClick()
	{
		// An existing friend gets a notice instead of a request; the window closes either way.
		if (!FriendData.IsInFriendList(m_FriendData.m_FriendID))
		{
			FriendInfo friendInfo = new FriendInfo();
			friendInfo.m_nRoleID = m_FriendData.m_FriendID;
			friendInfo.m_strRoleName = m_FriendData.m_FriendName;
			friendInfo.m_nSex = m_FriendData.m_FriendSex;
			friendInfo.m_bIsVIP = m_FriendData.m_IsVip;
			friendInfo.m_nVIPLevel = m_FriendData.m_VipLev;
			MainLogic.RequestAddFriend(friendInfo);
		}
		else
		{
			string tipsContent = SystemTips.GetTipsContent("HeartBeat_FriendAlready");
			TipsBoxControl.ShowOKTipsBox(tipsContent);
		}
		UIMgr.HideUI(UIID);
	}

	private void OnClickCancelBtn()
	{
		UIMgr.HideUI(UIID);
	}
}
