/*
 * Holds the action menu for a clicked player in a room. ClickPlayer copies the player's ID, name,
 * sex, room type, position and VIP data into fields. For each action that has a live and a
 * disabled button, it shows exactly one of the pair. Each click handler sends a request through
 * RoomUI_Control using those fields, then hides the menu. DisableAct clears the identity fields
 * but leaves sex and VIP data as they were.
 */
using UnityEngine;

public class RoomUI_PlayerAction : MonoBehaviour
{
	[SerializeField]
	private RoomUI_Control m_Control;

	[SerializeField]
	private GameObject m_AddFriendBtn;

	[SerializeField]
	private GameObject m_AddBlackBtn;

	[SerializeField]
	private GameObject m_KickBtn;

	[SerializeField]
	private GameObject m_SetHostBtn;

	[SerializeField]
	private GameObject m_DisAddFriendBtn;

	[SerializeField]
	private GameObject m_DisAddBlackBtn;

	[SerializeField]
	private GameObject m_DisKickBtn;

	[SerializeField]
	private GameObject m_DisSetHostBtn;

	[SerializeField]
	private UIImageButton m_CoupleBtn;

	private uint m_RoleID;

	private string m_RoleName = string.Empty;

	private Sex_Type m_RoleSex;

	private RoleRoomType m_RoleType;

	/// <summary>
	/// -1 means no player is selected; DisableAct sets it back to this.
	/// </summary>
	private int m_RolePos = -1;

	private bool m_bIsVIP;

	private ushort m_nVIPLevel;

	public RoleRoomType ActType
	{
		get
		{
			return this.m_RoleType;
		}
	}

	public int ActPos
	{
		get
		{
			return this.m_RolePos;
		}
	}

	private void OnInfocardBtnClick()
	{
		this.m_Control.RequestShowCard(this.m_RoleID);
		base.gameObject.SetActive(false);
	}

	private void OnAddFriendBtnClick()
	{
		this.m_Control.RequestAddFriend(this.m_RoleID, this.m_RoleName, (byte)this.m_RoleSex, this.m_bIsVIP, this.m_nVIPLevel);
		base.gameObject.SetActive(false);
	}

	private void OnAddBlackBtnClick()
	{
		this.m_Control.RequestAddBlack(this.m_RoleID, this.m_RoleName);
		base.gameObject.SetActive(false);
	}

	private void OnChatBtnClick()
	{
		this.m_Control.RequestChat(this.m_RoleID, this.m_RoleName);
		base.gameObject.SetActive(false);
	}

	private void OnKickBtnClick()
	{
		this.m_Control.RequestKickPlayer(this.m_RoleType, this.m_RolePos);
		base.gameObject.SetActive(false);
	}

	private void OnSetHostBtnClick()
	{
		// Type and position are narrowed to bytes here, while the kick request takes them
		// unconverted.
		this.m_Control.RequestSetHost((byte)this.m_RoleType, (byte)this.m_RolePos);
		base.gameObject.SetActive(false);
	}

	private void OnCoupleBtnClick()
	{
		// Opens the couple application window synchronously with the target's ID and name.
		CoupleApplyData coupleApplyData = new CoupleApplyData();
		coupleApplyData.m_RoleId = this.m_RoleID;
		coupleApplyData.m_RoleName = this.m_RoleName;
		UIMgr.ShowUISync(UIFlag.UI_Couple_Apply, coupleApplyData);
		base.gameObject.SetActive(false);
	}

	public void ClickPlayer(RoomPlayer playerInfo, bool bHost)
	{
		this.m_RoleID = playerInfo.RoleID;
		this.m_RoleName = playerInfo.RoleName;
		this.m_RoleSex = playerInfo.RoleSex;
		this.m_RoleType = playerInfo.RoleType;
		this.m_RolePos = playerInfo.RolePos;
		this.m_bIsVIP = playerInfo.IsVIP;
		this.m_nVIPLevel = playerInfo.VIPLevel;
		// A host may kick anyone but may hand over host only to a dancer.
		if (bHost)
		{
			this.m_KickBtn.SetActive(true);
			this.m_DisKickBtn.SetActive(false);
			if (playerInfo.RoleType == RoleRoomType.Dancer)
			{
				this.m_SetHostBtn.SetActive(true);
				this.m_DisSetHostBtn.SetActive(false);
			}
			else
			{
				this.m_DisSetHostBtn.SetActive(true);
				this.m_SetHostBtn.SetActive(false);
			}
		}
		else
		{
			this.m_DisSetHostBtn.SetActive(true);
			this.m_SetHostBtn.SetActive(false);
			// A non-host can kick only when the target is not host and the local player is VIP.
			// The target must then be non-VIP or have a lower VIP level: with my level 3, a
			// level-3 target gives no kick and a level-2 target gives a kick.
			bool flag = false;
			if (!playerInfo.IsHost && RoomData.Me.IsVIP)
			{
				if (playerInfo.IsVIP)
				{
					flag = (RoomData.Me.VIPLevel > playerInfo.VIPLevel);
				}
				else
				{
					flag = true;
				}
			}
			this.m_DisKickBtn.SetActive(!flag);
			this.m_KickBtn.SetActive(flag);
		}
		// The friend and blacklist actions show as disabled when the target is already on that
		// list.
		if (!FriendData.IsInFriendList(this.m_RoleID))
		{
			this.m_AddFriendBtn.SetActive(true);
			this.m_DisAddFriendBtn.SetActive(false);
		}
		else
		{
			this.m_DisAddFriendBtn.SetActive(true);
			this.m_AddFriendBtn.SetActive(false);
		}
		if (!FriendData.IsInBlackList(this.m_RoleID))
		{
			this.m_AddBlackBtn.SetActive(true);
			this.m_DisAddBlackBtn.SetActive(false);
		}
		else
		{
			this.m_DisAddBlackBtn.SetActive(true);
			this.m_AddBlackBtn.SetActive(false);
		}
		// The couple button appears only when the target's sex differs from the main player's.
		Sex_Type sex_Type = NewPlayer.MainPlayer.RoleAttr.IsBoy ? Sex_Type.Male : Sex_Type.Female;
		if (sex_Type != this.m_RoleSex)
		{
			this.m_CoupleBtn.gameObject.SetActive(true);
		}
		else
		{
			this.m_CoupleBtn.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Afterwards ActType reads None and ActPos reads -1.
	/// </summary>
	public void DisableAct()
	{
		this.m_RoleID = 0u;
		this.m_RoleName = string.Empty;
		this.m_RoleType = RoleRoomType.None;
		this.m_RolePos = -1;
	}
}
