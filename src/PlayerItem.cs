using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A player's items by column (bag columns and the player's own worn columns), each column an array
/// of grids. The main player keeps its whole bag (MainPlayerItem); other players only what they wear
/// (OtherPlayerItem).
/// </summary>
public class PlayerItem : NetMonoBehaviour
{
    protected CItemBase[][] m_AllItem = new CItemBase[(int)Item_Column.ItemColumn_MaxNumber][];

    private NewPlayer m_OwnerPlayer = null;

    public NewPlayer OwnerPlayer
    {
        get
        {
            if (m_OwnerPlayer == null)
            {
                m_OwnerPlayer = gameObject.GetComponent<NewPlayer>();
            }
            return m_OwnerPlayer;
        }
    }

    public PlayerItem()
    {
        for (int i = 0; i < m_AllItem.Length; ++i)
        {
            m_AllItem[i] = new CItemBase[(int)ItemCloth_Type.ItemCloth_Type_MAX];
        }
    }

    /// <summary>
    /// Item packet: ushort count, then per item its ushort type followed by the item's own fields;
    /// each item lands in the grid its column and index name.
    /// </summary>
    public void SerializeItem(NetReadBuffer DataIn)
    {
        if (DataIn == null)
        {
            return;
        }

        ushort nCount = DataIn.GetUShort();
        for (ushort i = 0; i < nCount; ++i)
        {
            ushort nType = DataIn.GetUShort();
            CItemBase item = CItemBase.CreateItem(nType);
            if (item == null)
            {
                // An unknown type still carries its fields; they are read and dropped.
                item = new CItemBase();
                item.doDecode(DataIn);
                continue;
            }
            item.doDecode(DataIn);

            Item_Column column = (Item_Column)item.m_nColumn;
            PrepareGrid(column, item.m_nIndex);
            if (IsGridValid(column, item.m_nIndex))
            {
                m_AllItem[item.m_nColumn][item.m_nIndex] = item;
            }
        }
    }

    public void PrepareGrid(Item_Column column, ushort grid)
    {
        if (column > Item_Column.ItemColumn_Begin && column < Item_Column.ItemColumn_MaxNumber)
        {
            CItemBase[] grids = m_AllItem[(int)column];
            if (grid >= grids.Length)
            {
                System.Array.Resize(ref grids, grid + 1);
                m_AllItem[(int)column] = grids;
            }
        }
    }

    public bool IsGridValid(Item_Column column, ushort grid)
    {
        return column > Item_Column.ItemColumn_Begin && column < Item_Column.ItemColumn_MaxNumber
            && grid < m_AllItem[(int)column].Length;
    }

    public virtual void UpdateItem(Item_Column column, ushort grid, CItemBase itemBase)
    {
        PrepareGrid(column, grid);
        if (IsGridValid(column, grid))
        {
            if (itemBase != null)
            {
                itemBase.m_nColumn = (ushort)column;
                itemBase.m_nIndex = grid;
            }
            m_AllItem[(int)column][grid] = itemBase;
        }
    }

    public CItemBase GetItemByPos(Item_Column column, int grid)
    {
        if (grid >= 0 && IsGridValid(column, (ushort)grid))
        {
            return m_AllItem[(int)column][grid];
        }
        return null;
    }

    /// <summary>
    /// The first item of this type in one column.
    /// </summary>
    public CItemBase GetItemByType(Item_Column column, ushort nType)
    {
        foreach (CItemBase item in m_AllItem[(int)column])
        {
            if (item != null && item.ItemInfo != null && item.ItemInfo.m_nType == nType)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// The first item of this type in any column.
    /// </summary>
    public CItemBase GetItemByType(ushort nType)
    {
        foreach (CItemBase[] grids in m_AllItem)
        {
            foreach (CItemBase item in grids)
            {
                if (item != null && item.ItemInfo != null && item.ItemInfo.m_nType == nType)
                {
                    return item;
                }
            }
        }
        return null;
    }

    public uint GetItemTotalCount(ushort nType)
    {
        uint nTotal = 0;
        foreach (CItemBase[] grids in m_AllItem)
        {
            foreach (CItemBase item in grids)
            {
                if (item != null && item.ItemInfo != null && item.ItemInfo.m_nType == nType)
                {
                    nTotal += item.Count;
                }
            }
        }
        return nTotal;
    }

    public List<CItemBase> GetItemList(Item_Column column)
    {
        List<CItemBase> items = new List<CItemBase>();
        if (column > Item_Column.ItemColumn_Begin && column < Item_Column.ItemColumn_MaxNumber)
        {
            foreach (CItemBase item in m_AllItem[(int)column])
            {
                if (item != null)
                {
                    items.Add(item);
                }
            }
        }
        return items;
    }

    /// <summary>
    /// The cloth worn on this part, or null.
    /// </summary>
    public CEquipItem GetCurrentEquip(ItemCloth_Type partType)
    {
        return GetItemByPos(Item_Column.ItemPlayerColumn_ClothCapsule, (int)partType) as CEquipItem;
    }

    /// <summary>
    /// The part's default cloth, shown when nothing is worn there.
    /// </summary>
    public CEquipItem GetDefaultEquip(ItemCloth_Type partType)
    {
        return GetItemByPos(Item_Column.ItemPlayerColumn_DefaultCloth, (int)partType) as CEquipItem;
    }

    /// <summary>
    /// What the part shows: the worn cloth, else the default one.
    /// </summary>
    public CEquipItem GetRelatedEquip(ItemCloth_Type partType)
    {
        CEquipItem equip = GetCurrentEquip(partType);
        if (equip == null)
        {
            equip = GetDefaultEquip(partType);
        }
        return equip;
    }

    /// <summary>
    /// Rebuilds the avatar from what is worn now.
    /// </summary>
    protected void RevertBody()
    {
        if (OwnerPlayer != null && OwnerPlayer.BodyCreated)
        {
            OwnerPlayer.StartCoroutine(OwnerPlayer.RevertBodyAsync(false));
        }
    }
}
