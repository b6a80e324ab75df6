/*
 * Fills the applicant grid from MyDanceGroupData.m_ApplyMemberList. Awake attaches the application
 * panel and then the drag panel, the order rows read in OnCellCreate. InitApplyList clears the
 * grid, refreshes it empty and resets scrolling before adding each applicant and refreshing again.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyDanceGroupUI_Manage_ApplyList : MonoBehaviour
{
	[SerializeField]
	private MyDanceGroupUI_Manage_Application	m_Control;
	[SerializeField]
	private UIDraggablePanel m_DragPanel;
	[SerializeField]
	private UIDraggableGrid m_MemberGrid;

	[SerializeField]
	private Vector3 m_Shifting = Vector3.zero;

	#region UI start stop update
	void Awake()
	{
		m_MemberGrid.InitOffset( m_Shifting );
		m_MemberGrid.AttachData( m_Control );
		m_MemberGrid.AttachData( m_DragPanel );
	}

	public void InitApplyList()
	{
		m_MemberGrid.ClearData();
		m_MemberGrid.RefreshGrid();
		m_DragPanel.ResetPosition();

		List<ApplyMemberInfo> infoList = MyDanceGroupData.m_ApplyMemberList;
		foreach( ApplyMemberInfo info in infoList )
		{
			m_MemberGrid.AddData( info );
		}
		m_MemberGrid.RefreshGrid();
	}
	#endregion
}
