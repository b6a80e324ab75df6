/// <summary>
/// A cloth or badge item. It is worn while it lies in one of the player's own columns.
/// </summary>
public class CEquipItem : CItemBase
{
    public bool IsEquiped
    {
        get
        {
            return m_nColumn == (ushort)Item_Column.ItemPlayerColumn_ClothCapsule ||
                m_nColumn == (ushort)Item_Column.ItemPlayerColumn_Badge ||
                m_nColumn == (ushort)Item_Column.ItemPlayerColumn_ClothTransform;
        }
    }

    public ushort GetClothPos()
    {
        return m_ItemInfo.GetClothPos();
    }
}
