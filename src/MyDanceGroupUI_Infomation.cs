/*
 * Fills the group information panel from the static MyDanceGroupData state and routes its buttons
 * to the other group panels. SetMyDanceGroupInfo writes the badge, id, name, level, leader
 * (coloured by VIP level), member count, honour, announcement, the player's position and
 * contribution, and three resource names and amounts. The upgrade button is enabled only when the
 * player holds the upgrade authority. The method then passes the logo transform and an effect
 * anchor to the shared control, which attaches the group's effect. Quitting goes through a yes/no
 * box before the control sends the request.
 */
using UnityEngine;

public class MyDanceGroupUI_Infomation : MonoBehaviour
{
	[SerializeField]
	private MyDanceGroupUI_Control	m_Control;
	[SerializeField]
	private MyDanceGroupUI_Upgrade	m_Upgrade;
	[SerializeField]
	private MyDanceGroupUI_Contribute	m_Contribute;
	[SerializeField]
	private MyDanceGroupUI_Shop		m_Shop;

	[SerializeField]
	private UISprite	m_LogoIcon;
	[SerializeField]
	private UILabel	m_DanceGroupId;
	[SerializeField]
	private UILabel	m_DanceGroupName;
	[SerializeField]
	private UILabel	m_DanceGroupLev;
	[SerializeField]
	private UILabel	m_LeaderName;
	[SerializeField]
	private UILabel	m_MemberCount;
	[SerializeField]
	private UILabel	m_Honor;
	[SerializeField]
	private UILabel	m_DanceGroupBrief;
	[SerializeField]
	private UILabel	m_MyPosition;
	[SerializeField]
	private UILabel	m_MyContribution;
	[SerializeField]
	private UILabel	m_ResAName;
	[SerializeField]
	private UILabel	m_ResBName;
	[SerializeField]
	private UILabel	m_ResCName;
	[SerializeField]
	private UILabel m_ResA;
	[SerializeField]
	private UILabel m_ResB;
	[SerializeField]
	private UILabel m_ResC;
	[SerializeField]
	private UIImageButton m_UpgradeBtn;
	[SerializeField]
	private UILabel m_BtnWord;
	[SerializeField]
	private Color32 m_BtnColor;

	[SerializeField]
	private Transform m_EffectTran;

	/// <summary>
	/// One instance is reused by every AddTuanhuiEffect call, which overwrites its tf and Pos each
	/// time.
	/// </summary>
	private EffectElemTuanhui m_tuanhuiEffectBase = new EffectElemTuanhui();

	public void SetMyDanceGroupInfo()
	{
		// The sprite name is built from the badge number, so badge 3 selects "tuan_3".
		m_LogoIcon.spriteName = "tuan_" + MyDanceGroupData.m_MyGroupInfo.m_nBadge.ToString();
		m_DanceGroupId.text = MyDanceGroupData.m_MyGroupInfo.m_nGroupID.ToString();
		m_DanceGroupName.text = MyDanceGroupData.m_MyGroupInfo.m_strGroupName;
		m_DanceGroupLev.text = "Lv " + MyDanceGroupData.m_MyGroupInfo.m_nLevel.ToString();
		m_LeaderName.text = MyDanceGroupData.m_MyGroupInfo.m_strLeaderRoleName;
		m_LeaderName.color = VIPData.GetVIPNameColor(MyDanceGroupData.GetLeaderShowVIPLevel());
		// The current count comes from the member list's length, not from the group info; 12
		// members with a maximum of 30 shows "12/30".
		m_MemberCount.text = MyDanceGroupData.m_DanceGroupMemberList.Count.ToString() + "/" + MyDanceGroupData.m_MyGroupInfo.m_nMaxMemberCount.ToString();
		m_Honor.text = MyDanceGroupData.m_MyGroupInfo.m_nHonor.ToString();
		m_DanceGroupBrief.text = MyDanceGroupData.m_MyGroupInfo.m_strAnnouncement;
		m_MyPosition.text = MyDanceGroupData.GetPositionTitle(MyDanceGroupData.m_MyPosition);
		m_MyContribution.text = MyDanceGroupData.m_MyContribution.ToString();

		// When an item lookup returns null, its name label keeps whatever text it already had.
		CItemInfo itemInfoA = StaticData.ItemDataMgr.GetByID(31012);
		if (itemInfoA != null)
		{
			m_ResAName.text = itemInfoA.m_strName;
		}
		CItemInfo itemInfoB = StaticData.ItemDataMgr.GetByID(31013);
		if (itemInfoB != null)
		{
			m_ResBName.text = itemInfoB.m_strName;
		}
		CItemInfo itemInfoC = StaticData.ItemDataMgr.GetByID(31014);
		if (itemInfoC != null)
		{
			m_ResCName.text = itemInfoC.m_strName;
		}
		m_ResA.text = MyDanceGroupData.m_MyGroupInfo.m_nResA.ToString();
		m_ResB.text = MyDanceGroupData.m_MyGroupInfo.m_nResB.ToString();
		m_ResC.text = MyDanceGroupData.m_MyGroupInfo.m_nResC.ToString();
		// An enabled button gets the serialized label colour and a disabled one gets white,
		// matching the management tab's buttons.
		if (MyDanceGroupData.HasPower(AuthorityType.Auth_Upgrade))
		{
			m_UpgradeBtn.isEnabled = true;
			m_BtnWord.color = m_BtnColor;
		}
		else
		{
			m_UpgradeBtn.isEnabled = false;
			m_BtnWord.color = Color.white;
		}

		// Runs on every refresh, so the effect is re-added each time the panel data is set.
		AddTuanhuiEffect();
	}

	void AddTuanhuiEffect()
	{
		m_tuanhuiEffectBase.tf = m_LogoIcon.transform;
		m_tuanhuiEffectBase.Pos = m_EffectTran.position;
		m_Control.AddEffectPartSync(m_tuanhuiEffectBase, MyDanceGroupData.m_MyGroupInfo.m_nEffect, true);
	}
	
	#region callback functions
	private void OnClickUpgradeBtn()
	{
		m_Upgrade.gameObject.SetActive(true);
		m_Upgrade.InitUpgrade();
	}
	
	private void OnClickContributeBtn()
	{
		m_Contribute.gameObject.SetActive(true);
		m_Contribute.InitContribute();
	}
	
	private void OnClickShopBtn()
	{
		m_Shop.gameObject.SetActive(true);
		// The shop panel is shown before its list is requested; its contents come back through the
		// control.
		m_Control.RequestDanceGroupGetShopList();
	}
	
	private void OnClickQuitBtn()
	{
		string tipStr = SystemTips.GetTipsContent("DanceGroup_QuitGroup");
		// DoQuit runs only on the yes answer; nothing is passed for no.
		TipsBoxControl.ShowYesNoTipsBox(tipStr, DoQuit, null);
	}
	#endregion

	private void DoQuit()
	{
		m_Control.RequestQuitDanceGroup();
	}
}
