/*
 * Displays one friend row: name with VIP colour, sex icon, online styling and relationship, level,
 * location and state labels, each of which shows placeholder text when hidden. FriendUI_Ctrl fills
 * m_FriendInfo, m_curType and m_OptionList before calling the setters, and a click passes that
 * entry and type to the shared option list.
 */
using UnityEngine;

public class FriendUI_Item : MonoBehaviour
{
	[SerializeField] private UILabel relationshipLabel;
	[SerializeField] private UILabel nameUILabel;
	[SerializeField] private UISprite sexSprite;
	[SerializeField] private UILabel levelLabel;
	[SerializeField] private UILabel locationLabel;
	[SerializeField] private UIImageButton onLineButton;
	[SerializeField] private UISprite onLineBackground;
	[SerializeField] private UILabel stateLabel;
	[SerializeField] private UIButtonColor imageColor;
	[SerializeField] private Color32 onlineColor;
	[SerializeField] private Color32 offlineColor;

	[HideInInspector]
	public FriendInfo m_FriendInfo;

	[HideInInspector]
	public FriendUI_OptionList m_OptionList;
	[HideInInspector]
	public FriendType m_curType;
	
	// 当不显示关系、等级、位置等信息时，显示默认的字符表示
	private string mDefaultTxt = "**";

	void Start()
	{
		GlobalFunc.SetFont(gameObject);
	}

	public void SetLocation(string val, bool isShow)
	{
		if (isShow)
			locationLabel.text = val;
		else
			locationLabel.text = mDefaultTxt;
	}

	public void SetRelationship(string val, bool isShow)
	{
		if (isShow)
			relationshipLabel.text = val;
		else
			relationshipLabel.text = mDefaultTxt;
	}

	public void SetName(FriendInfo pFriendInfo)
	{
		nameUILabel.text = FriendData.GetFriendDisplayName(pFriendInfo);

		ushort rVipLevele = 0;
		// VIP colouring applies only on the friend, play mate and chat lists, and only for online
		// VIPs; otherwise level 0 is passed, which gets the black default colour.
		if (m_curType == FriendType.FriendList || m_curType == FriendType.PlayerMate || m_curType == FriendType.ChatFriend)
        {
			if (pFriendInfo.m_bIsVIP && pFriendInfo.IsOnLine)
            {
				rVipLevele = pFriendInfo.m_nVIPLevel;
            }
        }
		nameUILabel.color = VIPData.GetVIPNameColor(rVipLevele, new Color(0, 0, 0, 1));

	}

	/// <summary>
	/// Same colouring rule as the other overload, but taking the fields directly instead of a
	/// FriendInfo.
	/// </summary>
	public void SetName(string name, bool isVip, bool isOnline, ushort VipLvl)
	{
		nameUILabel.text = name;

		ushort rVipLevele = 0;
		if (m_curType == FriendType.FriendList || m_curType == FriendType.PlayerMate || m_curType == FriendType.ChatFriend)
		{
			if (isVip && isOnline)
			{
				rVipLevele = VipLvl;
			}
		}
		nameUILabel.color = VIPData.GetVIPNameColor(rVipLevele, new Color(0, 0, 0, 1));

	}

	public void SetLevel(string val, bool isShow)
	{
		if (isShow)
			levelLabel.text = val;
		else
			levelLabel.text = mDefaultTxt;
	}

	public void SetSex(Sex_Type sType, bool isShow)
	{
		// When hidden, such as for offline players, the icon falls back to the same sprite as an
		// unknown sex.
		if (isShow)
		{
			switch (sType)
			{
				case Sex_Type.Male: sexSprite.spriteName = "dating_nan"; break;
				case Sex_Type.Female: sexSprite.spriteName = "dating_nv"; break;
				default: sexSprite.spriteName = "dating_huiren"; break;
			}
		}
		else
			sexSprite.spriteName = "dating_huiren";
	}

	public void SetOnlineState(bool isOnline)
	{
		// All three button states and the background swap together so an offline row never shows
		// the online look on hover or press.
		if(isOnline)
		{
			onLineButton.hoverSprite = "shejiao_xuanzhong";
			onLineButton.normalSprite = "shejiao_xuanzhong";
			onLineButton.pressedSprite = "shejiao_xuanzhong";
			onLineBackground.spriteName = "shejiao_xuanzhong";
			imageColor.pressed = onlineColor;
		}
		else
		{
			onLineButton.hoverSprite = "shejiao_xuanzhong_hui";
			onLineButton.normalSprite = "shejiao_xuanzhong_hui";
			onLineButton.pressedSprite = "shejiao_xuanzhong_hui";
			onLineBackground.spriteName = "shejiao_xuanzhong_hui";
			imageColor.pressed = offlineColor;
		}
	}

	public void SetState(string val, bool isShow)
	{
		if (isShow)
			stateLabel.text = val;
		else
			stateLabel.text = mDefaultTxt;
	}
	
	/// <summary>
	/// Passes this row's entry and list type to the shared option list and opens it at this row's
	/// transform; it does nothing if no option list was assigned.
	/// </summary>
	private void OnClickEvent()
	{
		if (m_OptionList != null)
		{
			m_OptionList.m_CurSelFriend = m_FriendInfo;
			m_OptionList.m_CurSelFriendType = m_curType;
			m_OptionList.SetOptions(transform);
		}
	}
}
