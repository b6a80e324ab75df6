/*
 * Fills a scrolling grid with logo entries. Start gives the grid its cell offset and attaches the
 * change-logo control and then the drag panel as per-cell data. InitLogoList empties the grid,
 * redraws it, resets scrolling, then adds ids and redraws once more.
 */
using UnityEngine;

public class MyDanceGroupUI_ChangeLogoList : MonoBehaviour
{
	[SerializeField]
	private MyDanceGroupUI_ChangeLogo m_Control = null;
	[SerializeField]
	private UIDraggablePanel m_DragPanel = null;
	[SerializeField]
	private UIDraggableGrid m_LogoGrid = null;
	[SerializeField]
	private Vector3 m_Shifting = Vector3.zero;
	private Vector3 mScale = Vector3.zero;
	
	void Start ()
	{
		m_LogoGrid.InitOffset(m_Shifting);
		m_LogoGrid.AttachData(m_Control);
		m_LogoGrid.AttachData(m_DragPanel);
		mScale.x = (Mathf.Approximately(m_DragPanel.scale.x, 0)) ? 0.0f : 1.0f;
		mScale.y = (Mathf.Approximately(m_DragPanel.scale.y, 0)) ? 0.0f : 1.0f;
	}
	
	public void InitLogoList()
	{
		m_LogoGrid.ClearData();
		m_LogoGrid.RefreshGrid();
		m_DragPanel.ResetPosition();
		// Adds the ushort ids 1 through 5, so the grid holds five cells after each call.
		for (ushort i = 1; i <= 5; i++)
		{
			m_LogoGrid.AddData(i);
		}
		m_LogoGrid.RefreshGrid();
	}
}
