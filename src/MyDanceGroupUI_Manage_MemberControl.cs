/*
 * Handles one picked member of the group. InitMemberControl clears the pick, rebuilds m_MemberList
 * and hides the option list. Clicking a row other than the main player's records that member and
 * opens m_OptionList beside the row. The view, change-position and kick handlers then act on the
 * recorded member, so they rely on a row having been clicked first.
 */
using UnityEngine;

public class MyDanceGroupUI_Manage_MemberControl : MonoBehaviour
{
	//==========================================
	#region Variable declaration

	[SerializeField]
	private MyDanceGroupUI_Control m_Control;
	[SerializeField]
	private MyDanceGroupUI_KickOut m_KickOut;
	[SerializeField]
	private MyDanceGroupUI_ChangePos m_ChangePos;
	[SerializeField]
	private MyDanceGroupUI_Manage_MemberList m_MemberList;
	[SerializeField]
	private DanceGroupHallUI_OptionList m_OptionList;
	
	private DanceGroupMember m_SelectMemberInfo = null;
	#endregion
	//==========================================

	//******************************************
	#region FUNCTIONS

	public void InitMemberControl()
	{
		m_SelectMemberInfo = null;
		m_MemberList.InitMemberList();
		m_OptionList.HideObject();
	}
	
	void OnClickMemberItem( GameObject go )
	{
		if( go != null )
		{
			MyDanceGroupUI_Manage_MemberItem itemInfo = go.GetComponent<MyDanceGroupUI_Manage_MemberItem>();
			if( itemInfo != null && itemInfo.m_MemberInfo.m_nRoleId != NewPlayer.MainPlayer.RoleAttr.RoleID )
			{
				m_SelectMemberInfo = itemInfo.m_MemberInfo;
				m_OptionList.ShowOptionList( itemInfo.transform, OptionListType.ManageDanceGroupMember, itemInfo.m_MemberInfo );
			}
		}
	}

	void OnClickViewBtn()
	{
		m_Control.RequestViewInfocard( m_SelectMemberInfo.m_nRoleId );
	}

	void OnClickChangeBtn()
	{
		// Activates the position dialog before initializing it with the picked member; the kick
		// handler follows the same order.
		m_ChangePos.gameObject.SetActive( true );
		m_ChangePos.InitChangePos( m_SelectMemberInfo );
	}

	void OnClickKickBtn()
	{
		m_KickOut.gameObject.SetActive( true );
		m_KickOut.InitKickOut( m_SelectMemberInfo );
	}
	#endregion
	//******************************************
}
