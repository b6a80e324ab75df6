/*
 * Displays one mall good as a cell in a scrolling list. It loads the good's icon atlas
 * asynchronously, shows the buy marker when the gift controller reports that good type as chosen,
 * and lays out one or two price rows by pay type and rebate. The list calls OnCellCreate to wire
 * the controller and drag panel, then OnCellAdd to apply the font, then OnCellShow to bind data. A
 * different good restarts the InitGoodUnit coroutine, while the same good only refreshes the buy
 * marker. During a load the atlas is tracked by m_AssetName and afterwards by m_mallGood, so
 * OnCellShow and OnDisable release whichever one is current.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimeEggSetting_GoodsUnit : MonoBehaviour
{
	[SerializeField]
	private UILabel m_labelTitle;

	[SerializeField]
	private UISprite m_iconGoods;

	[SerializeField]
	private UIDragPanelContents m_DragPanel;

	[SerializeField]
	private GameObject m_btnBuy;

	[SerializeField]
	private UIAtlas m_DefaultAtlas;

	[SerializeField]
	private GameObject m_iconRebate;

	[SerializeField]
	private GameObject m_price1;

	[SerializeField]
	private GameObject m_iconMCoin1;

	[SerializeField]
	private GameObject m_iconMoney1;

	[SerializeField]
	private UILabel m_labelValue1;

	[SerializeField]
	private GameObject m_price2;

	[SerializeField]
	private GameObject m_iconMCoin2;

	[SerializeField]
	private GameObject m_iconMoney2;

	[SerializeField]
	private UILabel m_labelValue2;

	[SerializeField]
	private GameObject m_NoRes;

	private TimeEggSettingGift_Ctrl m_GiftCtrl;

	private MallGood m_mallGood;

	private string m_AssetName;

	/// <summary>
	/// False only while InitGoodUnit waits on an atlas load; OnCellShow reads it to decide whether
	/// the pending atlas name or the finished good's atlas must be released.
	/// </summary>
	private bool m_isCoroutineDone = true;

	/// <summary>
	/// The two icon slots of a two-currency price row; their midpoint (-32, 0, -1) centres a lone
	/// icon.
	/// </summary>
	private Vector3 PricePosition1 = new Vector3(-42f, 0f, -1f);

	private Vector3 PricePosition2 = new Vector3(-22f, 0f, -1f);

	public CItemInfo ItemInfo
	{
		get
		{
			return this.m_mallGood.m_ItemInfo;
		}
	}

	public MallGood GoodsData
	{
		get
		{
			return this.m_mallGood;
		}
	}

	public uint GoodsPrice
	{
		get
		{
			return this.m_mallGood.ShowPrice;
		}
	}

	private void OnClick()
	{
		if (this.m_GiftCtrl != null)
		{
			this.m_GiftCtrl.OnChooseGift(this);
		}
	}

	/// <summary>
	/// Expects the controller at index 0 and the drag panel at index 1; the casts throw if the list
	/// holds other types.
	/// </summary>
	private void OnCellCreate(List<object> attachData)
	{
		this.m_GiftCtrl = (TimeEggSettingGift_Ctrl)attachData[0];
		UIDraggablePanel dragPanel = (UIDraggablePanel)attachData[1];
		this.m_DragPanel.draggablePanel = dragPanel;
	}

	private void OnCellAdd()
	{
		GlobalFunc.SetFont(base.gameObject);
	}

	private void OnCellShow(object refreshData)
	{
		MallGood mallGood = (MallGood)refreshData;
		if (mallGood != null)
		{
			// Reference comparison: showing the same object again only refreshes the buy marker
			// and does not reload the atlas.
			if (this.m_mallGood != mallGood)
			{
				// Stopping by name only affects coroutines started by name, which is why
				// InitGoodUnit is started with the string overload below.
				base.StopCoroutine("InitGoodUnit");
				// An interrupted load never set m_mallGood, so its atlas is known only by
				// m_AssetName; after a finished load the shown good's atlas is released and the
				// cell is cleared.
				if (!this.m_isCoroutineDone && this.m_AssetName != null)
				{
					UIAtlasLoader.ReleaseUIAtlas(this.m_AssetName);
					this.m_AssetName = null;
				}
				else if (this.m_isCoroutineDone && this.m_mallGood != null)
				{
					UIAtlasLoader.ReleaseUIAtlas(this.m_mallGood.m_ItemInfo.m_strAtlas);
					this.m_mallGood = null;
					this.m_AssetName = null;
				}
				base.StartCoroutine("InitGoodUnit", mallGood);
			}
			else
			{
				this.RefreshItemState(mallGood);
			}
		}
	}

	private IEnumerator InitGoodUnit(MallGood mg)
	{
		if (this.m_iconGoods != null)
		{
			// Set before the atlas name is recorded, so an interruption at any later yield
			// releases m_AssetName.
			this.m_isCoroutineDone = false;
			IEnumerator atlasLoader = UIAtlasLoader.LoadUIAtlasAsync(mg.m_ItemInfo.m_strAtlas);
			this.m_AssetName = mg.m_ItemInfo.m_strAtlas;
			// Advances the loader one step per frame by hand, keeping this coroutine stoppable by
			// name at every step.
			while (atlasLoader.MoveNext())
			{
				yield return null;
			}
			this.m_isCoroutineDone = true;
			UIAtlas goodAtlas = UIAtlasLoader.GetUIAtlas(mg.m_ItemInfo.m_strAtlas);
			if (goodAtlas != null)
			{
				this.m_iconGoods.atlas = goodAtlas;
				this.m_iconGoods.spriteName = mg.m_ItemInfo.m_strIcon;
				this.m_iconGoods.transform.localScale = GlobalFunc.SpriteScale(this.m_iconGoods.atlas, this.m_iconGoods.spriteName);
			}
			else
			{
				Debug.LogError("Atlas: " + mg.m_ItemInfo.m_strAtlas + " not exist");
			}
			// Switches on the no-resource marker for clothing items not flagged new when the
			// package type is New.
			bool missingRes = mg != null && mg.m_ItemInfo != null && mg.m_ItemInfo.IsCloth() && GlobalValue.s_PackageType == Package_Type.New && !mg.m_ItemInfo.m_bIsNew;
			if (this.m_NoRes != null)
			{
				this.m_NoRes.SetActive(missingRes);
			}
		}
		// The good is bound only after the atlas load, and still bound if there is no icon sprite,
		// so the buy marker and price labels always follow it.
		this.m_mallGood = mg;
		this.RefreshItemState(this.m_mallGood);
		this.InitCoinLabel();
	}

	private void OnDisable()
	{
		// Resets the icon to the default atlas placeholder, then releases the bound good's atlas
		// or, if none is bound yet, the atlas of a load in progress.
		this.m_iconGoods.atlas = this.m_DefaultAtlas;
		this.m_iconGoods.spriteName = "wenhao";
		if (this.m_mallGood != null)
		{
			UIAtlasLoader.ReleaseUIAtlas(this.m_mallGood.m_ItemInfo.m_strAtlas);
		}
		else if (this.m_AssetName != null)
		{
			UIAtlasLoader.ReleaseUIAtlas(this.m_AssetName);
		}
		this.m_mallGood = null;
		this.m_AssetName = null;
	}

	/// <summary>
	/// The buy marker shows only when a controller exists and reports this good type as chosen;
	/// otherwise it is hidden.
	/// </summary>
	private void RefreshItemState(MallGood goodsData)
	{
		bool flag = false;
		if (goodsData != null && this.m_GiftCtrl != null)
		{
			flag = this.m_GiftCtrl.IsChooseGoods(goodsData.m_nType);
		}
		this.m_btnBuy.SetActive(flag);
	}

	private void InitCoinLabel()
	{
		if (this.m_mallGood == null)
		{
			return;
		}
		this.m_labelTitle.text = this.ItemInfo.m_strName;
		// Midpoint of the two icon slots: ((-42 + -22) / 2, 0, (-1 + -1) / 2) = (-32, 0, -1).
		Vector3 b = (this.PricePosition1 + this.PricePosition2) / 2f;
		// Precious goods show only the second row, with a centred coin icon and "--" in place of a
		// price.
		if (this.m_mallGood.IsPrecious)
		{
			this.m_price1.SetActive(false);
			this.m_price2.SetActive(true);
			this.m_iconMCoin2.SetActive(true);
			this.m_iconMoney2.SetActive(false);
			this.m_iconMCoin2.transform.localPosition = b;
			this.m_labelValue2.text = "--";
		}
		else if (this.m_mallGood.m_nPayType == 1 || this.m_mallGood.m_nPayType == 3)
		{
			this.m_iconMCoin1.SetActive(true);
			this.m_iconMCoin2.SetActive(true);
			if (this.m_mallGood.m_nPayType == 1)
			{
				this.m_iconMoney1.SetActive(false);
				this.m_iconMoney2.SetActive(false);
				this.m_iconMCoin1.transform.localPosition = b;
				this.m_iconMCoin2.transform.localPosition = b;
			}
			else
			{
				this.m_iconMoney1.SetActive(true);
				this.m_iconMoney2.SetActive(true);
				this.m_iconMCoin1.transform.localPosition = this.PricePosition1;
				this.m_iconMoney1.transform.localPosition = this.PricePosition2;
				this.m_iconMCoin2.transform.localPosition = this.PricePosition1;
				this.m_iconMoney2.transform.localPosition = this.PricePosition2;
			}
			if (MallUtil.IsRebate(this.m_mallGood))
			{
				this.m_iconRebate.SetActive(true);
				this.m_price1.SetActive(true);
				this.m_price2.SetActive(true);
				this.m_labelValue1.text = this.GoodsPrice.ToString();
				// Integer uint math, multiplied before dividing: a price of 250 with discount 80
				// gives 250 * 80 / 100 = 200; fractions are truncated.
				this.m_labelValue2.text = (this.GoodsPrice * this.m_mallGood.m_nDiscount / 100u).ToString();
			}
			else
			{
				// Without a rebate only the second row is visible, and it shows the full price.
				this.m_iconRebate.SetActive(false);
				this.m_price1.SetActive(false);
				this.m_price2.SetActive(true);
				this.m_labelValue1.text = this.GoodsPrice.ToString();
				this.m_labelValue2.text = this.GoodsPrice.ToString();
			}
		}
		else if (this.m_mallGood.m_nPayType == 2)
		{
			// Pay type 2 shows the money icon with m_nUseChangePercent as a percentage in row one
			// and the coin price in row two.
			this.m_iconMCoin1.SetActive(false);
			this.m_iconMCoin2.SetActive(true);
			this.m_iconMoney1.SetActive(true);
			this.m_iconMoney2.SetActive(false);
			this.m_iconRebate.SetActive(false);
			this.m_iconMoney1.transform.localPosition = b;
			this.m_iconMCoin2.transform.localPosition = b;
			this.m_price1.SetActive(true);
			this.m_price2.SetActive(true);
			this.m_labelValue1.text = this.m_mallGood.m_nUseChangePercent + "%";
			this.m_labelValue2.text = this.GoodsPrice.ToString();
		}
		else
		{
			// Other pay types only log an error and leave the widgets in their previous state.
			Debug.LogError("Invalid pay type of mall good. ID = " + this.ItemInfo.m_nType);
		}
	}

	/// <summary>
	/// Shows the item's intro text in an OK tips box.
	/// </summary>
	private void OnClickDetail()
	{
		TipsBoxControl.ShowOKTipsBox(this.ItemInfo.m_strIntro, null);
	}
}
