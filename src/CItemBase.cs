/// <summary>
/// An item the player owns: its type info, where it lies (column and grid index), how many and how
/// long it stays valid (m_nMatune seconds; negative never expires, 0 expired).
/// </summary>
public class CItemBase
{
    public CItemInfo m_ItemInfo = null;
    public ushort m_nColumn = 0;
    public ushort m_nIndex = 0;
    public int m_nMatune = -1;
    protected ushort m_nCount = 1;

    public CItemInfo ItemInfo
    {
        get { return m_ItemInfo; }
    }

    public ushort Count
    {
        get { return m_nCount; }
    }

    /// <summary>
    /// Equip items become CEquipItem, others CItemBase; an unknown type gives null.
    /// </summary>
    public static CItemBase CreateItem(ushort nType)
    {
        CItemInfo info = StaticData.ItemDataMgr.GetByID(nType);
        if (info == null)
        {
            return null;
        }
        CItemBase item = info.IsEquip() ? new CEquipItem() : new CItemBase();
        item.m_ItemInfo = info;
        item.m_nMatune = info.m_nMatune;
        return item;
    }

    /// <summary>
    /// Wire order after the type: ushort column, ushort index, ushort count, int valid seconds.
    /// </summary>
    public virtual void doDecode(NetReadBuffer DataIn)
    {
        m_nColumn = DataIn.GetUShort();
        m_nIndex = DataIn.GetUShort();
        m_nCount = DataIn.GetUShort();
        m_nMatune = DataIn.GetInt();
    }

    public bool IsValid()
    {
        return m_ItemInfo != null && m_nMatune != 0;
    }

    public bool IsEquip()
    {
        return m_ItemInfo != null && m_ItemInfo.IsEquip();
    }

    public bool IsExpandable()
    {
        return m_ItemInfo != null && m_ItemInfo.IsExpandable();
    }

    public bool IsCloth()
    {
        return m_ItemInfo != null && m_ItemInfo.IsCloth();
    }

    public bool IsBadge()
    {
        return m_ItemInfo != null && m_ItemInfo.IsBadge();
    }
}
