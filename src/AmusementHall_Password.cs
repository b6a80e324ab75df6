/*
 * Password prompt opened by the hall control when the server asks for one; it keeps that room ID
 * and sends it with the typed password.
 */
using UnityEngine;

public class AmusementHall_Password : MonoBehaviour
{
	[SerializeField]
	AmusementHall_Control m_Control;
	[SerializeField]
	UIInput m_InputPwd;
	uint m_RoomId;

	public void InitPwd(uint roomId)
	{
		m_RoomId = roomId;
		m_InputPwd.text = string.Empty;
	}

	void OnClickConfirmBtn()
	{
		m_Control.RequestEnterRoom(m_RoomId, m_InputPwd.text);
		gameObject.SetActive(false);
	}

	void OnClickCancelBtn()
	{
		gameObject.SetActive(false);
	}
}
