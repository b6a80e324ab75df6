/*
 * Fills and scrolls the grid of exchange cells. Awake records the panel's starting clip range and
 * position, and attaches the data every cell receives in OnCellCreate. InitItemList clears the
 * grid, restores the scroll position, and then adds each entry of
 * LuckDrawData.m_LuckExchangeItemList.
 */
using System.Collections.Generic;
using UnityEngine;

public class LuckDrawUI_ExchangeList : MonoBehaviour
{
	#region Static UI functions

	public void InitItemList()
	{
		m_ItemGrid.ClearData();
		m_ItemGrid.RefreshGrid();
		m_DragPanel.ResetPosition();
		Vector3 pos = m_UIPanel.transform.localPosition;
		// Only x and y are restored; z keeps its current value.
		pos.x = mOrgPanelPos.x;
		pos.y = mOrgPanelPos.y;
		m_UIPanel.transform.localPosition = pos;
		m_UIPanel.clipRange = mOrgClipRange;

		List<LuckExchangeItem> itemData = LuckDrawData.m_LuckExchangeItemList;
		foreach (LuckExchangeItem item in itemData)
		{
			m_ItemGrid.AddData(item);
		}

		m_ItemGrid.RefreshGrid();
	}

	public void RefreshItemList()
	{
		m_ItemGrid.RefreshGrid();
	}

	#endregion

	#region UI Members

	[SerializeField]
	LuckDrawUI_Exchange m_Control;
	[SerializeField]
	UIDraggablePanel m_DragPanel;
	[SerializeField]
	UIDraggableGrid m_ItemGrid;
	[SerializeField]
	UIPanel m_UIPanel;
	[SerializeField]
	Vector3 m_Shifting = Vector3.zero;

	Vector4 mOrgClipRange = Vector4.zero;
    Vector3 mOrgPanelPos = Vector3.zero;

	void Awake()
	{
		m_ItemGrid.InitOffset(m_Shifting);
		// The attach order fixes the indexes that LuckDrawUI_ExchangeItem.OnCellCreate reads: the
		// control first, then the drag panel.
		m_ItemGrid.AttachData(m_Control);
		m_ItemGrid.AttachData(m_DragPanel);
		mOrgClipRange = m_UIPanel.clipRange;
        mOrgPanelPos = m_UIPanel.transform.localPosition;
	}

	#endregion
}
