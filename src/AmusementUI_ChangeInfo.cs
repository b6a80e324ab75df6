/*
 * Room info edit panel: it prefills the current room name and password from AmusementData and
 * sends the edited pair through the room control on confirm.
 */
using UnityEngine;

public class AmusementUI_ChangeInfo : MonoBehaviour
{
	[SerializeField]
	AmusementUI_Control m_Control;
	[SerializeField]
	UIInput m_RoomName;
	[SerializeField]
	UIInput m_RoomPwd;

	public void InitChangeInfo()
	{
		m_RoomName.text = AmusementData.m_RoomName;
		m_RoomPwd.text = AmusementData.m_RoomPwd;
	}

	void OnConfirmClick()
	{
		m_Control.RequestChangeInfo(m_RoomName.text, m_RoomPwd.text);
		gameObject.SetActive(false);
	}

	void OnCancelClick()
	{
		gameObject.SetActive(false);
	}
}
