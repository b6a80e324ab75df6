/// <summary>
/// One item type from iteminfo.bytes. m_anType holds the class (ItemClass_Type), the kind within
/// the class (ItemEquip_Type or ItemExpendable_Type) and the part (ItemCloth_Type for cloth,
/// Badge_Type for badges).
/// </summary>
public class CItemInfo
{
    /// <summary>
    /// The item type ID read first in each record.
    /// </summary>
    public ushort m_nType = 0;
    public ushort[] m_anType = new ushort[3];
    public string m_strName = string.Empty;
    public string m_strIntro = string.Empty;
    public string m_strIcon = string.Empty;
    public string m_strAtlas = string.Empty;
    public Sex_Type m_SexNeed = Sex_Type.None;
    /// <summary>
    /// Stays -1 until Load reads it.
    /// </summary>
    public int m_nMatune = -1;
    public ushort m_nCoolDownTag = 0;
    public int m_nCooldownTime = 0;
    public bool m_bIsNew = false;
    /// <summary>
    /// Empty until loaded, so an item that was never loaded hides no parts.
    /// </summary>
    public ItemCloth_Type[] ExcludeItems = new ItemCloth_Type[0];
    /// <summary>
    /// Keyed by gene ID.
    /// </summary>
    public XQHashtable m_aGeneMap = new XQHashtable();

    /// <summary>
    /// Layout: ushort type, three ushort kinds, name, intro, icon and atlas (each behind a ushort
    /// length), byte sex, int valid seconds (-1 forever), ushort cooldown group, int cooldown
    /// seconds, bool new, a ushort count of hidden parts (one byte each), then a ushort count of
    /// genes (ushort id, int, int, string).
    /// </summary>
    public bool Load(ref XQFileStream file)
    {
        // One length variable is reused for every length-prefixed string and for the hidden-part
        // count.
        ushort len = 0;
        file.ReadUShort(ref m_nType);
        for (int i = 0; i < m_anType.Length; i++)
        {
            file.ReadUShort(ref m_anType[i]);
        }
        file.ReadUShort(ref len);
        file.ReadString(ref m_strName, len);
        file.ReadUShort(ref len);
        file.ReadString(ref m_strIntro, len);
        file.ReadUShort(ref len);
        file.ReadString(ref m_strIcon, len);
        file.ReadUShort(ref len);
        file.ReadString(ref m_strAtlas, len);
        byte sex = 0;
        file.ReadByte(ref sex);
        // The byte is cast without a range check, so an unknown value becomes an unnamed Sex_Type.
        m_SexNeed = (Sex_Type)sex;
        file.ReadInt(ref m_nMatune);
        file.ReadUShort(ref m_nCoolDownTag);
        file.ReadInt(ref m_nCooldownTime);
        file.ReadBool(ref m_bIsNew);

        file.ReadUShort(ref len);
        // A new array on every load; a count of 0 gives an empty array.
        ExcludeItems = new ItemCloth_Type[len];
        for (int i = 0; i < ExcludeItems.Length; i++)
        {
            byte part = 0;
            file.ReadByte(ref part);
            ExcludeItems[i] = (ItemCloth_Type)part;
        }

        // Cleared first so that loading into the same instance again does not keep old genes.
        m_aGeneMap.Clear();
        ushort nGeneCount = 0;
        file.ReadUShort(ref nGeneCount);
        for (int i = 0; i < nGeneCount; i++)
        {
            GeneInfo gene = new GeneInfo();
            file.ReadUShort(ref gene.m_nGeneID);
            file.ReadInt(ref gene.m_nParam1);
            file.ReadInt(ref gene.m_nParam2);
            file.ReadUShort(ref len);
            file.ReadString(ref gene.m_strParam, len);
            m_aGeneMap.Add(gene.m_nGeneID, gene);
        }
        // Always returns true; nothing in the reads is checked.
        return true;
    }

    public bool IsEquip()
    {
        return m_anType[0] == (ushort)ItemClass_Type.ItemClassType_Equip;
    }

    /// <summary>
    /// Checks only the class slot, comparing it with the expendable class.
    /// </summary>
    public bool IsExpandable()
    {
        return m_anType[0] == (ushort)ItemClass_Type.ItemClassType_Expendable;
    }

    /// <summary>
    /// True only when the class slot is equip and the kind slot is cloth.
    /// </summary>
    public bool IsCloth()
    {
        return IsEquip() && m_anType[1] == (ushort)ItemEquip_Type.ItemEquipType_Cloth;
    }

    public bool IsBadge()
    {
        return IsEquip() && m_anType[1] == (ushort)ItemEquip_Type.ItemEquipType_Badge;
    }

    /// <summary>
    /// Expendables the player uses from the bag: function cards, additions, packets and
    /// transforms.
    /// </summary>
    public bool IsInitiativeExpandable()
    {
        return IsExpandable() &&
            (m_anType[1] == (ushort)ItemExpendable_Type.ItemExpendableType_Function ||
             m_anType[1] == (ushort)ItemExpendable_Type.ItemExpendableType_Addition ||
             m_anType[1] == (ushort)ItemExpendable_Type.ItemExpendableType_Packet ||
             m_anType[1] == (ushort)ItemExpendable_Type.ItemExpendableType_Transform);
    }

    /// <summary>
    /// Returns the part slot without checking the class, so the value means a cloth part only when
    /// IsCloth is true.
    /// </summary>
    public ushort GetClothPos()
    {
        return m_anType[2];
    }

    /// <summary>
    /// For example slots {equip, cloth, hair} make IsItemCloth_Type_Hair true, while the same part
    /// number on a badge makes it false.
    /// </summary>
    private bool IsClothOn(ItemCloth_Type part)
    {
        return IsCloth() && m_anType[2] == (ushort)part;
    }

    public bool IsItemCloth_Type_Hair() { return IsClothOn(ItemCloth_Type.ItemCloth_Type_Hair); }
    public bool IsItemCloth_Type_Face() { return IsClothOn(ItemCloth_Type.ItemCloth_Type_Face); }
    public bool IsItemCloth_Type_Body() { return IsClothOn(ItemCloth_Type.ItemCloth_Type_Body); }
    public bool IsItemCloth_Type_Gloves() { return IsClothOn(ItemCloth_Type.ItemCloth_Type_Gloves); }
    public bool IsItemCloth_Type_Leg() { return IsClothOn(ItemCloth_Type.ItemCloth_Type_Leg); }
    /// <summary>
    /// Checks the cap part.
    /// </summary>
    public bool IsItemCapsule_Type_Cap() { return IsClothOn(ItemCloth_Type.ItemCloth_Type_Cap); }
    public bool IsItemCloth_Type_Facial_Content() { return IsClothOn(ItemCloth_Type.ItemCloth_Type_Facial_Content); }
    public bool IsItemCloth_Type_Shoulders() { return IsClothOn(ItemCloth_Type.ItemCloth_Type_Shoulders); }
    public bool IsItemCloth_Type_Wing() { return IsClothOn(ItemCloth_Type.ItemCloth_Type_Wing); }
    public bool IsItemCloth_Type_LeftHand() { return IsClothOn(ItemCloth_Type.ItemCloth_Type_LeftHand); }
    public bool IsItemCloth_Type_RightHand() { return IsClothOn(ItemCloth_Type.ItemCloth_Type_RightHand); }
    public bool IsItemCloth_Type_Wrist() { return IsClothOn(ItemCloth_Type.ItemCloth_Type_Wrist); }
    public bool IsItemCloth_Type_Hip() { return IsClothOn(ItemCloth_Type.ItemCloth_Type_Hip); }
    public bool IsItemCloth_Type_Socks() { return IsClothOn(ItemCloth_Type.ItemCloth_Type_Socks); }
    public bool IsItemCloth_Type_Feet() { return IsClothOn(ItemCloth_Type.ItemCloth_Type_Feet); }
    public bool IsItemCloth_Type_Skin() { return IsClothOn(ItemCloth_Type.ItemCloth_Type_Skin); }
    public bool IsItemCloth_Type_Suit() { return IsClothOn(ItemCloth_Type.ItemCloth_Type_Suit); }
}
