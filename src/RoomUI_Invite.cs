/*
 * Runs an invitation panel with two tabs, a friend list and a lobby list, and collects the role
 * IDs the player ticks in each. Row components report ticks through ChooseInvitee and
 * UnchooseInvitee, which file each ID under whichever tab is current. The Reset methods clear one
 * tab's IDs before rebuilding its rows. On confirm, the current tab's ID list and that tab's type
 * as a byte go to the control object by SendMessage "RequestInvite". An empty list shows a tip
 * instead.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoomUI_Invite : MonoBehaviour
{
	private enum InviteType
	{
		None,
		Lobby,
		Friend
	}

	[SerializeField]
	private GameObject m_Control;

	[SerializeField]
	private RoomUI_InviteItemsList m_InviteRandomList;

	[SerializeField]
	private RoomUI_InviteItemsList m_InviteFriendList;

	[SerializeField]
	private GameObject m_RandomList;

	[SerializeField]
	private GameObject m_FriendList;

	[SerializeField]
	private UICheckboxExtern m_FriendCheckbox;

	[SerializeField]
	private UILabel m_State;

	private List<uint> m_InviteRandomIdList = new List<uint>();

	private List<uint> m_InviteFriendIdList = new List<uint>();

	/// <summary>
	/// Starts as None, so ticks are dropped and the confirm button does nothing until OnClickRandom
	/// or OnClickFriend has run.
	/// </summary>
	private RoomUI_Invite.InviteType m_InviteType;

	private void OnClickCloseBtn()
	{
		base.gameObject.SetActive(false);
	}

	private void OnClickInviteTick()
	{
		if (this.m_InviteType == RoomUI_Invite.InviteType.Friend)
		{
			if (this.m_InviteFriendIdList.Count > 0)
			{
				// The array holds the live list object, not a copy, and the type cast to a byte,
				// which is 2 for Friend.
				object[] parameter = new object[]
				{
					this.m_InviteFriendIdList,
					(byte)this.m_InviteType
				};
				// DontRequireReceiver means no error is raised if nothing on m_Control handles the
				// message.
				this.m_Control.SendMessage("RequestInvite", parameter, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Room_InviteNone"), null);
			}
		}
		else if (this.m_InviteType == RoomUI_Invite.InviteType.Lobby)
		{
			if (this.m_InviteRandomIdList.Count > 0)
			{
				// Same message as the friend branch, with the type byte 1 for Lobby.
				object[] parameter2 = new object[]
				{
					this.m_InviteRandomIdList,
					(byte)this.m_InviteType
				};
				this.m_Control.SendMessage("RequestInvite", parameter2, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Room_InviteNone"), null);
			}
		}
	}

	private void OnClickRandom(bool isShowRandom)
	{
		if (isShowRandom)
		{
			this.m_RandomList.SetActive(isShowRandom);
			this.m_FriendList.SetActive(!isShowRandom);
			this.m_InviteType = RoomUI_Invite.InviteType.Lobby;
			// Each tab keeps its own choices, as its rows keep their checkboxes, so switching
			// tabs clears neither.
			this.m_State.gameObject.SetActive(false);
		}
	}

	private void OnClickFriend(bool isShowFriend)
	{
		if (isShowFriend)
		{
			this.m_FriendList.SetActive(isShowFriend);
			this.m_RandomList.SetActive(!isShowFriend);
			this.m_InviteType = RoomUI_Invite.InviteType.Friend;
			// Only the friend tab shows the state label; the lobby tab hides it.
			this.m_State.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Duplicates are not checked, so choosing one ID twice adds it twice, and List.Remove in
	/// UnchooseInvitee then drops only one copy.
	/// </summary>
	public void ChooseInvitee(uint roleID)
	{
		if (this.m_InviteType == RoomUI_Invite.InviteType.Friend)
		{
			this.m_InviteFriendIdList.Add(roleID);
		}
		else if (this.m_InviteType == RoomUI_Invite.InviteType.Lobby)
		{
			this.m_InviteRandomIdList.Add(roleID);
		}
	}

	public void UnchooseInvitee(uint roleID)
	{
		if (this.m_InviteType == RoomUI_Invite.InviteType.Friend)
		{
			this.m_InviteFriendIdList.Remove(roleID);
		}
		else if (this.m_InviteType == RoomUI_Invite.InviteType.Lobby)
		{
			this.m_InviteRandomIdList.Remove(roleID);
		}
	}

	/// <summary>
	/// Every rebuilt row starts unticked, so clearing the IDs keeps the list in step with what the
	/// rows show.
	/// </summary>
	public void ResetInviteRandomList(List<InviteePlayerInfo> inviteeList)
	{
		this.m_InviteRandomIdList.Clear();
		this.m_InviteRandomList.ResetRandomList(inviteeList);
	}

	public void ResetInviteFriendList(List<FriendInfo> inviteeList, InviteeType inviteeType)
	{
		this.m_InviteFriendIdList.Clear();
		this.m_InviteFriendList.ResetFriendList(inviteeList, inviteeType);
	}

	/// <summary>
	/// Ticks the friend checkbox and shows the friend list, but does not set m_InviteType itself.
	/// </summary>
	public void InitInvite()
	{
		this.m_FriendCheckbox.CheckedInstantly = true;
		this.m_FriendList.SetActive(true);
		this.m_RandomList.SetActive(false);
	}
}
