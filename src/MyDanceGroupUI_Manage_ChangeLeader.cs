/*
 * Lets the user pick a member from m_ChangeLeaderList and hand over leadership. InitChangeLeader
 * clears the choice and rebuilds the list, and OnClickMemberItem records the clicked member.
 * OnClickChangeBtn asks for confirmation before DoChange sends the request through m_Control.
 */
using UnityEngine;

public class MyDanceGroupUI_Manage_ChangeLeader : MonoBehaviour
{
	//==========================================
	#region Variable declaration
	
	[SerializeField]
	private MyDanceGroupUI_Control m_Control;
	[SerializeField]
	private MyDanceGroupUI_Manage_ChangeLeaderList m_ChangeLeaderList;
	[SerializeField]
	private UIImageButton m_ChangeBtn;
	[SerializeField]
	private UILabel m_Member;
	[SerializeField]
	private PlayMakerFSM m_FSM;
	
	private DanceGroupMember m_SelectMember;

	#endregion
	//==========================================

	//******************************************
	#region FUNCTIONS

	public void InitChangeLeader()
	{
		m_Member.text = SystemTips.GetTipsContent("DanceGroup_ChangeLeaderList" );
		m_SelectMember = null;
		m_ChangeLeaderList.InitMemList();
	}

	void OnClickChangeBtn()
	{
		if( m_SelectMember != null )
		{
			// Slot 0 stays null; slot 1 takes the title of position 4 and slot 2 the picked
			// member's name.
			string[] args = new string[3];
			args[1] = MyDanceGroupData.GetPositionTitle( 4 );
			args[2] = m_SelectMember.m_strRoleName;
			string tip = SystemTips.GetTipsContent( "DanceGroup_ChangeLeaderConfirm", args);
			TipsBoxControl.ShowYesNoTipsBox( tip, DoChange, null );
		}
	}

	/// <summary>
	/// Only reached from the confirmation box, which OnClickChangeBtn opens only after a member has
	/// been picked.
	/// </summary>
	void DoChange()
	{
		m_Control.RequestChangeLeader( m_SelectMember.m_nRoleId );
	}

	void OnClickMemberItem( GameObject go )
	{
		if( go != null )
		{
			MyDanceGroupUI_Manage_ChangeLeaderItem itemInfo = go.GetComponent<MyDanceGroupUI_Manage_ChangeLeaderItem>();
			if( itemInfo != null )
			{
				m_SelectMember = itemInfo.m_MemInfo;
				m_Member.text = m_SelectMember.m_strRoleName;
				m_FSM.Fsm.Event( "OnClick" );
			}
		}
	}
	#endregion
	//******************************************
}
