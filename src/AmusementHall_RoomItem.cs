/*
 * One room entry in the lobby list: UpdateRoom fills it from a server room brief, ClearRoom blanks
 * it for reuse, and SetButtonTarget routes its click to the hall control, which reads m_nRoomID to
 * try entering.
 */
using UnityEngine;

public class AmusementHall_RoomItem : MonoBehaviour
{
	[SerializeField]
	UILabel m_RoomName;
	[SerializeField]
	UILabel m_SceneName;
	[SerializeField]
	UISprite m_LockSprite;
	[SerializeField]
	UISprite[] m_GuestSprite;
	[SerializeField]
	UISprite m_BackGround;
	[SerializeField]
	UIButtonMessage m_Button;
	bool m_bHasLock = false;
	public uint m_nRoomID = 0;

	public void UpdateRoom(AmusementRoomBrief roomInfo)
	{
		// A null brief leaves the item as it was.
		if (roomInfo != null)
		{
			m_bHasLock = roomInfo.m_HasPwd;
			m_LockSprite.gameObject.SetActive(m_bHasLock);
			m_nRoomID = roomInfo.m_RoomID;
			// D3 pads the ID, so room 7 shows as 007 followed by the name.
			m_RoomName.text = roomInfo.m_RoomID.ToString("D3") + " " + roomInfo.m_RoomName;
			string sceneName = string.Empty;
			AmusementSceneData sceneData = StaticData.AmusementMgr.GetAmusementSceneByID(roomInfo.m_Scene);
			if (sceneData != null)
			{
				sceneName = sceneData.m_SceneName;
			}
			// An unknown scene ID still shows empty brackets.
			m_SceneName.text = "[" + sceneName + "]";
			int count = 0;
			// Each seat with code 1 or 2 gets its own icon, scaled to that sprite; m_GuestSprite
			// must have at least as many entries as m_PlayerSex.
			for (int i = 0; i < roomInfo.m_PlayerSex.Length; i++)
			{
				if (roomInfo.m_PlayerSex[i] == 1)
				{
					m_GuestSprite[i].gameObject.SetActive(true);
					m_GuestSprite[i].spriteName = "dating_nan";
                    m_GuestSprite[i].transform.localScale = GlobalFunc.SpriteScale(m_GuestSprite[i].atlas, m_GuestSprite[i].spriteName);
					count++;
				}
				else if (roomInfo.m_PlayerSex[i] == 2)
				{
					m_GuestSprite[i].gameObject.SetActive(true);
					m_GuestSprite[i].spriteName = "dating_nv";
                    m_GuestSprite[i].transform.localScale = GlobalFunc.SpriteScale(m_GuestSprite[i].atlas, m_GuestSprite[i].spriteName);
					count++;
				}
			}
			// Every slot that is not occupied gets the empty icon, leaving occupied slots as set above.
			for (int i = 0; i < roomInfo.m_PlayerSex.Length; i++)
			{
				if (roomInfo.m_PlayerSex[i] == 1 || roomInfo.m_PlayerSex[i] == 2)
					continue;
				m_GuestSprite[i].gameObject.SetActive(true);
				m_GuestSprite[i].spriteName = "dating_huiren";
                m_GuestSprite[i].transform.localScale = GlobalFunc.SpriteScale(m_GuestSprite[i].atlas, m_GuestSprite[i].spriteName);
			}
		}
	}

	public void ClearRoom()
	{
		m_bHasLock = false; 
		m_nRoomID = 0;
		m_RoomName.text = string.Empty;
		m_LockSprite.gameObject.SetActive(false);
		// All guest icons are hidden here, so seats beyond the next brief's m_PlayerSex length
		// stay hidden.
		foreach(UISprite sprite in m_GuestSprite)
		{
			sprite.gameObject.SetActive(false);
		}
	}

	public void SetButtonTarget(AmusementHall_Control control)
	{
		// The button message goes to the control's object instead of to this item.
		m_Button.target = control.gameObject;
	}

	void Start()
	{
		GlobalFunc.SetFont(gameObject);
	}
}
