/*
 * Keeps a pool of invite row objects under a grid and refills it from lobby or friend data. A
 * refill rewinds the in-use count to zero, unticks and hides every pooled row, then claims rows in
 * order. It reuses pooled rows first and creates new ones from the prefab once the pool runs out,
 * so the pool only grows. Rows past the last one claimed stay hidden until a later refill needs
 * them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RoomUI_InviteItemsList : MonoBehaviour
{
	[SerializeField]
	private RoomUI_Control m_Control;

	[SerializeField]
	private RoomUI_Invite m_Invite;

	[SerializeField]
	private UIDraggablePanel m_ParentPanel;

	[SerializeField]
	private GameObject m_Prefab;

	[SerializeField]
	private UISimpleGrid m_InviteGrid;

	private List<RoomUI_InviteItems> m_InviteItemList = new List<RoomUI_InviteItems>();

	/// <summary>
	/// Number of pooled rows in use for the current list. Rows below this index are shown, and the
	/// next row to claim sits at this index.
	/// </summary>
	private int m_OccupyCount;

	private RoomUI_InviteItems OccupyInviteItem()
	{
		RoomUI_InviteItems roomUI_InviteItems = null;
		// A reused row is reactivated and unticked so it does not carry a tick over from an
		// earlier list.
		if (this.m_OccupyCount < this.m_InviteItemList.Count)
		{
			roomUI_InviteItems = this.m_InviteItemList[this.m_OccupyCount];
			roomUI_InviteItems.gameObject.SetActive(true);
			roomUI_InviteItems.ChooseRadio.CheckedInstantly = false;
			this.m_OccupyCount++;
		}
		else
		{
			// Clones the prefab at the prefab's own position and rotation. DontSave keeps the
			// clone out of saved scenes.
			GameObject gameObject = UnityEngine.Object.Instantiate(this.m_Prefab, this.m_Prefab.transform.position, this.m_Prefab.transform.rotation) as GameObject;
			if (gameObject != null)
			{
				gameObject.hideFlags = HideFlags.DontSave;
				roomUI_InviteItems = gameObject.GetComponent<RoomUI_InviteItems>();
				if (roomUI_InviteItems != null)
				{
					this.m_InviteGrid.AddItemToGrid(gameObject);
					roomUI_InviteItems.InviteMgr = this.m_Invite;
					roomUI_InviteItems.ChooseRadio.startsChecked = false;
					roomUI_InviteItems.ChooseRadio.radioButtonRoot = base.transform;
					this.m_InviteItemList.Add(roomUI_InviteItems);
					this.m_OccupyCount++;
					GlobalFunc.SetFont(roomUI_InviteItems.gameObject);
				}
				else
				{
					// A prefab without the row component is destroyed and null is returned. Both
					// callers skip null.
					roomUI_InviteItems = null;
					UnityEngine.Object.Destroy(gameObject);
				}
			}
		}
		return roomUI_InviteItems;
	}

	/// <summary>
	/// Only rewinds the counter; the objects stay in the pool for reuse.
	/// </summary>
	private void RecycleOccupyItems()
	{
		this.m_OccupyCount = 0;
	}

	private void HideAllInviteItems()
	{
		// Starts at m_OccupyCount, so when called right after RecycleOccupyItems it covers every
		// pooled row.
		for (int i = this.m_OccupyCount; i < this.m_InviteItemList.Count; i++)
		{
			this.m_InviteItemList[i].ChooseRadio.CheckedInstantly = false;
			this.m_InviteItemList[i].gameObject.SetActive(false);
		}
	}

	public void ResetRandomList(List<InviteePlayerInfo> inviteeList)
	{
		this.RecycleOccupyItems();
		this.HideAllInviteItems();
		for (int i = 0; i < inviteeList.Count; i++)
		{
			InviteePlayerInfo inviteePlayerInfo = inviteeList[i];
			// Players already in the friend list are left out of the lobby list.
			if (!FriendData.IsInFriendList(inviteePlayerInfo.m_nRoleID))
			{
				RoomUI_InviteItems roomUI_InviteItems = this.OccupyInviteItem();
				if (roomUI_InviteItems != null)
				{
					roomUI_InviteItems.UpdateInvite(inviteePlayerInfo.m_nRoleID, inviteePlayerInfo.m_strRoleName, (int)inviteePlayerInfo.m_nRoleLevel, (Sex_Type)inviteePlayerInfo.m_nRoleSex);
					roomUI_InviteItems.SetVIPColor(inviteePlayerInfo.m_bIsVIP, inviteePlayerInfo.m_nVIPLevel);
				}
			}
		}
		this.m_ParentPanel.ResetPosition();
	}

	public void ResetFriendList(List<FriendInfo> inviteeList, InviteeType inviteeType)
	{
		this.RecycleOccupyItems();
		this.HideAllInviteItems();
		for (int i = 0; i < inviteeList.Count; i++)
		{
			FriendInfo friendInfo = inviteeList[i];
			bool flag = true;
			if (inviteeType == InviteeType.Room)
			{
				// For a room invite, friends already in this room are skipped. The room ID is
				// converted to long to match m_nRoomID.
				flag = (friendInfo.m_nRoomID != (long)((ulong)RoomData.RoomID));
			}
			// A friend is listed only when online, not filtered out above, and on the same line as
			// the main player.
			if (friendInfo.IsOnLine && flag && friendInfo.Line == NewPlayer.MainPlayer.RoleAttr.CurLineID)
			{
				RoomUI_InviteItems roomUI_InviteItems = this.OccupyInviteItem();
				if (roomUI_InviteItems != null)
				{
					roomUI_InviteItems.UpdateInvite(friendInfo.m_nRoleID, friendInfo.m_strRoleName, (int)friendInfo.m_nLev, (Sex_Type)friendInfo.m_nSex);
					roomUI_InviteItems.SetState(friendInfo.m_State);
					roomUI_InviteItems.SetVIPColor(friendInfo.m_bIsVIP, friendInfo.m_nVIPLevel);
				}
			}
		}
		this.m_ParentPanel.ResetPosition();
	}
}
