/*
 * One row of the compact friend list. It shows a friend's name, sex icon and an online, offline or
 * selected background, and reports clicks. FriendUI_SimpleCtrl fills the row through SetName,
 * SetSex and SetState and sets its public references. A click hands the row to m_RootTarget and
 * then closes the list.
 */
using UnityEngine;

public class FriendUI_SimpleItem : MonoBehaviour {
	[SerializeField]
	private UILabel nameLabel;
	[SerializeField]
	private UISprite sexSprite;
	[SerializeField]
	private UISprite bgSprite;
    [SerializeField]
    private UIImageButton imageBtn;
    [SerializeField]
    private UIButtonColor imageColor;
    /// <summary>
    /// Pressed colours for the three states chosen in SetState.
    /// </summary>
    [SerializeField]
    private Color32 onlineColor;
    [SerializeField]
    private Color32 offlineColor;
    [SerializeField]
    private Color32 selectedColor;
	[HideInInspector]
	public GameObject m_RootTarget = null;
	[HideInInspector]
	public FriendInfo m_FriendInfo = null;
	[HideInInspector]
	public FriendUI_SimpleCtrl m_FriendSimpleCtrl = null;

	private string mDefaultStr = string.Empty;

	void Start()
	{
		GlobalFunc.SetFont(this.gameObject);
	}

	void OnClickEvent()
	{
		// Nothing happens unless a root target was assigned. The root receives this item itself,
		// so it can read m_FriendInfo. The list closes only when the owning control was also set.
		if(m_RootTarget != null)
        {
            //向好友界面的Simple列表空间发送广播
			m_RootTarget.SendMessage("SetFriendSimpleItem",this,SendMessageOptions.DontRequireReceiver);
			if(m_FriendSimpleCtrl != null)
			{
				m_FriendSimpleCtrl.OnBlockClickEvent();
			}
		}
	}

	/// <summary>
	/// 设置名字.
	/// </summary>
	/// <param name="val">Value.</param>
	/// <param name="isShow">是否显示.</param>
    public void SetName(string val,bool isShow)
    {
        // When not shown, the label gets mDefaultStr, which is an empty string.
        if(isShow)
            nameLabel.text = val;
        else
            nameLabel.text = mDefaultStr;
    }

	/// <summary>
	/// 设置性别.
	/// </summary>
	/// <param name="sType">S type.</param>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	public void SetSex(Sex_Type sType,bool isShow)
    {
        // A hidden state and any sex other than Male or Female both use the grey icon.
        if (isShow)
        {
            switch (sType)
            {
                case Sex_Type.Male:
					sexSprite.spriteName = "dating_nan";
                    break;
                case Sex_Type.Female:
                    sexSprite.spriteName = "dating_nv";
                    break;
                default:
					sexSprite.spriteName = "dating_huiren";
                    break;
            }
        }
        else
        {
			sexSprite.spriteName = "dating_huiren";
        }
    }

	/// <summary>
	/// 设置玩家状态.
	/// </summary>
	/// <param name="isOnline">是否为在线的状态</param>
	/// <param name="isSelected">是否为被选择的状态</param>
	public void SetState(bool isOnline, bool isSelected)
	{
        // Selection takes priority over online state. Selected and online rows use the same
        // sprites and differ only in the pressed colour, while offline rows use the grey sprite
        // set.
        if (isSelected)
        {
            imageBtn.hoverSprite = "shejiao_xuanzhong";
            imageBtn.normalSprite = "shejiao_xuanzhong";
            imageBtn.pressedSprite = "shejiao_xuanzhong";
			bgSprite.spriteName = "shejiao_xuanzhong";
            imageColor.pressed = selectedColor;
        }
        else if (isOnline)
        {
            imageBtn.hoverSprite = "shejiao_xuanzhong";
            imageBtn.normalSprite = "shejiao_xuanzhong";
            imageBtn.pressedSprite = "shejiao_xuanzhong";
			bgSprite.spriteName = "shejiao_xuanzhong";
            imageColor.pressed = onlineColor;
        }
        else
        {
            imageBtn.hoverSprite = "shejiao_xuanzhong_hui";
            imageBtn.normalSprite = "shejiao_xuanzhong_hui";
            imageBtn.pressedSprite = "shejiao_xuanzhong_hui";
			bgSprite.spriteName = "shejiao_xuanzhong_hui";
            imageColor.pressed = offlineColor;
        }
    }
	void SetActive(GameObject go, bool state)
	{
		go.SetActive(state);
	}
}
