/*
 * Fills a pooled list of leader candidates: each member whose contribution reaches
 * StaticData.SysMgr.m_DanceGroupMinContri gets a row, unless that member is the main player. Rows
 * are reused from m_ItemList in order, and new ones are created from m_Preb only when the pool
 * runs out, so the pool never shrinks. mOccupyCount counts the rows in use for the current fill.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyDanceGroupUI_Manage_ChangeLeaderList : MonoBehaviour
{
	//==========================================
	#region Variable declaration
	
	[SerializeField]
	private MyDanceGroupUI_Manage_ChangeLeader m_Control;
	[SerializeField]
	private UIDraggablePanel m_DragPanel;
	[SerializeField]
	private UISimpleGrid m_LeaderGrid;
	[SerializeField]
	private GameObject m_Preb;
	
	private List<MyDanceGroupUI_Manage_ChangeLeaderItem> m_ItemList = new List<MyDanceGroupUI_Manage_ChangeLeaderItem>();
	private int	mOccupyCount = 0;
	#endregion
	//==========================================

	//******************************************
	#region FUNCTIONS

	public void InitMemList()
	{
		// Resetting the count first makes HideAllItem hide every pooled row; OccupyItem then
		// reactivates rows from the front.
		RecycleOccupyItem();
		HideAllItem();
		for( int i = 0; i < MyDanceGroupData.m_DanceGroupMemberList.Count; ++i )
		{
			if( MyDanceGroupData.m_DanceGroupMemberList[i].m_nContribution >= StaticData.SysMgr.m_DanceGroupMinContri && MyDanceGroupData.m_DanceGroupMemberList[i].m_nRoleId != NewPlayer.MainPlayer.RoleAttr.RoleID )
			{
				MyDanceGroupUI_Manage_ChangeLeaderItem item = OccupyItem();
				if( item != null )
				{
					item.SetMemInfo( MyDanceGroupData.m_DanceGroupMemberList[i] );
				}
			}
		}
		m_DragPanel.ResetPosition();
	}

	void RecycleOccupyItem()
	{
		mOccupyCount = 0;
	}
	
	void HideAllItem()
	{
		for( int i = mOccupyCount; i < m_ItemList.Count; ++i )
		{
			m_ItemList[i].gameObject.SetActive( false );
		}
	}
	
	MyDanceGroupUI_Manage_ChangeLeaderItem OccupyItem()
	{
		MyDanceGroupUI_Manage_ChangeLeaderItem item = null;
		if( mOccupyCount < m_ItemList.Count )
		{
			item = m_ItemList[mOccupyCount];
			item.gameObject.SetActive( true );
			++mOccupyCount;
		}
		else
		{
			// A new row is added to the grid, wired to the panel and the control, and counted. A
			// clone without the item component is destroyed, and null is returned.
			GameObject go = (GameObject)Instantiate( m_Preb, m_Preb.transform.position, m_Preb.transform.rotation );
			if( go != null )
			{
				go.hideFlags = HideFlags.DontSave;
				item = go.GetComponent<MyDanceGroupUI_Manage_ChangeLeaderItem>();
				if( item != null )
				{
					m_LeaderGrid.AddItemToGrid( go );
					item.SetDragPanelContents( m_DragPanel );
					item.SetButtonMessage( m_Control );
					m_ItemList.Add( item );
					++mOccupyCount;
					
					GlobalFunc.SetFont( item.gameObject );
				}
				else
				{
					Destroy( go );
				}
			}
		}
		return item;
	}

	#endregion

	//==========================================
	#region UNITY MESSAGE
	
	void OnEventFinish( bool isShow )
	{
		// Enables or disables the scroll panel's UIPanel to match the event's show flag.
		UIPanel tmpPan = m_DragPanel.GetComponent<UIPanel>();
		if( tmpPan != null )
		{
			tmpPan.enabled = isShow;
		}
	}
	#endregion
	//==========================================
}
