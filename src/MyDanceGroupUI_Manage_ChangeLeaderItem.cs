/*
 * One row in the leader-candidate list. SetMemInfo shows a member's name and keeps the member for
 * the owner's click handler. The other two setters wire the row to the scroll panel and send its
 * button messages to the ChangeLeader object.
 */
using UnityEngine;

public class MyDanceGroupUI_Manage_ChangeLeaderItem : MonoBehaviour
{
	//==========================================
	#region Variable declaration
	
	[SerializeField]
	private UILabel m_MemName;
	[SerializeField]
	private UIButtonMessage m_Button;
	[SerializeField]
	private UIDragPanelContents m_DragContent;

	public DanceGroupMember m_MemInfo;
	#endregion
	//==========================================

	//******************************************
	#region FUNCTIONS
	
	public void SetMemInfo( DanceGroupMember info )
	{
		m_MemName.text = info.m_strRoleName;
		
		m_MemInfo = info;
	}
	
	public void SetDragPanelContents( UIDraggablePanel panel )
	{
		m_DragContent.draggablePanel = panel;
	}
	
	public void SetButtonMessage( MyDanceGroupUI_Manage_ChangeLeader control )
	{
		m_Button.target = control.gameObject;
	}

	#endregion
	//******************************************
}
