/*
 * Room creation panel: it resets its fields on open, records the scene of the clicked type item,
 * and sends a create request through the hall control on confirm.
 */
using UnityEngine;

public class AmusementHall_Create : MonoBehaviour
{
	[SerializeField]
	AmusementHall_Control m_Control;
	[SerializeField]
	AmusementHall_TypeList m_TypeList;
	[SerializeField]
	UIInput m_RoomName;
	[SerializeField]
	UIInput m_InputPwd;
	byte m_SceneID;
	byte m_TitleID;

	public void InitCreate()
	{
		m_RoomName.text = SystemTips.GetTipsContent("CreateRoom_DefaultName");
		m_InputPwd.text = string.Empty;
		m_SceneID = 0;
		// The title stays 1, since nothing else in this class changes it.
		m_TitleID = 1;
		m_TypeList.InitTypeList();
	}

	void OnClickRoomType(GameObject go)
	{
		if (go != null)
		{
			AmusementHall_TypeItem typeItem = go.GetComponent<AmusementHall_TypeItem>();
			if (typeItem != null)
			{
				m_SceneID = typeItem.m_SceneID;
			}
		}
	}

	void OnClickConfirmBtn()
	{
		// The panel stays open after sending; a failure reply is shown as a tips box by the
		// control.
		m_Control.RequestCreateRoom(m_SceneID, m_TitleID, m_RoomName.text, m_InputPwd.text);
	}

	void OnClickCancelBtn()
	{
		gameObject.SetActive(false);
	}
}
