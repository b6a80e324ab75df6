/*
 * One slot on the draw wheel. It loads the reward icon, keeps the slot's charge type for the
 * spring's free-draw filtering, and shows a lock overlay on paid slots while a free chance is
 * left.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LuckDrawUI_Item : MonoBehaviour
{
	#region Property

	public UICheckboxExtern LuckDrawCheckBox
	{
		get { return m_CheckBox; }
	}

	public byte ChargeType
	{
		get { return m_ChargeType; }
	}

	#endregion

	#region Static UI function

	/// <summary>
	/// Runs as a coroutine stepped by LuckDrawUI_Spring.SetLuckDrawItem; the icon load yields once
	/// per step, and the lock is set after it.
	/// </summary>
	public IEnumerator SetLuckDrawItem(LuckDrawItem info)
	{
		m_ChargeType = info.m_ChargeType;
		if (info.m_LuckDrawItem.m_nItemID > 0)
		{
			IEnumerator itor = m_ItemIcon.InitGlobItem(info.m_LuckDrawItem.m_nItemID, info.m_LuckDrawItem.m_nCount, info.m_LuckDrawItem.m_nMatune);

			while (itor.MoveNext())
			{
				yield return null;
			}
		}
		// A slot is locked only when a free chance exists and its charge type is nonzero. With no
		// free chance every slot is unlocked.
		bool needLock = false;
		// 除免费抽奖物品外，其他都要加锁
		if ((LuckDrawData.m_FreeChance > 0) && (info.m_ChargeType != 0))
		{
			needLock = true;
		}
		SetLock(needLock);
	}

	public void SetLock(bool needLock)
	{
		if (needLock)
		{
			m_Lock.SetActive(true);
		}
		else
		{
			m_Lock.SetActive(false);
		}
	}

	#endregion

	#region UI member

	[SerializeField]
	UICheckboxExtern m_CheckBox;
	[SerializeField]
	GlobUI_GoodsItem m_ItemIcon;
	[SerializeField]
	GameObject m_Lock;

	byte m_ChargeType;

	#endregion
}
