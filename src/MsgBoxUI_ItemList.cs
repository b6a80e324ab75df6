/*
 * Builds the message grid from MsgBoxData and applies open, ignore and delete-all actions.
 * RefresItems loads m_CurMsgBoxInfoList. The other methods edit that list and MsgBoxData, so
 * RefresItems must run before RefreshItemWhenOpen or ClearMsgItems touch it.
 */
using UnityEngine;
using System.Collections.Generic;

public class MsgBoxUI_ItemList : MonoBehaviour
{
	[SerializeField] private UIDraggableGrid m_ItemGrid;
	[SerializeField] private UIDraggablePanel m_DraggablePanel;
	[SerializeField] private MsgBoxUI_OptionList m_MsgBoxOptionList;
	[SerializeField] private Vector3 m_Shifting = Vector3.zero;
	[SerializeField] private UILabel m_TipLabel;
	private List<MsgBoxInfo> m_CurMsgBoxInfoList;

	private void Start()
	{
		m_ItemGrid.InitOffset(m_Shifting);
		// MsgBoxUI_Item.OnCellCreate reads this attached option list as attachData[0].
		m_ItemGrid.AttachData(m_MsgBoxOptionList);
	}

	public void RefresItems()
	{
		m_ItemGrid.ClearData();
		m_DraggablePanel.ResetPosition();
		m_CurMsgBoxInfoList = MsgBoxData.GetMsgBoxList();
		// An empty list shows the tip label instead of rows, but the grid is still refreshed so
		// old rows disappear.
		if (m_CurMsgBoxInfoList.Count > 0)
		{
			RefreshTipState(false);
			foreach (var msgI in m_CurMsgBoxInfoList)
			{
				m_ItemGrid.AddData(msgI);
			}
		}
		else
		{
			RefreshTipState(true);
		}
		m_ItemGrid.RefreshGrid();
	}

	public void RefreshItemWhenOpen(MsgBoxInfo srcInfo, MsgBoxInfoType msgType)
	{
		if (m_CurMsgBoxInfoList != null)
		{
			// Function entries are deleted from MsgBoxData, reported to the server and dropped
			// from the local list. Message entries are only flagged read, so they redraw grey. In
			// every case the grid is rebuilt from the list.
			if (msgType == MsgBoxInfoType.Function)
			{
				if (m_CurMsgBoxInfoList.Contains(srcInfo))
				{
					MsgBoxData.DelMsg(srcInfo);
					MsgBoxData.RequestMsgToServer(srcInfo);
					m_CurMsgBoxInfoList.Remove(srcInfo);
				}
			}
			else if (msgType == MsgBoxInfoType.Message)
			{
				srcInfo.m_bRead = true;
			}
		}
		m_ItemGrid.ClearData();
		foreach (var msgBoxInfo in m_CurMsgBoxInfoList)
		{
			m_ItemGrid.AddData(msgBoxInfo);
		}
		m_ItemGrid.RefreshGrid();
	}

	public void ClearMsgItems()
	{
		// Deletion runs in a second pass over a copy, so the loop over m_CurMsgBoxInfoList ends
		// before any DelMsg call.
		List<MsgBoxInfo> willDelList = new List<MsgBoxInfo>();
		foreach (var msgBoxInfo in m_CurMsgBoxInfoList)
		{
			MsgBoxData.RequestMsgToServer(msgBoxInfo);
			willDelList.Add(msgBoxInfo);
		}
		foreach (var msgBoxInfo in willDelList)
		{
			MsgBoxData.DelMsg(msgBoxInfo);
		}
		m_ItemGrid.ClearData();
		m_ItemGrid.RefreshGrid();
		m_DraggablePanel.ResetPosition();
	}

	public void RefreshTipState(bool stat)
	{
		if (stat)
		{
			m_TipLabel.text = SystemTips.GetTipsContent("MsgBox_Tip");
		}
		m_TipLabel.gameObject.SetActive(stat);
	}
}
