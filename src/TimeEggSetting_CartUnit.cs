/*
 * One cart slot in the egg setting window that shows the chosen gift goods. OnInit starts the Init
 * coroutine for a new good, or resets to a question-mark placeholder for null. Init clears the
 * slot, builds duration checkboxes from whichever of four prices are positive, checks the last one
 * and loads the icon atlas frame by frame. OnActivate with true prices the checked duration with
 * the egg gift rebate, combined with the good's own discount when it has one. Every OnActivate
 * call asks the setting window to recompute totals, which it reads through OriginGoodsPrice and
 * ActualGoodsPrice. Delete and OnDisable return to the placeholder and release the atlas.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TimeEggSetting_CartUnit : MonoBehaviour
{
	[SerializeField]
	private TimeEggSetting_Ctrl m_EggSettingCtrl;
	[SerializeField]
	private UISprite goodsIcon;
	[SerializeField]
	private UISprite tagIcon;
	[SerializeField]
	private UILabel goodsName;
	[SerializeField]
	private UICheckbox sevenDays;
	[SerializeField]
	private UICheckbox thirtyDays;
	[SerializeField]
	private UICheckbox forever;
	[SerializeField]
	private UILabel sevenLabel;
	[SerializeField]
	private UILabel thirtyLabel;
	[SerializeField]
	private UILabel foreverLabel;
	[SerializeField]
	private UILabel sevenLabelChoosed;
	[SerializeField]
	private UILabel thirtyLabelChoosed;
	[SerializeField]
	private UILabel foreverLabelChoosed;
	[SerializeField]
	private UILabel actualPrice;
	[SerializeField]
	private UILabel rebate;
	[SerializeField]
	private GameObject m_NoneRes;
	[SerializeField]
	private UIAtlas m_DefaultAtlas;
	[SerializeField]
	private GameObject m_DeleteBtn;

	/// <summary>
	/// Good shown in the slot; null while the placeholder is shown.
	/// </summary>
	private MallGood m_mallGoods;
	/// <summary>
	/// Number of visible duration options, capped at labelCount (3).
	/// </summary>
	private int actualCount;

	private uint nActualPrice = 0;
	private uint nOriginPrice = 0;
	private uint nCouponPrice = 0;

	List<UICheckbox> checkboxes = new List<UICheckbox>();
	List<UILabel> labels = new List<UILabel>();
	List<UILabel> labelsChoosed = new List<UILabel>();
	/// <summary>
	/// prices maps a price slot (0 to 3) to its price; list holds those slots in order, so checkbox
	/// i shows slot list[i].
	/// </summary>
	Dictionary<uint, uint> prices = new Dictionary<uint, uint>();
	List<uint> list = new List<uint>();
	int labelCount = 3;
	List<string> numbersLabel = new List<string>();
	/// <summary>
	/// Atlas requested by the latest Init, kept so it can be released even if its load never
	/// finished.
	/// </summary>
	private string m_AssetName = null;
	/// <summary>
	/// Both are replaced by CalculatePrice(uint) and read by the setting window through the public
	/// properties.
	/// </summary>
	private CartUnit.GoodsPrice actualGP = new CartUnit.GoodsPrice();
	private CartUnit.GoodsPrice originGP = new CartUnit.GoodsPrice();

	private CItemInfo itemInfo
	{
		get{
			return m_mallGoods.m_ItemInfo;
		}
	}

	public MallGood MallGoods
	{
		get{
			return m_mallGoods;
		}
	}
	
	private uint Rebate
	{
		get{
			return m_mallGoods.m_nDiscount;
		}
	}
	
	private uint CouponRate
	{
		get{
			return m_mallGoods.m_nUseChangePercent;
		}
	}

	public CartUnit.GoodsPrice OriginGoodsPrice
	{
		get{
			return originGP;
		}
	}
	
	public CartUnit.GoodsPrice ActualGoodsPrice
	{
		get{
			return actualGP;
		}
	}
	
	public void OnInit(MallGood mallGoods)
	{
		MallGood nextGood = mallGoods;
		if (nextGood != null)
		{
			// Passing the good already shown does nothing, so the atlas is not reloaded.
			if (m_mallGoods != nextGood)
			{
				// Stop any load still running for the previous good, and release its atlas
				// here whether or not that load finished.
				StopCoroutine("Init");
				if (m_AssetName != null)
				{
					UIAtlasLoader.ReleaseUIAtlas(m_AssetName);
				}
				// Started by name so that StopCoroutine("Init") above can stop it.
				StartCoroutine("Init" , nextGood);
			}
		}
		else
		{
			InitDefault();
		}
	}

	/// <summary>
	/// False while Init is still stepping the atlas loader.
	/// </summary>
	private bool m_isCoroutineDone = true;
	private IEnumerator Init(MallGood mallGoods)
	{
		bool hasRes = true;

		// Clear hides every checkbox and the delete button; CheckLabels and the next line show
		// them again.
		Clear();
		m_DeleteBtn.SetActive(true);
		
		m_mallGoods = mallGoods;
		m_mallGoods.m_bUseCoupon = false;

		//item name
		goodsName.text = itemInfo.m_strName;
	
		//check labels
		CheckLabels();
		
		//tag icon
		MallUtil.SetTagIconForGoods(m_mallGoods, tagIcon, false);
		tagIcon.gameObject.SetActive(false);
		
		//atlas icon
		m_isCoroutineDone = false;
		// The loader is advanced one MoveNext per frame until it finishes, then the atlas is
		// looked up by the same name.
		IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync(itemInfo.m_strAtlas);
		m_AssetName = itemInfo.m_strAtlas;
		while (itor.MoveNext())
		{
			yield return null;
		}
		m_isCoroutineDone = true;
		UIAtlas goodAtlas = UIAtlasLoader.GetUIAtlas(itemInfo.m_strAtlas);

		if (goodAtlas != null)
		{
			goodsIcon.atlas = goodAtlas;
			goodsIcon.spriteName = itemInfo.m_strIcon;
			Vector3 spriteScale = GlobalFunc.SpriteScale(goodsIcon.atlas, goodsIcon.spriteName);
			goodsIcon.transform.localScale = spriteScale;
		}
		else
		{
			Debug.LogError("Atlas: " + itemInfo.m_strAtlas + " not exist");
		}

		// For the New package type, clothing not flagged new shows the no-resource marker.
		if(GlobalValue.s_PackageType == Package_Type.New)
		{
			if(itemInfo.IsCloth() && !itemInfo.m_bIsNew)
			{
				hasRes = false;
			}
		}

		if (m_NoneRes != null)
		{
			m_NoneRes.SetActive(!hasRes);
		}
	}

	// Use this for initialization
	void Start () 
	{
		GlobalFunc.SetFont(gameObject);
	}

	private void Clear()
	{
		goodsName.text = string.Empty;
		actualPrice.text = string.Empty;
		rebate.text = string.Empty;
		
		sevenDays.gameObject.SetActive(false);
		thirtyDays.gameObject.SetActive(false);
		forever.gameObject.SetActive(false);

		m_DeleteBtn.SetActive(false);
		
		tagIcon.gameObject.SetActive(false);
	}


	/// <summary>
	/// Needs at least one positive price, because actualCount - 1 is used as an index. Example:
	/// m_nPrice 0, m_nPrice1 50, m_nPrice2 0, m_nPrice3 200 gives list [1, 3] and actualCount 2.
	/// Checkbox 0 shows numbersLabel[1], checkbox 1 shows numbersLabel[3], and checkbox 1 starts
	/// checked. With all four prices positive, only slots 0 to 2 get a checkbox.
	/// </summary>
	private void CheckLabels()
	{
		ConfigNumbersLabel();
		
		checkboxes.Add(sevenDays);
		checkboxes.Add(thirtyDays);
		checkboxes.Add(forever);
		
		labels.Add(sevenLabel);
		labels.Add(thirtyLabel);
		labels.Add(foreverLabel);
		
		labelsChoosed.Add(sevenLabelChoosed);
		labelsChoosed.Add(thirtyLabelChoosed);
		labelsChoosed.Add(foreverLabelChoosed);
		
		prices = new Dictionary<uint, uint>();
		list = new List<uint>();
		
		if (m_mallGoods.m_nPrice > 0)
		{
			prices[0] = m_mallGoods.m_nPrice;
			list.Add(0);
		}
		
		if (m_mallGoods.m_nPrice1 > 0)
		{
			prices[1] = m_mallGoods.m_nPrice1;
			list.Add(1);
		}
		
		if (m_mallGoods.m_nPrice2 > 0)
		{
			prices[2] = m_mallGoods.m_nPrice2;
			list.Add(2);
		}
		
		if (m_mallGoods.m_nPrice3 > 0)
		{
			prices[3] = m_mallGoods.m_nPrice3;
			list.Add(3);
		}
		
		actualCount = prices.Count;
		if (actualCount > 3)
		{
			actualCount = labelCount;
		}
		
		for (int i = 0; i < actualCount; ++i)
		{
			checkboxes[i].gameObject.SetActive(true);
			labels[i].text = numbersLabel[(int)list[i]];
			labelsChoosed[i].text = numbersLabel[(int)list[i]];
		}
		
		//check last one
		checkboxes[actualCount - 1].isChecked = true;
	}

	/// <summary>
	/// For each checked box it swaps in the chosen label style, prices that duration and stores its
	/// slot in m_nIndexInMap. If more than one box is checked, the last one wins.
	/// </summary>
	void CalculatePrice()
	{
		for (int i = 0; i < actualCount; ++i)
		{
			if (checkboxes[i].isChecked == true)
			{
				labels[i].gameObject.SetActive(false);
				labelsChoosed[i].gameObject.SetActive(true);
				CalculatePrice(prices[list[i]]);
				
				m_mallGoods.m_nIndexInMap = (byte)list[i];
			}
			else
			{
				labels[i].gameObject.SetActive(true);
				labelsChoosed[i].gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Gift rebate and discount are percentages. With GiftRebate 80 and discount 90, nCurRebate
	/// becomes 72, and a price of 500 gives 500*72/100 = 360 with origin 500. Without a discount,
	/// 500*80/100 = 400 and the origin price is 0. The multiply happens in uint before the float
	/// division, and the cast drops any fraction.
	/// </summary>
	void CalculatePrice(uint priceM)
	{
		nActualPrice = priceM;
		nOriginPrice = priceM;

		uint nCurRebate = TimeEggData.GiftRebate;

		if (MallUtil.IsRebate(m_mallGoods) == true)
		{
			nCurRebate = (uint)((float)nCurRebate * (float)Rebate / 100.0f);
			nActualPrice = (uint)((float)(nActualPrice * nCurRebate)/100.0f);
			actualGP = new CartUnit.GoodsPrice(nActualPrice, 0, 0, true);
			originGP = new CartUnit.GoodsPrice(nOriginPrice, 0, 0, true);
		}
		else
		{
			nActualPrice = (uint)((float)(nActualPrice * nCurRebate) / 100.0f);
			actualGP = new CartUnit.GoodsPrice(nActualPrice, 0, 0);
			originGP = new CartUnit.GoodsPrice(0, 0, 0);
		}

		uint priceUnit = actualGP.PriceM;
		actualPrice.text = priceUnit.ToString() + SystemTips.GetTipsContent("All_MCoin");
		//rebate
		if (nCurRebate < 100)
		{
			rebate.text = SystemTips.GetTipsContent("TimeEgg_Rebate", string.Empty, nCurRebate.ToString());
		}
		else
		{
			rebate.text = string.Empty;
		}
	}

	/// <summary>
	/// Only true recalculates the price, but the window's totals are refreshed either way.
	/// </summary>
	void OnActivate(bool activatied)
	{
		if (activatied == true)
		{
			CalculatePrice();
		}
		NoticeCalculate();
	}
	
	void ConfigNumbersLabel()
	{		
		numbersLabel = MallUtil.GetNumsLabel(m_mallGoods);
	}

	/// <summary>
	/// Tells the window that no gift is chosen, then resets to the placeholder and asks for new
	/// totals.
	/// </summary>
	private void OnClickDelete()
	{
		if (m_EggSettingCtrl != null)
		{
			m_EggSettingCtrl.OnChooseGiftEnd(0);
		}
		InitDefault();
		NoticeCalculate();
	}

	/// <summary>
	/// Releases the atlas of the shown good or, if none, the one a stopped load requested, then
	/// clears both references.
	/// </summary>
	private void InitDefault()
	{
		goodsIcon.atlas = m_DefaultAtlas;
		goodsIcon.spriteName = "wenhao";
		if (m_mallGoods != null)
		{
			UIAtlasLoader.ReleaseUIAtlas(m_mallGoods.m_ItemInfo.m_strAtlas);
		}
		else if(m_AssetName != null)
		{
			UIAtlasLoader.ReleaseUIAtlas(m_AssetName);
		}
		
		m_mallGoods = null;
		m_AssetName = null;

		Clear();
	}

	/// <summary>
	/// Disabling the slot drops its good and atlas.
	/// </summary>
	private void OnDisable()
	{
		InitDefault();
	}

	private void NoticeCalculate()
	{
		if (m_EggSettingCtrl != null)
		{
			m_EggSettingCtrl.Calculate();
		}
	}
}
