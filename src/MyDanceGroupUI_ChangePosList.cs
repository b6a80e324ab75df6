/*
 * Keeps the scrolling list of positions for the change-position dialog. Awake sets the grid offset
 * and attaches the dialog and the drag panel for each cell. InitPosList rebuilds the grid with
 * positions 3 down to 0.
 */
using UnityEngine;

public class MyDanceGroupUI_ChangePosList : MonoBehaviour
{
	[SerializeField]
	private MyDanceGroupUI_ChangePos m_Control = null;
	[SerializeField]
	private UIDraggablePanel m_DragPanel = null;
	[SerializeField]
	private UIDraggableGrid m_PosGrid = null;
	[SerializeField]
	private Vector3 m_Shifting = Vector3.zero;
	private Vector3 mScale = Vector3.zero;
	
	void Awake ()
	{
		m_PosGrid.InitOffset(m_Shifting);
		m_PosGrid.AttachData(m_Control);
		m_PosGrid.AttachData(m_DragPanel);
		mScale.x = (Mathf.Approximately(m_DragPanel.scale.x, 0)) ? 0.0f : 1.0f;
		mScale.y = (Mathf.Approximately(m_DragPanel.scale.y, 0)) ? 0.0f : 1.0f;
	}
	
	/// <summary>
	/// Turns the drag panel's UIPanel on or off to match isShow; does nothing if the panel has no
	/// UIPanel.
	/// </summary>
	private void OnEventFinish(bool isShow)
	{
		UIPanel panel = m_DragPanel.GetComponent<UIPanel>();
		if (panel != null)
		{
			panel.enabled = isShow;
		}
	}
	
	public void InitPosList()
	{
		m_PosGrid.ClearData();
		m_PosGrid.RefreshGrid();
		m_DragPanel.ResetPosition();
		// Adds 3, 2, 1, 0 in that order, so the highest position is listed first; the values stay
		// int for ChangePosItem.OnCellShow.
		for (int i = 3; i >= 0; i--)
		{
			m_PosGrid.AddData(i);
		}
		m_PosGrid.RefreshGrid();
	}
}
