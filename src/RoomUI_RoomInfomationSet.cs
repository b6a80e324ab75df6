/*
 * Edits the room name and password. PrepareReset copies the current values into the inputs, and
 * confirm sends a change message only if either value differs, then closes the panel.
 */
using UnityEngine;

public class RoomUI_RoomInfomationSet : MonoBehaviour
{
	[SerializeField]
	private RoomUI_Control m_Control;

	[SerializeField]
	private UIInput m_RoomName;

	[SerializeField]
	private UIInput m_RoomPwd;

	private void OnConfirmClick()
	{
		if (this.m_RoomName.text != RoomData.RoomName || this.m_RoomPwd.text != RoomData.RoomPwd)
		{
			MainLogic.SendMsg(new GameMsg_C2S_ChangeRoomInfo
			{
				m_strRoomName = this.m_RoomName.text,
				m_strRoomPwd = this.m_RoomPwd.text
			});
		}
		base.gameObject.SetActive(false);
	}

	private void OnCancelClick()
	{
		base.gameObject.SetActive(false);
	}

	public void PrepareReset()
	{
		this.m_RoomName.text = RoomData.RoomName;
		this.m_RoomPwd.text = RoomData.RoomPwd;
	}
}
