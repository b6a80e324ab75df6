/*
 * Runs the dialog that changes the group's badge and effect. ShowTuanhuiInfo opens it on the badge
 * or effect tab and fills the list through the tuanhui icon control. Picking a list item in
 * OnChooseTuanhui stages a pending badge or effect id, redraws the preview and cost labels through
 * ShowPreviewSP, and reloads the preview effect. OnConfirmBtn checks the staged ids against the
 * group level and the effect lock list, copies them into the selected ids, closes the dialog and
 * asks the change-info control to send the request. Group data is read from MyDanceGroupData
 * throughout, and the list cells read the pending ids directly.
 */
using UnityEngine;

public class MyDanceGroupUI_ChangeTuanhui : MonoBehaviour
{
	[SerializeField]
	private MyDanceGroupUI_Control m_mainControl = null;
	
	[SerializeField]
	private MyDanceGroupUI_Manage_ChangeInfo m_Control = null;
	
	[SerializeField]
	private MyDanceGroupUI_Manage_ChangeTuanhui m_tuanhuiIcon = null;
	[SerializeField]
	private UISprite m_previewBadgeSprite = null;
	
	[SerializeField]
	private UISprite m_previewNameSprite = null;
	[SerializeField]
	private UILabel m_previewNameLabel = null;
	
	[SerializeField]
	private UILabel m_consumeLabelBadgeTitle = null;
	[SerializeField]
	private UILabel m_consumeLabelLow = null;
	[SerializeField]
	private UILabel m_consumeLabelMid = null;
	[SerializeField]
	private UILabel m_consumeLabelHig = null;
	[SerializeField]
	private UIImageButton m_confirmBtn = null;
	
	private enum eSelectType
	{
		SelectType_None = 0,
		SelectType_Lock,
		SelectType_UseConsume,
		SelectType_PerDayConsume
	}
	
	[SerializeField]
	private UICheckboxExtern m_badgeBtn = null;
	[SerializeField]
	private UICheckboxExtern m_effectBtn = null;
	
	/// <summary>
	/// Selected ids are the choices accepted by confirm; new ids are the pending picks being
	/// previewed. Zero means not yet filled, and ShowTuanhuiInfo seeds both ids from the group
	/// while the selected id is 0.
	/// </summary>
	public ushort m_selectBadgeId = 0;
	public ushort m_selectEffectId = 0;
	public ushort m_newBadgeId = 0;
	public ushort m_newEffectId = 0;
	/// <summary>
	/// The active tab, badge or effect; it decides which pending id a click changes and whether the
	/// badge preview sprite is redrawn.
	/// </summary>
	private ushort m_nType = (ushort)eTuanhuiItemType.ETuanhuiItem_Badge;
	private EffectElemTuanhui m_effectBase;
	
	void Start()
	{
		// The preview effect element is created here; SetEffectPosition logs an error and returns
		// while it is still null.
		m_effectBase = new EffectElemTuanhui();
	}
	
	void SetEffectPosition(eTuanhuiItemType eType)
	{
		if (m_effectBase == null)
		{
			Debug.LogError("MyDanceGroup change tuan hui SetEffectPosition error, effectBase can not be null.");
			return;
		}
		
		// The effect follows the badge preview sprite's transform and sits 0.1 lower on z than it.
		m_effectBase.tf = m_previewBadgeSprite.transform;
		m_effectBase.Pos = m_effectBase.tf.position + new Vector3(0.0f, 0.0f, -0.1f);
	}
	
	/// <summary>
	/// Drops the preview effect from the main control, then asks the change-info control to add its
	/// effect again.
	/// </summary>
	void OnClickCloseBtn()
	{
		gameObject.SetActive(false);
		m_mainControl.UnloadEffectSync(m_effectBase);
		m_Control.AddTuanhuiEffect();
	}
	
	/// <summary>
	/// Checkbox callbacks fire for both checking and unchecking; only the checked tab switches the
	/// list.
	/// </summary>
	void OnClickBadgeBtn(bool bActive)
	{
		if (bActive == true)
		{
			ShowTuanhuiInfo((ushort)eTuanhuiItemType.ETuanhuiItem_Badge);
		}
	}
	
	void OnClickEffectBtn(bool bActive)
	{
		if (bActive == true)
		{
			ShowTuanhuiInfo((ushort)eTuanhuiItemType.ETuanhuiItem_Effect);
		}
	}
	
	/// <summary>
	/// A click either stages the item or, when the item is already pending or is the group's
	/// current choice, reverts the pending id to the current one. The check mark is cleared first
	/// and set again only when the item is staged.
	/// </summary>
	void OnChooseTuanhui(GameObject go)
	{
		MyDanceGroupUI_ChangeTuanhuiItem item = go.GetComponent<MyDanceGroupUI_ChangeTuanhuiItem>();
		item.CheckBox.CheckedInstantly = false;
		item.CheckBox.checkSprite[0].gameObject.SetActive(false);

		if (m_nType == (ushort)eTuanhuiItemType.ETuanhuiItem_Badge)
		{
			if (item != null && m_newBadgeId != item.m_nId && item.m_nId != MyDanceGroupData.m_MyGroupInfo.m_nBadge)
			{
				item.CheckBox.CheckedInstantly = true;
				item.CheckBox.checkSprite[0].gameObject.SetActive(true);
				
				m_newBadgeId = item.m_nId;
				CTuanhuiBadgeInfo badgeInfo = (CTuanhuiBadgeInfo)item.TuanhuiBaseInfo;
				// A badge above the group's level is still staged and previewed, with a tip;
				// OnConfirmBtn refuses it later.
				if (MyDanceGroupData.m_MyGroupInfo.m_nLevel >= badgeInfo.m_nUnlockLevel)
				{
					ShowPreviewSP(eSelectType.SelectType_UseConsume);
				}
				else
				{
					ShowPreviewSP(eSelectType.SelectType_UseConsume);
					string str = SystemTips.GetTipsContent("DanceGroup_TanhuiBadgeBadgeLockDes");
					TipsBoxControl.ShowOKTipsBox(str, null);
				}
			}
			else
			{
				item.CheckBox.CheckedInstantly = false;
				item.CheckBox.checkSprite[0].gameObject.SetActive(false);
				
				m_newBadgeId = MyDanceGroupData.m_MyGroupInfo.m_nBadge;
				ShowPreviewSP(eSelectType.SelectType_UseConsume);
			}
		}
		else if (m_nType == (ushort)eTuanhuiItemType.ETuanhuiItem_Effect)
		{
			if (item != null && m_newEffectId != item.m_nId && item.m_nId != MyDanceGroupData.m_MyGroupInfo.m_nEffect)
			{
				item.CheckBox.CheckedInstantly = true;
				item.CheckBox.checkSprite[0].gameObject.SetActive(true);
				
				m_newEffectId = item.m_nId;
				ShowPreviewSP(eSelectType.SelectType_UseConsume);

				// The preview effect is reloaded on every effect click, including reverts.
				m_mainControl.AddEffectPartSync(m_effectBase, m_newEffectId, true);
				// A locked effect stays staged; the yes/no tip offers to unlock it, passing the
				// effect id to the change-info control's OnUnlockTuanhuiEffect.
				if (MyDanceGroupData.m_effectLockStateList.ContainsKey(m_newEffectId) && MyDanceGroupData.m_effectLockStateList[m_newEffectId])
				{
					CTuanhuiEffectInfo effectInfo = StaticData.EffectInfoMgr.GetTuanhuiEffectInfoById(m_newEffectId);
					string str = SystemTips.GetTipsContent("DanceGroup_TanhuiEffectLockDes", new string[]{string.Empty, effectInfo.nParam1.ToString(), effectInfo.nParam2.ToString(), effectInfo.nParam3.ToString()});
					TipsBoxControl.ShowYesNoTipsBox(str,
													SystemTips.GetTipsContent("DanceGroup_TanhuiEffectLockYes"),
													m_Control.OnUnlockTuanhuiEffect,
													m_newEffectId,
													null,
													null);
				}

			}
			else
			{
				item.CheckBox.CheckedInstantly = false;
				item.CheckBox.checkSprite[0].gameObject.SetActive(false);
				
				m_newEffectId = MyDanceGroupData.m_MyGroupInfo.m_nEffect;
				ShowPreviewSP(eSelectType.SelectType_UseConsume);

				m_mainControl.AddEffectPartSync(m_effectBase, m_newEffectId, true);
			}
		}
	}
	
	/// <summary>
	/// Checks the pending badge first, then the pending effect, and stops at the first failure with
	/// a tip. The badge is copied into the selected id as soon as it passes, even if the effect
	/// then fails. Closing and sending the request happen only when both checks pass.
	/// </summary>
	void OnConfirmBtn()
	{
		bool processNext = true;

		CTuanhuiBadgeInfo badgeInfo = StaticData.EffectInfoMgr.GetTuanhuiBadgeInfoById(m_newBadgeId);
		if (badgeInfo.m_nUnlockLevel > MyDanceGroupData.m_MyGroupInfo.m_nLevel)
		{
			string str = SystemTips.GetTipsContent("DanceGroup_TanhuiBadgeBadgeLockDes_1");
			TipsBoxControl.ShowOKTipsBox(str, null);
			processNext = false;
		}
		else
		{
			m_selectBadgeId = m_newBadgeId;
		}
		
		if (processNext)
		{
			if (MyDanceGroupData.m_effectLockStateList.ContainsKey(m_newEffectId) && MyDanceGroupData.m_effectLockStateList[m_newEffectId])
			{
				string str = SystemTips.GetTipsContent("DanceGroup_TanhuiEffectLockDes_1");
				TipsBoxControl.ShowOKTipsBox(str, null);
				processNext = false;
			}
			else
			{
				m_selectEffectId = m_newEffectId;
			}
		}
		
		if (processNext)
		{
			// Closing first unloads the preview and restores the change-info effect; the change
			// request is sent after that.
			OnClickCloseBtn();
			m_Control.RequestChangeTuanhui();
		}
	}
	
	/// <summary>
	/// Costs add nParam4, nParam5 and nParam6 of the pending badge and the pending effect, each
	/// counted only if it is in its table and differs from the group's current one. Example: a
	/// badge costing 10/0/0 and an effect costing 5/3/0, both changed, give 15/3/0. With only the
	/// effect changed the total is 5/3/0.
	/// </summary>
	private void ShowPreviewSP(eSelectType eType)
	{
		int resLow = 0;
		int resMid = 0;
		int resHig = 0;
		
		if (m_nType == (ushort)eTuanhuiItemType.ETuanhuiItem_Badge)
		{
			// The badge preview sprite name is "tuan_" plus the id, and it is redrawn only on the
			// badge tab.
			m_previewBadgeSprite.spriteName = "tuan_" + m_newBadgeId.ToString();
		}
		
		if (StaticData.EffectInfoMgr.GetTuanhuiBadgeInfoList().ContainsKey(m_newBadgeId) &&
			m_newBadgeId != MyDanceGroupData.m_MyGroupInfo.m_nBadge
		   )
		{
			CTuanhuiBadgeInfo badgeInfo = StaticData.EffectInfoMgr.GetTuanhuiBadgeInfoById(m_newBadgeId);
			if (null != badgeInfo)
			{
				resLow	+= badgeInfo.nParam4;
				resMid	+= badgeInfo.nParam5;
				resHig	+= badgeInfo.nParam6;
			}
		}
		
		if (StaticData.EffectInfoMgr.GetTuanhuiEffectInfoList().ContainsKey(m_newEffectId) &&
			m_newEffectId != MyDanceGroupData.m_MyGroupInfo.m_nEffect
		   )
		{
			CTuanhuiEffectInfo effectInfo = StaticData.EffectInfoMgr.GetTuanhuiEffectInfoById(m_newEffectId);
			if (null != effectInfo)
			{
				resLow	+= effectInfo.nParam4;
				resMid	+= effectInfo.nParam5;
				resHig	+= effectInfo.nParam6;
			}
		}
		
		m_consumeLabelLow.text = SystemTips.GetTipsContent("DanceGroup_TuanhuiConsumeResLow", new string[]{string.Empty, resLow.ToString()});
		m_consumeLabelMid.text = SystemTips.GetTipsContent("DanceGroup_TuanhuiConsumeResMid", new string[]{string.Empty, resMid.ToString()});
		m_consumeLabelHig.text = SystemTips.GetTipsContent("DanceGroup_TuanhuiConsumeResHig", new string[]{string.Empty, resHig.ToString()});
	}
	
	/// <summary>
	/// With bDefault set, it prepares a fresh opening: it unloads the change-info effect, forces
	/// the badge tab, seeds the ids, shows the group name and costs, then anchors and loads the
	/// selected effect. Either way it then records the tab and has the icon control fill the list
	/// for that tab.
	/// </summary>
	public void ShowTuanhuiInfo(ushort nType, bool bDefault = false)
	{
		if (bDefault == true)
		{
			m_Control.UnloadEffect();
			if (m_badgeBtn.isChecked != true)
			{
				m_badgeBtn.CheckedInstantly = true;
				m_effectBtn.CheckedInstantly = false;
			}
			
			// Ids are kept across openings once set; only a zero id is refilled from the group's
			// current badge or effect.
			if (m_selectBadgeId == 0)
			{
				m_selectBadgeId = MyDanceGroupData.m_MyGroupInfo.m_nBadge;
				m_newBadgeId = m_selectBadgeId;
			}
			
			if (m_selectEffectId == 0)
			{
				m_selectEffectId = MyDanceGroupData.m_MyGroupInfo.m_nEffect;
				m_newEffectId = m_selectEffectId;
			}
			m_previewNameLabel.text = MyDanceGroupData.m_MyGroupInfo.m_strGroupName;

			ShowPreviewSP(eSelectType.SelectType_UseConsume);
			SetEffectPosition(eTuanhuiItemType.ETuanhuiItem_Badge);
			m_mainControl.AddEffectPartSync(m_effectBase, m_selectEffectId, true);
		}
		
		m_nType = nType;
		if (m_nType == (ushort)eTuanhuiItemType.ETuanhuiItem_Badge)
		{
			m_tuanhuiIcon.InitChangeBadgeInfo();
		}
		else if (m_nType == (ushort)eTuanhuiItemType.ETuanhuiItem_Effect)
		{
			m_tuanhuiIcon.InitChangeEffectInfo();
		}
		
	}
	
	/// <summary>
	/// Returns true when the selected badge is usable. If the badge has table data, the effect is
	/// never checked. The effect decides only when the badge lookup returns null, and the result is
	/// false when neither lookup finds anything.
	/// </summary>
	public bool CheckBadgeLockState()
	{
		CTuanhuiBadgeInfo badgeInfo = StaticData.EffectInfoMgr.GetTuanhuiBadgeInfoById(this.m_selectBadgeId);
		if (null != badgeInfo)
		{
			if (MyDanceGroupData.m_MyGroupInfo.m_nLevel < badgeInfo.m_nUnlockLevel)
			{
				return false;
			}
			
			return true;
		}

		CTuanhuiEffectInfo effectInfo = StaticData.EffectInfoMgr.GetTuanhuiEffectInfoById(this.m_selectEffectId);
		if (null != effectInfo)
		{
			if (MyDanceGroupData.m_effectLockStateList.ContainsKey(m_selectEffectId) && MyDanceGroupData.m_effectLockStateList[m_selectEffectId])
			{
				return false;				
			}
			
			return true;
		}
		
		return false;
	}
}
