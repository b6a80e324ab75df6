/*
 * Wires a draggable grid for badge and effect entries. Start sets its offset and attaches the
 * change control, then the drag panel, as per-cell data. InitGirdList empties the grid and resets
 * scrolling.
 */
using UnityEngine;

public class MyDanceGroupUI_ChangeTuanhuiList : MonoBehaviour
{
	[SerializeField]
	private MyDanceGroupUI_ChangeTuanhui m_control = null;
	[SerializeField]
	private UIDraggablePanel m_dragPanel = null;
	[SerializeField]
	private UIDraggableGrid m_dragGrid = null;
	[SerializeField]
	private UnityEngine.Vector3 m_shifting = UnityEngine.Vector3.zero;
	
	void Start ()
	{
		m_dragGrid.InitOffset(m_shifting);
		m_dragGrid.AttachData(m_control);
		m_dragGrid.AttachData(m_dragPanel);
	}
	
	public void InitGirdList()
	{
		m_dragGrid.ClearData();
		m_dragGrid.RefreshGrid();
		m_dragPanel.ResetPosition();
	}
}
