/*
 * One cell of the badge and effect list. OnCellCreate gives the cell's checkbox the grid as radio
 * root and points its button and drag content at the change dialog and the panel. OnCellShow
 * passes each entry to SetInfo. SetInfo shows the icon, the lock state, a marker for the group's
 * current choice and a check mark for the dialog's pending pick, reading the pending ids straight
 * from the change dialog.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyDanceGroupUI_ChangeTuanhuiItem : MonoBehaviour
{
	/// <summary>
	/// Set to true in SetInfo when a badge's unlock level is above the group level.
	/// </summary>
	[HideInInspector]
	public bool m_bLock = false;
	
	[SerializeField]
	private UISprite m_LogoIcon = null;
	[SerializeField]
	private UISprite m_LockSprite = null;
	[SerializeField]
	private UISprite m_choosenSprite = null;
	[SerializeField]
	private UILabel m_ConLabel = null;
	[SerializeField]
	private UISprite m_ConSprite = null;
	[SerializeField]
	private UICheckboxExtern m_Checkbox = null;
	[SerializeField]
	private UIButtonMessage m_Button = null;
	[SerializeField]
	private UIDragPanelContents m_DragContent = null;
	private MyDanceGroupUI_ChangeTuanhui m_control = null;
	
	/// <summary>
	/// The entry last shown in this cell; the change dialog casts it to a badge entry when the
	/// badge tab is active.
	/// </summary>
	private CTuanhuiInfoBase m_tuanhuiBaseInfo;
	public ushort m_nId = 0;
	public UICheckboxExtern CheckBox
	{
		get{return m_Checkbox;}
	}
	
	public CTuanhuiInfoBase TuanhuiBaseInfo
	{
		get{return m_tuanhuiBaseInfo;}
	}
	
	private void SetIcon(string strIconSp, ushort nId)
	{
		m_LogoIcon.spriteName = strIconSp;
		m_nId = nId;
	}
	
	private void OnCellCreate(System.Collections.Generic.List<object> attachData)
	{
		// Every cell uses its parent, the grid, as its checkbox radio root.
		m_Checkbox.radioButtonRoot = this.gameObject.transform.parent;
		
		// Indices follow the list's AttachData order: 0 is the change dialog, 1 the drag panel.
		m_control = (MyDanceGroupUI_ChangeTuanhui)attachData[0];
		m_Button.target = m_control.gameObject;
		
		UIDraggablePanel dragPanel = (UIDraggablePanel)attachData[1];
		m_DragContent.draggablePanel = dragPanel;
	}
	
	private void OnCellAdd()
	{
		GlobalFunc.SetFont(gameObject);
	}
	
	private void OnCellShow(object refreshData)
	{
		// A null entry leaves the cell as it was.
		CTuanhuiInfoBase baseInfo = (CTuanhuiInfoBase)refreshData;
		if (null != baseInfo)
		{
			SetInfo(baseInfo);
		}
	}
	
	private void SetInfo(CTuanhuiInfoBase baseInfo)
	{
		//选中状态初始化
		m_Checkbox.CheckedInstantly = false;
		m_Checkbox.checkSprite[0].gameObject.SetActive(false);
		
		if (baseInfo.m_nType == (ushort)eTuanhuiItemType.ETuanhuiItem_Badge)
		{
			m_tuanhuiBaseInfo = baseInfo;
			CTuanhuiBadgeInfo badgeInfo = (CTuanhuiBadgeInfo)m_tuanhuiBaseInfo;
			
			SetIcon(badgeInfo.m_spriteName, baseInfo.m_nId);
			
			// Unlocked badges hide the lock sprite and the cost widgets. Locked badges show the
			// lock and a label with the required level.
			if (MyDanceGroupData.m_MyGroupInfo.m_nLevel >= badgeInfo.m_nUnlockLevel)
			{
				m_LockSprite.gameObject.SetActive(false);
				m_ConLabel.gameObject.SetActive(false);
				m_ConSprite.gameObject.SetActive(false);
			}
			else
			{
				m_LockSprite.gameObject.SetActive(true);
				m_ConLabel.gameObject.SetActive(true);
				m_ConSprite.gameObject.SetActive(false);
				
				m_ConLabel.text = SystemTips.GetTipsContent("DanceGroup_TuanhuiBadgeUnlock", new string[]{string.Empty, badgeInfo.m_nUnlockLevel.ToString()});
				m_bLock = true;
			}
			
			// The chosen sprite marks the group's current choice, while the check mark marks a
			// pending pick that differs from it. Example: with current 2 and pending 4, the marker
			// goes on cell 2 and the check on cell 4.
			if (m_nId == MyDanceGroupData.m_MyGroupInfo.m_nBadge)
			{
				m_choosenSprite.gameObject.SetActive(true);
			}
			else
			{
				m_choosenSprite.gameObject.SetActive(false);
			}
			
			if (m_nId == m_control.m_newBadgeId && 
				m_nId != MyDanceGroupData.m_MyGroupInfo.m_nBadge)
			{
				m_Checkbox.CheckedInstantly = true;
				m_Checkbox.checkSprite[0].gameObject.SetActive(true);
			}
		}
		else if (baseInfo.m_nType == (ushort)eTuanhuiItemType.ETuanhuiItem_Effect)
		{
			// For effects, the lock sprite changes only when the id has an entry in the lock-state
			// list; otherwise it keeps its previous state.
			m_tuanhuiBaseInfo = (CTuanhuiEffectInfo)baseInfo;
			SetIcon(m_tuanhuiBaseInfo.m_spriteName, baseInfo.m_nId);
			
			m_ConLabel.gameObject.SetActive(false);
			
			if (m_nId == MyDanceGroupData.m_MyGroupInfo.m_nEffect)
			{
				m_choosenSprite.gameObject.SetActive(true);
			}
			else
			{
				m_choosenSprite.gameObject.SetActive(false);
			}

			if (MyDanceGroupData.m_effectLockStateList.ContainsKey(baseInfo.m_nId))
			{
				if ( true == MyDanceGroupData.m_effectLockStateList[baseInfo.m_nId] )
				{
					m_LockSprite.gameObject.SetActive(true);
				}
				else
				{
					m_LockSprite.gameObject.SetActive(false);	
				}
			}
			
			if (m_nId == m_control.m_newEffectId && 
				m_nId != MyDanceGroupData.m_MyGroupInfo.m_nEffect)
			{
				m_Checkbox.CheckedInstantly = true;
				m_Checkbox.checkSprite[0].gameObject.SetActive(true);
			}
		}
	}
}
