/*
 * Invitation popup: it shows who invited the player to which room, counts down 30 seconds, and
 * sends an accept or decline reply for that room before hiding itself.
 */
using UnityEngine;

public class AmusementInviteData
{
	public uint m_RoomID = 0;
	public string m_RoomName = string.Empty;
	public uint m_RoleID = 0;
	public string m_RoleName = string.Empty;
	public bool m_IsVIP = false;
	public ushort m_VIPLevel = 0;
}

public class AmusementInvite_Control : UIWnd
{
	[SerializeField]
	UILabel m_RoleName;
	[SerializeField]
	UILabel m_RoomInfo;
	[SerializeField]
	UILabel m_TimeRemain;
	AmusementInviteData m_InviteData;
  	float m_Time = 30;

	public override void OnShowWnd(WndData wndData)
	{
		// Without ExData, the previous invite and timer are kept.
		if (wndData != null && wndData.ExData != null)
		{
			m_InviteData = (AmusementInviteData)wndData.ExData;
			InitInviteInfo();
		}
		base.OnShowWnd(wndData);
	}

	void Update()
	{
		m_Time -= Time.deltaTime;
		int remain = (int)m_Time;
		// The cast truncates, so the invite is declined once less than one second remains; 12.7
		// seconds shows 00:12.
		if (remain <= 0)
		{
			ResponseInvite(false);
		}
		else
		{
			m_TimeRemain.text = "00:" + remain.ToString("D2");
		}
	}

	void InitInviteInfo()
	{
		m_Time = 30;
		m_TimeRemain.text = "00:30";
		// ID and name are joined without a space: room 42 named Fun shows 042Fun.
		m_RoomInfo.text = m_InviteData.m_RoomID.ToString("D3") + m_InviteData.m_RoomName;
		m_RoleName.text = m_InviteData.m_RoleName;
		ushort vipLevel = 0;
		// A VIP flag with level 0 still uses the level-0 name colour.
		if (m_InviteData.m_IsVIP && m_InviteData.m_VIPLevel > 0)
		{
			vipLevel = m_InviteData.m_VIPLevel;
		}
		m_RoleName.color = VIPData.GetVIPNameColor(vipLevel);
	}

	void OnClickInfoBtn()
	{
		MainLogic.RequestViewInfocard(m_InviteData.m_RoleID);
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
		GameMsg_C2S_AmusementInviteResponse msg = new GameMsg_C2S_AmusementInviteResponse();
		msg.m_bAccept = accept;
		msg.m_nRoomID = m_InviteData.m_RoomID;
		MainLogic.SendMsg(msg);
		UIMgr.HideUI(UIID);
	}
}
