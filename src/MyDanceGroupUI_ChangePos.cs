/*
 * Runs the dialog for changing one group member's position. InitChangePos stores the member, shows
 * their name and current position title, and refills the position list. Clicking a list item
 * stages a new position id and title. Confirming sends that id for the member's role id through
 * the main control, then closes the dialog.
 */
using UnityEngine;

public class MyDanceGroupUI_ChangePos : MonoBehaviour
{
	[SerializeField]
	private MyDanceGroupUI_Control m_Control = null;
	[SerializeField]
	private MyDanceGroupUI_ChangePosList m_PosList = null;
	[SerializeField]
	private UILabel m_RoleName = null;
	[SerializeField]
	private UILabel m_PosTitle = null;
	[SerializeField]
	private PlayMakerFSM m_FSM = null;
	private DanceGroupMember m_MemberInfo = null;
	/// <summary>
	/// Starts as the member's current position, so confirming without picking an item resends that
	/// position.
	/// </summary>
	private uint m_NewPosId = 0;
	
	public void InitChangePos(DanceGroupMember info)
	{
		m_MemberInfo = info;
		m_NewPosId = info.m_nPosition;
		m_RoleName.text = info.m_strRoleName;
		m_PosTitle.text = MyDanceGroupData.GetPositionTitle(info.m_nPosition);
		m_PosList.InitPosList();
	}
	
	void OnClickRoleName()
	{
		m_Control.RequestViewInfocard(m_MemberInfo.m_nRoleId);
	}
	
	void OnClickConfirmBtn()
	{
		m_Control.RequestChangePosition(m_MemberInfo.m_nRoleId, m_NewPosId);
		// Reuses the cancel handler after the request is sent, to clear the member, blank the
		// labels and hide the dialog.
		OnClickCancelBtn();
	}
	
	void OnClickCancelBtn()
	{
		m_MemberInfo = null;
		m_RoleName.text = "";
		m_PosTitle.text = "";
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Receives clicks from list items, whose buttons target this object; objects without a
	/// ChangePosItem are ignored.
	/// </summary>
	void OnClickPosIten(GameObject go)
	{
		if (go != null)
		{
			MyDanceGroupUI_ChangePosItem item = go.GetComponent<MyDanceGroupUI_ChangePosItem>();
			if (item != null)
			{
				m_NewPosId = item.m_Position;
				m_PosTitle.text = item.m_Title;
				m_FSM.Fsm.Event("OnClick");
			}
		}
	}
}
