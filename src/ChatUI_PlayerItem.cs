/*
 * Displays one friend row with level, name, sex icon, online state and a VIP name color. The list
 * fills the public fields and calls the setters. A click hands the row's friend and type to the
 * shared option list, which opens its options at this row's transform.
 */
using UnityEngine;

public class ChatUI_PlayerItem : MonoBehaviour {

    [SerializeField]
    private UILabel levelLable;
    [SerializeField]
    private UILabel nameLabel;
    [SerializeField]
    private UISprite sexSprite;
    [SerializeField]
    private UIImageButton onLineButton;
    [SerializeField]
    private UISprite onLineBackground;
	[SerializeField]
	private UIButtonColor imageColor;
	[SerializeField]
	private Color32 onlineColor;
	[SerializeField]
	private Color32 offlineColor;

    [HideInInspector]
    public FriendUI_OptionList m_OptionList;
    [HideInInspector]
    public FriendInfo m_CurFriendInfo;
    [HideInInspector]
    public FriendType m_CurFriendType;

    /*
    * private methods
    */

    void Start()
    {
        GlobalFunc.SetFont(gameObject);
    }

	public void SetLevel(string level)
	{
		levelLable.text = level;
	}

	public void SetName(string mName)
	{
		nameLabel.text = mName;
	}

	public void SetSex(byte sex)
	{
		// Sex 1 shows "dating_nan"; 2 and any other value fall back to "dating_nv".
		string spriteName = "dating_nv";
		
		switch(sex) {
		case 1:
			spriteName = "dating_nan"; break;
		case 2:
			spriteName = "dating_nv"; break;
		}
		
		sexSprite.spriteName = spriteName;
	}

    public void SetOnlineState(bool isOnline)
    {
        // All three button states share one sprite, so the button looks the same in every state;
        // offline rows use the "_hui" sprite and the offline pressed color.
        if (isOnline)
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

    void OnClickEvent()
    {
        if (m_OptionList != null)
        {
            m_OptionList.m_CurSelFriend = m_CurFriendInfo;
            m_OptionList.m_CurSelFriendType = m_CurFriendType;
            m_OptionList.SetOptions(transform);
        }
    }

    public void UpdatePlayerVIPNameColor()
    {
        if (m_CurFriendInfo != null)
        {
            // Level 0 is passed unless the friend is both VIP and online, so an offline VIP gets
            // the same lookup as a non-VIP; black is given as the fallback color.
            ushort vipLevel = 0;

            if (m_CurFriendInfo.m_bIsVIP && m_CurFriendInfo.IsOnLine)
            {
                vipLevel = m_CurFriendInfo.m_nVIPLevel;
            }

            nameLabel.color = VIPData.GetVIPNameColor(vipLevel, Color.black);
        }
    }
}
