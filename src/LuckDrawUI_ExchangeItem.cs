/*
 * Renders one cell of the exchange grid: price, reward icon and an exchange button enabled only
 * when the player holds enough of the exchange item. The grid calls OnCellCreate once, and calls
 * OnCellShow with a LuckExchangeItem on each refresh. OnCellShow reloads the cell through the
 * SetExchangeItem coroutine when the data or its affordability has changed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LuckDrawUI_ExchangeItem : MonoBehaviour
{
	#region Property

	LuckDrawUI_Exchange m_Control;
	public LuckExchangeItem m_ItemInfo;
	public int m_ItemIndex;

	#endregion

	#region Static UI fuction

	/// <summary>
	/// The cached fields are written only at the end, after the icon has loaded, so an interrupted
	/// load leaves them stale and the next OnCellShow runs the load again.
	/// </summary>
	IEnumerator SetExchangeItem(LuckExchangeItem info)
	{
		m_PointCount.text = info.m_LwCoin.ToString();

		IEnumerator itor = null;
		if (info.m_LuckExchangeItem.m_nItemID > 0)
		{
			itor = m_ItemIcon.InitGlobItem(info.m_LuckExchangeItem.m_nItemID, info.m_LuckExchangeItem.m_nCount, info.m_LuckExchangeItem.m_nMatune);

			while (itor.MoveNext())
			{
				yield return null;
			}
		}

		UIImageButton button = m_Button.GetComponent<UIImageButton>();
		if (button != null)
		{
			// An item is affordable when its price is no more than the held count of
			// LuckDrawData.m_ExchangeId; m_ButtonState records the result for later comparison.
			if (info.m_LwCoin > NewPlayer.MainPlayer.RoleItem.GetItemTotalCount(LuckDrawData.m_ExchangeId))
			{
				button.isEnabled = false;
			}
			else
			{
				button.isEnabled = true;
			}
			m_ButtonState = button.isEnabled;
		}
		
		m_ItemIndex = info.m_ItemIndex;
		m_LwCoin = info.m_LwCoin;
		m_Item = info.m_LuckExchangeItem;
		m_ItemInfo = info;
	}

	#endregion

	#region Event callback

	[SerializeField]
	UILabel m_PointCount;
	[SerializeField]
	GlobUI_GoodsItem m_ItemIcon;
	[SerializeField]
	UIButtonMessage m_Button;
	[SerializeField]
	UIDragPanelContents m_DragContent;

	int m_LwCoin;
	RewardItemElem m_Item;
	bool m_ButtonState = false;

	void OnCellCreate(List<object> attachData)
	{
		// The attach data order comes from LuckDrawUI_ExchangeList.Awake: index 0 is the exchange
		// panel and index 1 is the draggable panel.
		m_Control = (LuckDrawUI_Exchange)attachData[0];
		UIDraggablePanel panel = (UIDraggablePanel)attachData[1];
		m_DragContent.draggablePanel = panel;
	}

	void OnCellAdd()
	{
		GlobalFunc.SetFont(this.gameObject);
	}

	void OnCellShow(object refreshData)
	{
		LuckExchangeItem info = (LuckExchangeItem)refreshData;
		if (info != null)
		{//设置按钮是否有效
			bool isValidBut = false;
			//判断按钮是否有效如果有效，则会影响点击按钮效果
			if (info.m_LwCoin <= NewPlayer.MainPlayer.RoleItem.GetItemTotalCount(LuckDrawData.m_ExchangeId))
				isValidBut = true;
			
			// The comparison includes the affordability result, so after an exchange changes
			// holdings a refresh redraws the cell even when its data is the same object.
			if (m_ItemInfo == null || m_ItemInfo != info || m_ItemIndex != info.m_ItemIndex ||
				m_LwCoin != info.m_LwCoin || m_Item != info.m_LuckExchangeItem ||
				isValidBut != m_ButtonState)
			{
				// The coroutine is started by name so that StopCoroutine by name can cancel a load
				// still in progress. m_ItemInfo is cleared so the cell counts as unset until the
				// new load finishes.
				StopCoroutine("SetExchangeItem");
				m_ItemInfo = null;
				StartCoroutine("SetExchangeItem", info);
			}
		}
	}

	void OnClickExchangeItem()
	{
		m_Control.RequestExchange(m_ItemIndex);
	}

	#endregion
}
