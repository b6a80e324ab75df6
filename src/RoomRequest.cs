/*
 * Static holder for the room being joined: EnterRoom records the id and password flag and clears
 * any earlier password, EnterPwd fills it in, and Clear resets all three.
 */
using UnityEngine;

public class RoomRequest  {

	public static uint m_RoomID;
 	public static bool m_HasPwd;
	public static string m_RoomPwd = string.Empty;

	public static void EnterRoom(uint roomID, bool hasPwd)
	{
		m_RoomID = roomID;
		m_HasPwd = hasPwd;
		m_RoomPwd = string.Empty;
	}

	public static void EnterPwd(string roomPwd)
	{
		m_RoomPwd = roomPwd;
	}

	public static void Clear ()
	{
		m_RoomID = 0;
		m_HasPwd = false;
		m_RoomPwd = string.Empty;
	}

}
