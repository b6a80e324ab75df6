/*
 * Drives one row of the invite panel. It fills in the name, level, sex icon, VIP name colour and
 * an optional room state, and forwards checkbox events to the owning RoomUI_Invite with the row's
 * stored role ID. InviteMgr must be set before a choose or unchoose event arrives, because both
 * handlers dereference the owner.
 */
using UnityEngine;

public class RoomUI_InviteItems : MonoBehaviour
{
	[SerializeField]
	private UILabel m_NameLabel;

	[SerializeField]
	private UILabel m_LevLabel;

	[SerializeField]
	private UILabel m_StateLabel;

	[SerializeField]
	private UISprite m_BoySprite;

	[SerializeField]
	private UISprite m_GirlSprite;

	[SerializeField]
	private UIMultiCheckbox m_ChooseRadio;

	private uint m_RoleID;

	private RoomUI_Invite m_Invite;

	public RoomUI_Invite InviteMgr
	{
		set
		{
			this.m_Invite = value;
		}
	}

	public UIMultiCheckbox ChooseRadio
	{
		get
		{
			return this.m_ChooseRadio;
		}
	}

	private void OnInviteChoose()
	{
		this.m_Invite.ChooseInvitee(this.m_RoleID);
	}

	private void OnInviteUnchoose()
	{
		this.m_Invite.UnchooseInvitee(this.m_RoleID);
	}

	private void OnInviteForbidden()
	{
		TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("Room_InviteTooMany"), null);
	}

	/// <summary>
	/// Hides the state label each time, so a reused row shows a state only if SetState is called
	/// afterwards, as the friend list does.
	/// </summary>
	public void UpdateInvite(uint roleID, string roleName, int roleLevel, Sex_Type roleSex)
	{
		this.m_RoleID = roleID;
		this.m_NameLabel.text = roleName;
		// For example, level 12 gives "Lv 12".
		this.m_LevLabel.text = "Lv " + roleLevel;
		// Any sex other than Male shows the girl icon.
		if (roleSex == Sex_Type.Male)
		{
			this.m_BoySprite.gameObject.SetActive(true);
			this.m_GirlSprite.gameObject.SetActive(false);
		}
		else
		{
			this.m_BoySprite.gameObject.SetActive(false);
			this.m_GirlSprite.gameObject.SetActive(true);
		}
		this.m_StateLabel.gameObject.SetActive(false);
	}

	public void SetState(byte roleState)
	{
		this.m_StateLabel.gameObject.SetActive(true);
		string text = string.Empty;
		// A state outside these four cases leaves the label visible but empty.
		switch ((FriendRoomState)roleState)
		{
		case FriendRoomState.FriendRoomState_Free:
			text = SystemTips.GetTipsContent("All_Free");
			break;
		case FriendRoomState.FriendRoomState_Waiting:
			text = SystemTips.GetTipsContent("All_Waiting");
			break;
		case FriendRoomState.FriendRoomState_Watching:
			text = SystemTips.GetTipsContent("All_Watching");
			break;
		case FriendRoomState.FriendRoomState_Dancing:
			text = SystemTips.GetTipsContent("All_Gaming");
			break;
		}
		this.m_StateLabel.text = text;
	}

	public void SetVIPColor(bool bIsVIP, ushort nVIPLevel)
	{
		// A non-VIP, or a VIP with level 0, uses level 0. Opaque black is passed as the second
		// argument of the colour lookup.
		ushort vipLevel = 0;
		if (bIsVIP && nVIPLevel > 0)
		{
			vipLevel = nVIPLevel;
		}
		this.m_NameLabel.color = VIPData.GetVIPNameColor(vipLevel, new Color(0f, 0f, 0f, 1f));
	}
}
