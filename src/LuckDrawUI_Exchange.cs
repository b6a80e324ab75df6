/*
 * Shows the exchange panel's holding line and its item list, and forwards item clicks to the
 * window controller. ShowExchangeInfo rebuilds the list from LuckDrawData, while
 * RefreshExchangeInfo only redraws the cells already present.
 */
using UnityEngine;

public class LuckDrawUI_Exchange : MonoBehaviour
{
	#region Show function

	public void ShowExchangeInfo()
	{
		SetInfo();
		m_ExchangeList.InitItemList();
	}

	public void RefreshExchangeInfo()
	{
		SetInfo();
		m_ExchangeList.RefreshItemList();
	}

	#endregion

	#region Request function

	public void RequestExchange(int index)
	{
		m_Control.RequestExchangeReward(index);
	}

	#endregion

	#region About UI and event

	[SerializeField]
	LuckDrawUI_Control m_Control;
	[SerializeField]
	LuckDrawUI_ExchangeList m_ExchangeList;
	[SerializeField]
	UILabel m_CoinCount;
	
	void SetInfo()
	{
		// The holding line shows an empty name if the exchange item is missing from static data.
		uint itemCount = NewPlayer.MainPlayer.RoleItem.GetItemTotalCount(LuckDrawData.m_ExchangeId);
		string itemName = string.Empty;
		CItemInfo info = StaticData.ItemDataMgr.GetByID(LuckDrawData.m_ExchangeId);
		if (info != null)
		{
			itemName = info.m_strName;
		}
		m_CoinCount.text = SystemTips.GetTipsContent("LuckDraw_Exchange", new string[] { string.Empty, itemName, itemCount.ToString() });
	}

	void OnClickCloseBtn()
	{
		gameObject.SetActive(false);
	}

	#endregion
}
