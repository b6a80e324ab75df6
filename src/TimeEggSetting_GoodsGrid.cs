/*
 * Wraps a draggable grid and its scroll panel. Awake hands the grid its offset, the gift panel and
 * the drag panel. InitGoods empties the grid, resets the scroll position, adds each goods and
 * redraws, while RefreshState only redraws.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimeEggSetting_GoodsGrid : MonoBehaviour
{
	[SerializeField]
	private TimeEggSettingGift_Ctrl m_GiftCtrl;
	[SerializeField]
	private UIDraggablePanel m_DragPanel;
	[SerializeField]
	private UIDraggableGrid m_DragGrid;
	[SerializeField]
	private Vector3 m_Shifting = Vector3.zero;

	private void Awake()
	{
		m_DragGrid.InitOffset(m_Shifting);
		m_DragGrid.AttachData(m_GiftCtrl);
		m_DragGrid.AttachData(m_DragPanel);
	}

	public void InitGoods(List<MallGood> giftList)
	{
		m_DragGrid.ClearData();
		m_DragGrid.RefreshGrid();
		m_DragPanel.ResetPosition();

		for (int i = 0; i < giftList.Count; ++i)
		{
			m_DragGrid.AddData(giftList[i]);
		}
		m_DragGrid.RefreshGrid();
	}

	public void RefreshState()
	{
		m_DragGrid.RefreshGrid();
	}
}
