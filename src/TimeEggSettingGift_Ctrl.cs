/*
 * Gift picker panel for the egg setting window. Show remembers the starting gift, fills the wish
 * grid from the desire list, and fills the recommendation grid from the gift list filtered by the
 * partner's sex. OnChooseGift toggles the current choice and redraws both grids. Confirm reports
 * the chosen gift back to the setting window and close reports the starting one; both hide the
 * panel first.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimeEggSettingGift_Ctrl : MonoBehaviour
{
	[SerializeField]
	private TimeEggSetting_Ctrl m_SettingCtrl;//赠礼者界面
	[SerializeField]
	private TimeEggSetting_GoodsGrid m_WishGrid;
	[SerializeField]
	private TimeEggSetting_GoodsGrid m_RecommendGrid;
	[SerializeField]
	private UILabel m_LabelDesire;
	[SerializeField]
	private UILabel m_LabelGift;

	/// <summary>
	/// Goods ID currently selected; 0 means none.
	/// </summary>
	private ushort m_CurGift;
	/// <summary>
	/// Gift at the time Show was called, reported back when the panel is closed without confirming.
	/// </summary>
	private ushort m_TempGift;

	private void Start()
	{
		m_LabelDesire.text = SystemTips.GetTipsContent("TimeEgg_LabelDesire");
		m_LabelGift.text = SystemTips.GetTipsContent("TimeEgg_LabelGift");
	}

	public void Show(ushort gift , Sex_Type sex)
	{
		m_CurGift = gift;
		m_TempGift = gift;
		gameObject.SetActive(true);

		if (m_WishGrid != null)
		{
			List<MallGood> wishList = new List<MallGood>();
			for (int i = 0, icount = TimeEggData.GetDesireList().Count; i < icount; i++) 
			{
				// IDs that have no mall entry are skipped.
				MallGood mallGood = MallGoodsData.GetMallGoods(TimeEggData.GetDesireList()[i]);
				if(mallGood != null) 
				{
					wishList.Add(mallGood);
				}
			}
			m_WishGrid.InitGoods(wishList);
		}

		if (m_RecommendGrid != null)
		{
			List<MallGood> recommendList = new List<MallGood>();
			for (int i = 0, icount = TimeEggData.GetGiftList().Count; i < icount; i++) 
			{
				MallGood mallGood = MallGoodsData.GetMallGoods(TimeEggData.GetGiftList()[i]);
				if(mallGood != null) 
				{
					//性别过滤
					if(mallGood.m_ItemInfo.m_SexNeed == Sex_Type.None || mallGood.m_ItemInfo.m_SexNeed == sex)
					{
						recommendList.Add(mallGood);
					}
				}
			}
			m_RecommendGrid.InitGoods(recommendList);
		}
	}

	public bool IsChooseGoods(ushort goodsID)
	{
		return goodsID == m_CurGift;
	}

	public void OnChooseGift(TimeEggSetting_GoodsUnit unit)
	{
		// Choosing the selected goods again clears the choice. With current 12, a click on 12 sets
		// 0, and a click on 15 sets 15.
		if(m_CurGift != unit.GoodsData.m_nType)
		{
			m_CurGift = unit.GoodsData.m_nType;
		}
		else
		{
			m_CurGift = 0;
		}

		if (m_WishGrid != null)
		{
			// Both grids are redrawn after every choice.
			m_WishGrid.RefreshState();
		}

		if (m_RecommendGrid != null)
		{
			m_RecommendGrid.RefreshState();
		}
	}

	private void OnClickCloseBtn()
	{
		Hide();
		ChooseGift(m_TempGift);
	}

	private void OnClickConfirmBtn()
	{
		Hide();
		ChooseGift(m_CurGift);
	}

	private void Hide()
	{
		gameObject.SetActive(false);
	}

	private void ChooseGift(ushort gift)
	{
		if (m_SettingCtrl != null)
		{
			m_SettingCtrl.OnChooseGiftEnd(gift);
		}
	}
}
