/*
 * One entry in the card dropdown: SetItemInfo stores the card's list index and its owner and shows
 * the item name, and a click reports that index back to the owner's OnChangeItem.
 */
using UnityEngine;

public class VIPUI_CardItem : MonoBehaviour
{
	[SerializeField]
	private UILabel m_lblItemText;

	private int m_nIndex = 0;
	private VIPUI_BuyCard m_UIVIPBuyCard;

	/*============================================================*/

	// 设置卡片信息
	public void SetItemInfo( int nIndex, ushort nItemID, VIPUI_BuyCard uiVIPBuyCard )
	{
		m_nIndex	= nIndex;

		CItemInfo itemInfo = StaticData.ItemDataMgr.GetByID( nItemID );
		if ( null != itemInfo )
		{
			m_lblItemText.text = itemInfo.m_strName;
		}

		m_UIVIPBuyCard			= uiVIPBuyCard;
	}

	/*============================================================*/

	private void OnClickSelf()
	{
		m_UIVIPBuyCard.OnChangeItem( m_nIndex );
	}

}
