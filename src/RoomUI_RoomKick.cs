/*
 * Window showing a role name from the RoomKickData it is given, coloured by VIP level. Both
 * buttons just close it, and the scan handler opens that role's info card first.
 */
using UnityEngine;

public class RoomUI_RoomKick : UIWnd
{
	[SerializeField]
	private UILabel m_LabelRoleName;

	private RoomKickData m_data;

	public override void OnShowWnd(WndData wndData)
	{
		// Without ExData, m_data and the label keep whatever an earlier show set.
		if (wndData != null && wndData.ExData != null)
		{
			this.m_data = (RoomKickData)wndData.ExData;
			this.InitData();
		}
		base.OnShowWnd(wndData);
	}

	private void OnConfirmClick()
	{
		this.HideMe();
	}

	private void OnCancelClick()
	{
		this.HideMe();
	}

	private void HideMe()
	{
		UIMgr.HideUI(this.UIID);
	}

	private void InitData()
	{
		this.m_LabelRoleName.text = this.m_data.m_strRoleName;
		ushort vipLevel = 0;
		// A non-VIP, or a VIP with level 0, is coloured as level 0.
		if (this.m_data.m_bIsVIP && this.m_data.m_nVIPLevel > 0)
		{
			vipLevel = this.m_data.m_nVIPLevel;
		}
		this.m_LabelRoleName.color = VIPData.GetVIPNameColor(vipLevel);
	}

	private void ScanInfoClickEvent()
	{
		MainLogic.RequestViewInfocard(this.m_data.m_nRoleID);
		this.HideMe();
	}
}
internal class RoomKickData
{
	public string m_strRoleName = string.Empty;

	public uint m_nRoleID;

	public bool m_bIsVIP;

	public ushort m_nVIPLevel;
}
