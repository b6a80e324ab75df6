/*
 * One partner-choice marker bound to a role id. It is shown only while that id is a dancer in the
 * room, and OnSelectPartner sends the choice to the server and hides all markers.
 */
using UnityEngine;

public class HeartBeatSelectItem : MonoBehaviour
{
	[SerializeField]
	private ParticleSystem m_SelectParticle;

	private bool m_Valid;

	private uint m_RoleID;

	private HeartBeatSelectControl m_Control;

	public void InitSelectItem(uint roleId, HeartBeatSelectControl control)
	{
		// A zero id leaves the item unchanged, so it stays invalid unless an earlier call set it.
		if (roleId != 0)
		{
			m_Valid = true;
			m_RoleID = roleId;
			m_Control = control;
		}
	}

	public void ShowSelectItem()
	{
		RoomPlayer playerInfoByID = RoomData.GetPlayerInfoByID(RoleRoomType.Dancer, m_RoleID);
		// The dancer lookup runs even for an invalid item, but it is only shown when valid and
		// found.
		if (m_Valid && playerInfoByID != null)
		{
			base.gameObject.SetActive(true);
		}
	}

	private void OnSelectPartner()
	{
		if (m_Valid)
		{
			GameMsg_C2S_SelectPartner gameMsg_C2S_SelectPartner = new GameMsg_C2S_SelectPartner();
			gameMsg_C2S_SelectPartner.m_PartnerID = m_RoleID;
			MainLogic.SendMsg(gameMsg_C2S_SelectPartner);
			m_Control.HideSelectItem();
		}
	}

	private void Start()
	{
		Vector3 localScale = Vector3.one;
		m_SelectParticle.transform.localScale = localScale;
	}
}
