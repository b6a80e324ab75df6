/*
 * Row for a nearby player. Init fills in the name (coloured by VIP level), sex icon, level,
 * distance, relationship and line, and keeps the data, option list and list type. A click builds a
 * FriendInfo from the stored data and opens the shared option menu for it.
 */
using UnityEngine;

public class NearbyPlayerUI_Item : MonoBehaviour {
    [SerializeField]
    private UILabel relationshipLabel;
    [SerializeField]
    private UILabel nameUILabel;
    [SerializeField]
    private UISprite sexSprite;
    [SerializeField]
    private UILabel levelLabel;
    [SerializeField]
    private UILabel locationLabel;
    [SerializeField]
    private UILabel distanceLabel;
	[HideInInspector]
	public NearbyPlayer m_PlayerInfo;
	[HideInInspector]
	public FriendUI_OptionList m_OptionList;
	[HideInInspector]
	public FriendType m_curType;
	private string mDefaultTxt = "**";
	void Start()
    {
        GlobalFunc.SetFont(this.gameObject);
    }
    public void Init(NearbyPlayer info,FriendUI_OptionList list,FriendType type)
	{
		m_PlayerInfo = info;
		m_OptionList = list;
		m_curType  = type;
        switch ((Sex_Type)(info.m_nSex))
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
		levelLabel.text = "Lv"+info.m_nLevel;
		nameUILabel.text = info.m_strRoleName;
		// Black is passed as the fallback name colour.
		nameUILabel.color = VIPData.GetVIPNameColor(info.m_nVIPLevel,new Color(0f,0f,0f,1f));
		// Above 1000 the distance is shown in kilometres with one decimal: 1530 becomes 1.5KM.
		// Otherwise it shows whole metres with the fraction dropped: 999.7 becomes 999M, and
		// exactly 1000 stays 1000M.
		distanceLabel.text = info.m_fDist>1000?
				 (info.m_fDist/1000f).ToString("0.0")+"KM"
				 :(int)info.m_fDist+"M";
		if(info.isStranger)
		{
			relationshipLabel.text = SystemTips.GetTipsContent("Fri_Stranger");
	
		}
		else
		{
			relationshipLabel.text = FriendData.GetRelNameTipString((FriendRelationName)info.m_callTo);
		}
        // The line index is shown one-based, so 0 displays as 1.
        locationLabel.text = (info.m_nLine + 1) + SystemTips.GetTipsContent("All_Line");
	}
	//点击选项菜单
	void OnClickEvent()
	{
		if(m_OptionList != null)
		{
			// A fresh FriendInfo is built on every click from the stored player data. The VIP flag
			// is true for any VIP level above zero.
			FriendInfo fInfo = new FriendInfo();
			fInfo.m_bIsVIP = m_PlayerInfo.m_nVIPLevel>0?true:false;
            fInfo.m_nRoleID = m_PlayerInfo.m_nRoleID;
			fInfo.m_nSex = m_PlayerInfo.m_nSex;
			fInfo.m_nVIPLevel = m_PlayerInfo.m_nVIPLevel;
			fInfo.m_strRoleName = m_PlayerInfo.m_strRoleName;
			fInfo.m_bSenderCallTo = m_PlayerInfo.m_callTo;
			fInfo.Line = m_PlayerInfo.m_nLine;
			m_OptionList.m_CurSelFriend = fInfo;
			m_OptionList.m_CurSelFriendType = m_curType;
			m_OptionList.SetOptions(this.transform);
		}
	}
}
