/*
 * Fills a draggable grid with the bag items that pass the current filter and shows how many there
 * are. A filter decides which bag columns to read (GetFilterColumns) and which items in them to
 * keep (CheckFilter). ResetFilter rebuilds the grid and scrolls it back to the start, while
 * RefrehFilter rebuilds it in place. SetBagItem must supply the item source before either of them
 * runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemBagGrid : MonoBehaviour
{
	[SerializeField]
	private ItemBagControl m_ItemBagControl;
	[SerializeField]
	private UILabel m_ItemCount;
	[SerializeField]
	private Vector3 m_Shifting = Vector3.zero;

	[SerializeField]
	private UIDraggablePanel m_DragPanel;
	[SerializeField]
	private UIDraggableGrid m_ItemGrid;

	private PlayerItem m_PlayerItem = null;
	private ItemBagFilter m_CurFilterType = ItemBagFilter.ALL;

	void Awake()
	{
		// The attach order matters: ItemBagUnit.OnCellCreate reads the first entry as the
		// ItemBagControl and the second as the UIDraggablePanel.
		m_ItemGrid.InitOffset(m_Shifting);
		m_ItemGrid.AttachData(m_ItemBagControl);
		m_ItemGrid.AttachData(m_DragPanel);
	}

	public void SetBagItem(PlayerItem playerItem)
	{
		m_PlayerItem = playerItem;
	}

	/// <summary>
	/// Rebuilds only if the changed column is one the current filter reads. For example, under
	/// PROPS a change to the clothing column is ignored.
	/// </summary>
	public void RefreshColumn(Item_Column itemColumn)
	{
		List<Item_Column> columns = GetFilterColumns(m_CurFilterType);
		if(columns.Contains(itemColumn))
		{
			RefrehFilter();
		}
	}

	/// <summary>
	/// Does nothing when the filter is unchanged, unless bViolent forces a rebuild, as
	/// RefreshCurFilterType does.
	/// </summary>
	public void ResetFilter(ItemBagFilter filterType, bool bViolent = false)
	{
		if(m_CurFilterType != filterType || bViolent)
		{
			m_CurFilterType = filterType;
			
			List<CItemBase> filterItems = GetFilterItems(filterType);
			ResetItems(filterItems);
			
			m_ItemCount.text = filterItems.Count.ToString();
		}
	}

	public void RefrehFilter()
	{
		List<CItemBase> filterItems = GetFilterItems(m_CurFilterType);
		RefreshItems(filterItems);

		m_ItemCount.text = filterItems.Count.ToString();
	}

	/// <summary>
	/// Redraws the visible cells without rebuilding the data, and only for an item that passes the
	/// current filter; the item's column is not checked.
	/// </summary>
	public void RefreshState(CItemBase itemBase)
	{
		if(CheckFilter(m_CurFilterType, itemBase))
		{
			m_ItemGrid.RefreshGrid();
		}
	}

	private List<CItemBase> GetFilterItems(ItemBagFilter filterType)
	{
		List<CItemBase> filterItems = new List<CItemBase>();

		List<Item_Column> filterColumns = GetFilterColumns(filterType);
		//遍历所有该显示的背包列
		foreach(Item_Column curColumn in filterColumns)
		{
			List<CItemBase> itemSet = m_PlayerItem.GetItemList(curColumn);
			foreach(CItemBase curItem in itemSet)
			{
				// Null and invalid entries are skipped, so the count label matches the cells
				// shown.
				if(curItem != null && curItem.IsValid() && CheckFilter(filterType, curItem))
				{
					filterItems.Add(curItem);
				}
			}
		}

		return filterItems;
	}

	/// <summary>
	/// ALL reads three columns. Every clothing sub-filter (HAIR, JACKET, PANT and the rest) falls
	/// to the default branch and reads only the clothing column.
	/// </summary>
	private List<Item_Column> GetFilterColumns(ItemBagFilter filterType)
	{
		List<Item_Column> filterColumns = new List<Item_Column>();
		switch(filterType)
		{
		case ItemBagFilter.ALL:
			filterColumns.Add(Item_Column.ItemBagColumn_ClothCapsule);
			filterColumns.Add(Item_Column.ItemBagColumn_Expandable);
			filterColumns.Add(Item_Column.ItemBagColumn_Badge);
			break;
		case ItemBagFilter.PROPS:
			filterColumns.Add(Item_Column.ItemBagColumn_Expandable);
			break;
		case ItemBagFilter.BADGE:
			filterColumns.Add(Item_Column.ItemBagColumn_Badge);
			break;
		default:
			filterColumns.Add(Item_Column.ItemBagColumn_ClothCapsule);
			break;
		}
		
		return filterColumns;
	}

	/// <summary>
	/// ALL passes everything and any unlisted filter passes nothing. Some filters cover several
	/// slot types: JACKET accepts body and suit, and HANDWING accepts wing and both hands.
	/// </summary>
	private bool CheckFilter(ItemBagFilter filterType, CItemBase itemBase)
	{
		bool bPass = false;
		switch(filterType)
		{
		case ItemBagFilter.ALL:
			bPass = true;
			break;
		case ItemBagFilter.HAIR:
			if(itemBase.ItemInfo.IsItemCloth_Type_Hair())
			{
				bPass = true;
			}
			break;
		case ItemBagFilter.JACKET:
			if(itemBase.ItemInfo.IsItemCloth_Type_Body() ||
			   itemBase.ItemInfo.IsItemCloth_Type_Suit())
			{
				bPass = true;
			}
			break;
		case ItemBagFilter.PANT:
			if(itemBase.ItemInfo.IsItemCloth_Type_Leg())
			{
				bPass = true;
			}
			break;
		case ItemBagFilter.SHOES:
			if(itemBase.ItemInfo.IsItemCloth_Type_Feet())
			{
				bPass = true;
			}
			break;
		case ItemBagFilter.PROPS:
			if(itemBase.ItemInfo.IsExpandable())
			{
				bPass = true;
			}
			break;
		case ItemBagFilter.BADGE:
			if(itemBase.ItemInfo.IsBadge())
			{
				bPass = true;
			}
			break;
		case ItemBagFilter.HANDWING:
			if(itemBase.ItemInfo.IsItemCloth_Type_Wing() ||
			   itemBase.ItemInfo.IsItemCloth_Type_LeftHand() ||
			   itemBase.ItemInfo.IsItemCloth_Type_RightHand())
			{
				bPass = true;
			}
			break;
		case ItemBagFilter.OTHER:
			if(itemBase.ItemInfo.IsItemCloth_Type_Shoulders() ||
			   itemBase.ItemInfo.IsItemCloth_Type_Wrist() ||
			   itemBase.ItemInfo.IsItemCloth_Type_Face() ||
			   itemBase.ItemInfo.IsItemCapsule_Type_Cap() ||
			   itemBase.ItemInfo.IsItemCloth_Type_Facial_Content() ||
			   itemBase.ItemInfo.IsItemCloth_Type_Gloves() ||
			   itemBase.ItemInfo.IsItemCloth_Type_Hip() ||
			   itemBase.ItemInfo.IsItemCloth_Type_Skin() ||
			   itemBase.ItemInfo.IsItemCloth_Type_Socks())
			{
				bPass = true;
			}
			break;
		default:
			break;
		}
		return bPass;
	}

	/// <summary>
	/// The grid is emptied and redrawn before the drag panel is reset, then refilled. RefreshItems
	/// skips the empty redraw and the reset, so the scroll position is kept.
	/// </summary>
	private void ResetItems(List<CItemBase> itemList)
	{
		m_ItemGrid.ClearData();
		m_ItemGrid.RefreshGrid();

		m_DragPanel.ResetPosition();

		foreach(CItemBase itemBase in itemList)
		{
			m_ItemGrid.AddData(itemBase);
		}

		m_ItemGrid.RefreshGrid();
	}

	private void RefreshItems(List<CItemBase> itemList)
	{
		m_ItemGrid.ClearData();

		foreach(CItemBase itemBase in itemList)
		{
			m_ItemGrid.AddData(itemBase);
		}

		m_ItemGrid.RefreshGrid();
	}

	public void RefreshCurFilterType()
	{
		ResetFilter(m_CurFilterType, true);
	}
}
