/*
 * Drives one selectable help-prop row. SetPropInfo fills the icon, intro text and owned count.
 * Checking or unchecking the box reports the item to the shared LanternPropUI_Control, and the buy
 * button opens the lantern mall cart for it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LanternProp_PropItem : MonoBehaviour
{
	[SerializeField]
	private GlobUI_GoodsItem m_Item;
	
	[SerializeField]
	private UICheckboxExtern m_CheckBox;
	
	[SerializeField]
	private UILabel m_ItemTips;

	private ushort m_ItemId;
	
	private uint m_ItemCount;

	private LanternPropUI_Control m_Control;
	
	public IEnumerator SetPropInfo(ushort itemid,LanternPropUI_Control control)
	{
		m_Control = control;
		
		if (m_CheckBox.isChecked)
		{
			// Clears a check left from an earlier use of this row before new data is shown.
			m_CheckBox.CheckedInstantly = false;
		}
		
		CItemInfo itemInfo = StaticData.ItemDataMgr.GetByID(itemid);
		if (itemInfo != null)
		{
			m_ItemCount = NewPlayer.MainPlayer.RoleItem.GetItemTotalCount(itemid);
			
			IEnumerator itor = m_Item.InitGlobItem(itemid, (ushort)m_ItemCount, 0);
			
			while (itor.MoveNext())
			{
				yield return null;
			}
			
			m_ItemTips.text = itemInfo.m_strIntro;
			
			m_ItemId = itemid;

			// With zero owned the box is disabled, and OnChooseProp also reports use only for
			// items the player holds.
			if (m_ItemCount > 0)
			{
				m_CheckBox.enabled = true;
			}
			else
			{
				m_CheckBox.enabled = false;
			}
		}
	}
	
	private void OnClickBuyBtn()
	{
		int cartId = (int)CartControl.CartType.CartType_Lantern;
		List<ushort> buyItem = new List<ushort>();
		buyItem.Add(m_ItemId);

		CartControl.CallMallCart((CartControl.CartType)cartId, buyItem);
	}
	
	private void OnChooseProp(bool choosed)
	{
		if (choosed)
		{
			if (m_ItemCount > 0)
			{
				m_Control.UsePropItem(m_ItemId);
			}
		}
		else
		{
			m_Control.DisUsePropItem(m_ItemId);
		}
	}
}
