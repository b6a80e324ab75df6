/*
 * Row in the player search results. Init shows the name with the search word highlighted, plus ID,
 * level, sex and constellation text. A click opens the option menu for this player as a found
 * player.
 */
using UnityEngine;

public class PlayerUI_Item : MonoBehaviour {
	[SerializeField]
	private UILabel m_NameUILabel;
	[SerializeField]
	private UILabel m_IDLabel;
	[SerializeField]
	private UILabel m_LevelLabel;
	[SerializeField]
	private UILabel m_SexLabel;
	[SerializeField]
	private UILabel m_ConstellationLabel;
	private FriendUI_OptionList m_OptionList;
	private PlayerInfo playerInfo;
	[SerializeField]
	private Color m_HighLightColor = Color.white;
	private string mHightLightColorStr = "000000";
	void Awake()
	{
		//将16进制字符叠加组合
		string r = ((int)(m_HighLightColor.r * 255)).ToString("x2");
		string g = ((int)(m_HighLightColor.g * 255)).ToString("x2");
		string b = ((int)(m_HighLightColor.b * 255)).ToString("x2");
		mHightLightColorStr = r+g+b;
		
	}
	void Start()
	{
		GlobalFunc.SetFont(this.gameObject);
	}
    //初始化一个item
	public void Init(PlayerInfo info,string wordName,FriendUI_OptionList optionList)
	{
		playerInfo = info;
		m_OptionList = optionList;
		// Only the first match is wrapped in [rrggbb]...[-]. The name abcde with the word bc
		// becomes a[rrggbb]bc[-]de.
		int strIndex = info.m_strName.IndexOf(wordName);
		int lastIndex = strIndex + wordName.Length;
		if(strIndex >= 0)
		{
			m_NameUILabel.text = info.m_strName.Substring(0,strIndex)+"["+ mHightLightColorStr +"]"+wordName+"[-]"+info.m_strName.Substring(lastIndex);
		}
		else
		{
			m_NameUILabel.text = info.m_strName;
		}
		m_IDLabel.text = info.m_nRoleID.ToString();
		m_LevelLabel.text = info.m_nLevel.ToString();
		string sexTip = string.Empty;
		// Sex 1 and 2 map to tip keys. Any other value logs and returns, so the sex and
		// constellation labels keep their previous text.
		if(info.m_nSex==1)
		{
			sexTip = "Sex_Type_Male";
		}
		else if(info.m_nSex==2)
		{
			sexTip = "Sex_Type_Female";
		}
		else
		{
			Debug.LogError("sex error");
			return;
		}
		m_SexLabel.text =SystemTips.GetTipsContent(sexTip);
		m_ConstellationLabel.text = SystemTips.GetTipsContent(NewPlayer.MainPlayer.RoleAttr.GetConstellationByID(info.m_nConstellation));
		
	}
    //当玩家点击item的时候触发事件
	void OnClickEvent()
	{
		if(playerInfo != null && m_OptionList != null)
		{
			FriendInfo fInfo = new FriendInfo();
			fInfo.SetPlayerInfo(playerInfo);
			m_OptionList.m_CurSelFriend = fInfo;
            // Always treated as FindPlayer, so the menu shows Scan, Add and Forbid.
            m_OptionList.m_CurSelFriendType = FriendType.FindPlayer;
            m_OptionList.SetOptions(transform);
		}
		else
		{
			Debug.LogError("PlayerUI_Item some information can not be null");
		}
	}
}
