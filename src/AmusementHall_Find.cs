/*
 * Find-by-ID panel that sends a try-enter request for a typed room number.
 */
using UnityEngine;

public class AmusementHall_Find : MonoBehaviour
{
	[SerializeField]
	AmusementHall_Control m_Control;
	[SerializeField]
	UIInput m_InputRoomId;

	public void InitFind()
	{
		m_InputRoomId.text = string.Empty;
	}

	void OnClickFindBtn()
	{
		uint roomId;
		bool isValid = uint.TryParse(m_InputRoomId.text, out roomId);
		// Empty or non-numeric text sends nothing, yet the panel still closes.
		if (isValid)
		{
			m_Control.RequestTryEnterRoom(roomId);
		}
		gameObject.SetActive(false);
	}

	void OnClickCloseBtn()
	{
		gameObject.SetActive(false);
	}
}
