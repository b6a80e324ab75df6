/*
 * Window that hosts the message list. Showing it hides the option popup and rebuilds the list from
 * MsgBoxData. Hiding it sends the current shake status back to the persistent box button.
 * Delete-all clears every entry and shows the empty tip.
 */
using UnityEngine;

public class MsgBoxUI_Ctrl : UIWnd
{
	[SerializeField] private MsgBoxUI_ItemList m_MsgBoxList;
	[SerializeField] private GameObject m_MsgOptionListObj;

	private void Start()
	{
		GlobalFunc.SetFont(gameObject);
	}

	public override void OnShowWnd(WndData wndData)
	{
		m_MsgOptionListObj.SetActive(false);
		m_MsgBoxList.RefresItems();
		base.OnShowWnd(wndData);
	}

	public override void OnHideWnd()
	{
		m_MsgOptionListObj.SetActive(false);
		MsgBoxUI_BoxCtrl.NoticeMsgBox(MsgBoxData.GetMsgBoxShakeStatus());
		base.OnHideWnd();
	}

	private void OnDelAllBtnClickEvent()
	{
		m_MsgBoxList.ClearMsgItems();
		m_MsgBoxList.RefreshTipState(true);
	}

	private void OnCloseBtnClickEvent()
	{
		UIMgr.HideUI(UIFlag.UI_MsgBox);
	}
}
