/*
 * Drives one cell of the bag grid. OnCellCreate receives the control and drag panel, and
 * OnCellShow receives the item to display. A new item starts the InitBagItem coroutine, which
 * loads the item's icon atlas, sets the icon, picks the renewal or detail button, and fills in the
 * name and remaining time. The cell holds one atlas reference for the item it shows and releases
 * it when the item is replaced or the cell is disabled. Update rebuilds the time text every 30
 * seconds and, while a cooldown runs, the cooldown fill every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ItemBagUnit : MonoBehaviour 
{
	[SerializeField]
	private UILabel m_ItemName;
	[SerializeField]
	private UILabel m_ValidTime;
	[SerializeField]
	private UISprite m_ItemIcon;
	[SerializeField]
	private UIButtonMessage m_ItemBtn;
	[SerializeField]
	private UIDragPanelContents m_DragContent;
	[SerializeField]
	private PlayMakerFSM m_ItemFSM;
	
	[SerializeField]
	private GameObject m_buttonDetail;
	[SerializeField]
	private GameObject m_buttonRenewal;
	
	[SerializeField]
	private UIAtlas m_DefaultAtlas;
	[SerializeField]
	private GameObject m_NoneRes;

	[SerializeField]
	private GameObject m_GoCoolDown;
	[SerializeField]
	private UISprite m_SpriteCoolDown;
	
	
	/// <summary>
	/// False while InitBagItem waits on the atlas load. Together with m_AssetName, it tells
	/// OnCellShow and OnDisable that a half-loaded atlas must be released.
	/// </summary>
	private bool m_isCoroutineDone = true;
	
	/// <summary>
	/// Seconds since the time text was last rebuilt. InitBagItem resets it to 0 when a new item is
	/// shown.
	/// </summary>
	private float m_fElapseTime = 0f;
	
	private CItemBase m_ItemBase = null;
	private ItemBagControl m_ItemBagControl = null;
	private string m_AssetName = null;
	
	/// <summary>
	/// While true, Update re-reads the cooldown for m_nItemCoolDownType every frame.
	/// </summary>
	private bool m_bNeedCooldown = false;
	private int m_CooldownTime = 0;
	private ushort m_nItemCoolDownType = 0;
	
	public CItemBase BagUnitItem
	{
		get { return m_ItemBase; }
	}

	public bool InCoolDown
	{
		get { return m_bNeedCooldown; }
	}

	/// <summary>
	/// Whole 30-second periods are removed rather than the counter being reset, so the remainder
	/// carries over. Example: 65 s accumulated gives circleTimes 2, so 60 s is subtracted, 5 s
	/// stays, and the text is refreshed once. With no item shown, the time keeps accumulating.
	/// </summary>
	void Update()
	{
		m_fElapseTime += Time.deltaTime;
		int circleTimes = (int)(m_fElapseTime / 30.0f);
		if(circleTimes > 0 && m_ItemBase != null)
		{
			int needCompute = 30 * circleTimes;
			m_fElapseTime -= needCompute;
			RefreshItemData(m_ItemBase);
		}

		//process cooldown
		if(m_bNeedCooldown)
		{
			m_CooldownTime = CoolDownData.GetCoolDownTime(m_nItemCoolDownType);
			SetCoolDownSprite(m_CooldownTime);
		}
	}
	
	/// <summary>
	/// Button messages are sent to the control's game object.
	/// </summary>
	void OnCellCreate(List<object> attachData)
	{
		m_ItemBagControl = (ItemBagControl)attachData[0];
		m_ItemBtn.target = m_ItemBagControl.gameObject;
		
		UIDraggablePanel dragPanel = (UIDraggablePanel)attachData[1];
		m_DragContent.draggablePanel = dragPanel;
	}
	
	void OnCellAdd()
	{
		GlobalFunc.SetFont(gameObject);
	}
	
	/// <summary>
	/// A different item stops any running load and releases its half-loaded atlas before starting a
	/// new load; the same item only has its texts refreshed. RefreshCoolDown reads m_ItemBase,
	/// which for a new item is still the previous one until InitBagItem finishes, so InitBagItem
	/// calls it again at its end.
	/// </summary>
	void OnCellShow(object refreshData)
	{
		CItemBase itemBase = (CItemBase)refreshData;
		if(itemBase != null)
		{
			if(m_ItemBase != itemBase)
			{
				StopCoroutine("InitBagItem");
				if(!m_isCoroutineDone && m_AssetName != null)
				{
					UIAtlasLoader.ReleaseUIAtlas(m_AssetName);
					m_AssetName = null;
				}
				
				StartCoroutine("InitBagItem", itemBase);
			}
			else
			{
				RefreshItemData(itemBase);
			}
			
			RefreshItemState(itemBase);

			//refresh cooldown...
			RefreshCoolDown();
		}
	}
	
	void OnClickDetail()
	{
		TipsBoxControl.ShowOKTipsBox(m_ItemBase.ItemInfo.m_strIntro, null);
	}
	
	void OnClickRenewal()
	{
		TipsBoxControl.ShowYesNoTipsBox(m_ItemBase.ItemInfo.m_strIntro, SystemTips.GetTipsContent("All_Renewal"), AddMeToCart, null);
	}
	
	/// <summary>
	/// Builds a one-element list holding the item's type id and opens the mall cart with cart type
	/// 5.
	/// </summary>
	private void AddMeToCart()
	{
		int cartType = 5;
		List<ushort> goodsID = new List<ushort>();
		goodsID.Add(BagUnitItem.ItemInfo.m_nType);
			     
		CartControl.CallMallCart((CartControl.CartType)cartType,goodsID);
	}
	
	/// <summary>
	/// Resets the icon to the default atlas and releases the shown item's atlas. A load still in
	/// progress is stopped and its atlas released too. With no item shown, only a pending atlas is
	/// released.
	/// </summary>
	void OnDisable()
	{
		if(m_ItemBase != null)
		{
			m_ItemIcon.atlas = m_DefaultAtlas;
			m_ItemIcon.spriteName = "wenhao";
			
			UIAtlasLoader.ReleaseUIAtlas(m_ItemBase.ItemInfo.m_strAtlas);
			m_ItemBase = null;
			if(!m_isCoroutineDone && m_AssetName != null)
			{
				StopCoroutine("InitBagItem");
				UIAtlasLoader.ReleaseUIAtlas(m_AssetName);
				m_AssetName = null;
				m_isCoroutineDone = true;
			}
		}
		else if(m_AssetName != null)
		{
			UIAtlasLoader.ReleaseUIAtlas(m_AssetName);
			m_AssetName = null;
		}
	}
	
	/// <summary>
	/// The new atlas is loaded before the old one is released, so both are held for a short time.
	/// m_ItemBase switches to the new item only at the end, which is why the previous item's atlas
	/// can still be released after the load.
	/// </summary>
	private IEnumerator InitBagItem(CItemBase itemBase)
	{
		m_isCoroutineDone = false;
		IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync(itemBase.ItemInfo.m_strAtlas);
		m_AssetName = itemBase.m_ItemInfo.m_strAtlas;
		while(itor.MoveNext()) { yield return null; }
		m_isCoroutineDone = true;
		
		UIAtlas itemAtlas = UIAtlasLoader.GetUIAtlas(itemBase.ItemInfo.m_strAtlas);
		if(itemAtlas != null)
		{	
			m_ItemIcon.atlas = itemAtlas;
			m_ItemIcon.spriteName = itemBase.ItemInfo.m_strIcon;
			
			Vector3 v3 = GlobalFunc.SpriteScale(m_ItemIcon.atlas, m_ItemIcon.spriteName);
	
			m_ItemIcon.transform.localScale = v3;
		}
		else
		{
			Debug.LogError("Atlas: " + itemBase.ItemInfo.m_strAtlas + " not exist");
		}
		
		if(m_ItemBase != null)
		{
			UIAtlasLoader.ReleaseUIAtlas(m_ItemBase.ItemInfo.m_strAtlas);
		}


		bool bNeedShowRenewal = false;
		// The renewal button appears for items sold in the mall, except equipment whose m_nMatune
		// is below 0.
		MallGood mallGood = MallGoodsData.GetMallGoods(itemBase.ItemInfo.m_nType);
		if(mallGood != null)
		{
			bNeedShowRenewal = true;
			if(itemBase.ItemInfo.IsEquip() && itemBase.m_nMatune < 0)// this is a forever one... 
			{
				bNeedShowRenewal = false;
			}
		}
		
		if(bNeedShowRenewal)
		{
			m_buttonDetail.SetActive(false);
			m_buttonRenewal.SetActive(true);
		}
		else
		{
			m_buttonDetail.SetActive(true);
			m_buttonRenewal.SetActive(false);
		}

		// The m_NoneRes marker is shown only for mall clothing not flagged new while the package
		// type is New.
		bool hasRes = true; 
		if(mallGood != null  &&
		   mallGood.m_ItemInfo != null  &&
		   mallGood.m_ItemInfo.IsCloth() && 
		   GlobalValue.s_PackageType == Package_Type.New && 
		   mallGood.m_ItemInfo.m_bIsNew == false)
		{
			//机型资源不支持
			hasRes = false;
		}
		if(m_NoneRes != null)
		{
			m_NoneRes.SetActive(!hasRes);
		}

		RefreshItemData(itemBase);
		m_fElapseTime = 0f;
		
		m_ItemBase = itemBase;
		
		//refresh cooldown
		RefreshCoolDown();
	}
	
	/// <summary>
	/// Expandable items show their count plus a unit text. Equipment shows the forever text for
	/// m_nMatune -1 or a badge-column item; otherwise m_nMatune is read as remaining seconds.
	/// Example: 90061 s gives 1 day 1 hour, and 3000 s gives 0 hours 50 minutes. Zero and negatives
	/// other than -1 show "--". Items that are neither expandable nor equipment keep their old
	/// text.
	/// </summary>
	private void RefreshItemData(CItemBase itemBase)
	{
		m_ItemName.text = itemBase.ItemInfo.m_strName;

		if(itemBase.IsExpandable())
		{
			m_ValidTime.text = itemBase.Count.ToString() + SystemTips.GetTipsContent("ItemBag_Unit");
		}
		else if(itemBase.IsEquip())
		{
			if(itemBase.m_nMatune == -1 || itemBase.m_nColumn == (ushort)Item_Column.ItemBagColumn_Badge)
			{
				m_ValidTime.text = SystemTips.GetTipsContent("ItemBag_Forever");
			}
			else if(itemBase.m_nMatune > 0)
			{
				int Day = itemBase.m_nMatune/(3600*24);//one day has 86400 seconds.
				int Hour = (itemBase.m_nMatune%(3600*24))/3600;
				int Minute = (itemBase.m_nMatune%3600)/60;
				
				if(Day > 0	)
				{				
					m_ValidTime.text = Day.ToString() + SystemTips.GetTipsContent("ItemBag_Day") + Hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour");
				
				}
				else
				{

					// Under one day, anything less than a minute shows as 1 minute. For example,
					// 30 s shows 0 hours 1 minute.
					if(Minute<1)
					{	Minute=1;}
					
					m_ValidTime.text = Hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour") +  Minute.ToString() + SystemTips.GetTipsContent("ItemBag_Minute");
				}
				
			}
			else 
			{
				m_ValidTime.text = "--";
			}
		}
	}
	
	/// <summary>
	/// Sends "gouxuan" only for clothing that the fitting reports as worn, and "buxuan" for
	/// everything else, including null.
	/// </summary>
	private void RefreshItemState(CItemBase itemBase)
	{
		if(itemBase != null && itemBase.IsCloth())
		{
			CEquipItem clothItem = (CEquipItem)itemBase;
			if(m_ItemBagControl.Fitting.IsOnCloth(clothItem))
			{
				m_ItemFSM.SendEvent("gouxuan");
			}
			else
			{
				m_ItemFSM.SendEvent("buxuan");
			}
		}
		else
		{
			m_ItemFSM.SendEvent("buxuan");
		}
	}
	
	/// <summary>
	/// Only expandable items with a positive remaining cooldown for their tag turn on the overlay
	/// and the per-frame polling in Update; all other cases close it.
	/// </summary>
	private void RefreshCoolDown()
	{
		if(m_ItemBase != null && m_ItemBase.ItemInfo != null)
		{
			m_nItemCoolDownType = m_ItemBase.m_ItemInfo.m_nCoolDownTag;
			
			if(m_ItemBase.IsExpandable())
			{
				m_CooldownTime = CoolDownData.GetCoolDownTime(m_ItemBase.m_ItemInfo.m_nCoolDownTag);
				
				if(m_CooldownTime > 0)
				{
					SetCoolDownSprite(m_CooldownTime);
					
					m_GoCoolDown.SetActive(true);
					m_bNeedCooldown = true;
				}
				else
				{
					CloseCoolDown();
				}
			}
			else
			{
				CloseCoolDown(); 
			} 
		}
		else
		{
			CloseCoolDown();
		}
	}
	
	private void CloseCoolDown()
	{
		m_GoCoolDown.SetActive(false);
		m_bNeedCooldown = false;
	}
	
	/// <summary>
	/// The fill is remaining time over total time, truncated to a whole percent. Example: 37 of 120
	/// gives 0.308, then 30, then 0.30. A time of zero or less closes the overlay, which also stops
	/// Update's polling.
	/// </summary>
	private void SetCoolDownSprite(float time)
	{
		if(m_ItemBase != null && m_ItemBase.ItemInfo != null)
		{
			if(time > 0.0f)
			{
				float percent = time / m_ItemBase.ItemInfo.m_nCooldownTime;
				percent *= 100;
				percent = (int)percent;
				percent *= 0.01f;
				m_SpriteCoolDown.fillAmount = percent;
			}
			else
			{
				CloseCoolDown();
			}
		}
	}
	
	public void ShowCoolDownTips()
	{
		// The tip text receives an empty first argument and the formatted remaining time as the
		// second.
		string sTips = SystemTips.GetTipsContent("ItemBag_InCoolDown", new string[]{string.Empty, GetCdTime(m_CooldownTime)});
		TipsBoxControl.ShowOKTipsBox(sTips, null);
	}
	
	/// <summary>
	/// Hours appear only when nonzero. Example: 3725 s gives "01:02:05" and 125 s gives "02:05";
	/// zero or negative time gives an empty string.
	/// </summary>
	private string GetCdTime(float times)
	{
		string sTimes = string.Empty;
		
		if(times > 0.0f)
		{
			int hour = (int)times / 3600;
			int minute = (int)(times % 3600) / 60;
			int second = (int)(times % 60);
			
			if(hour > 0)
			{
				sTimes = hour.ToString("D2") + ":" + minute.ToString("D2") + ":" + second.ToString("D2"); 
			}
			else
			{
				sTimes = minute.ToString("D2") + ":" + second.ToString("D2");
			}
		}
		
		return sTimes;
	}
}
