/*
 * Confirmation popup for removing one member: InitKickOut stores the member and shows the name,
 * confirm sends the kick request through the control, and the cancel path clears the stored member
 * and hides the popup.
 */
using UnityEngine;

public class MyDanceGroupUI_KickOut : MonoBehaviour
{
	[SerializeField]
	private MyDanceGroupUI_Control	m_Control;
	[SerializeField]
	private UILabel					m_RoleName;

	private DanceGroupMember	m_MemberInfo;

	public void InitKickOut( DanceGroupMember info )
	{
		m_MemberInfo = info;
		m_RoleName.text = info.m_strRoleName;
	}

	void OnClickRoleName()
	{
		m_Control.RequestViewInfocard( m_MemberInfo.m_nRoleId );
	}

	void OnClickConfirmBtn()
	{
		m_Control.RequestKickOut( m_MemberInfo.m_nRoleId );

		OnClickCancelBtn();
	}

	void OnClickCancelBtn()
	{
		m_MemberInfo = null;
		m_RoleName.text = string.Empty;
		gameObject.SetActive( false );
	}
}
