/*
 * Holds a static snapshot of the player's buffs. SerializeBuffData replaces the snapshot with
 * clones of a given list, GetByType filters it, and RemoveGeneId drops a single entry. BuffInfo
 * reads one buff from a network buffer and can clone itself field by field.
 */
using System.Collections.Generic;

public class PlayerBuffData
{
    private static List<BuffInfo> m_ListBuffData = new List<BuffInfo>();

    public static void SerializeBuffData(List<BuffInfo> buffList)
    {
        // Clearing first makes each call replace the snapshot rather than append to it.
        m_ListBuffData.Clear();
        int nCount = buffList.Count;
        for (int i = 0; i < nCount; i++)
        {
            BuffInfo buffInfo = buffList[i];
            if (buffInfo != null)
            {
                // Null entries are skipped. Cloning means later changes to the caller's objects do
                // not reach the cache.
                BuffInfo newbuffInfo = buffInfo.Clone();
                m_ListBuffData.Add(newbuffInfo);
            }
        }
    }

    /// <summary>
    /// Returns a new list, but its elements are the cached BuffInfo objects themselves.
    /// </summary>
    public static List<BuffInfo> GetByType(BuffType type)
    {
        List<BuffInfo> list = new List<BuffInfo>();
        for (int i = 0; i < m_ListBuffData.Count; i++)
        {
            BuffInfo buffInfo = m_ListBuffData[i];
            // Types below 3 must match exactly. Any type of 3 or more returns every buff whose
            // type byte is 3 or above, e.g. asking for 5 also returns buffs of type 3 and 4.
            if ((int) type < 3)
            {
                if ((buffInfo != null) && (buffInfo.m_nBuffType == ((byte) type)))
                {
                    list.Add(buffInfo);
                }
            }
            else if ((buffInfo != null) && (buffInfo.m_nBuffType >= 3))
            {
                list.Add(buffInfo);
            }
        }
        return list;
    }

    /// <summary>
    /// Only the first buff with this gene ID is removed, so later duplicates stay.
    /// </summary>
    public static void RemoveGeneId(ushort geneId)
    {
        var buffInfo = m_ListBuffData.Find(x => x != null && x.m_nGeneID == geneId);
        if (buffInfo != null)
        {
            m_ListBuffData.Remove(buffInfo);
        }
    }
}

public class BuffInfo
{
    public byte m_nBuffType;
    public byte m_nBuffSrcType;
    public ushort m_nGeneID;
    public int m_nPercent;
    public int m_nLeftTime;
    public ushort m_strItemType;
    public bool m_bCanRemove;

    /// <summary>
    /// Reads byte, byte, ushort, int, int, ushort and bool in this exact order, which must match
    /// the sender's layout.
    /// </summary>
    public void doDecode(NetReadBuffer DataIn)
    {
        m_nBuffType = DataIn.GetByte();
        m_nBuffSrcType = DataIn.GetByte();
        m_nGeneID = DataIn.GetUShort();
        m_nPercent = DataIn.GetInt();
        m_nLeftTime = DataIn.GetInt();
        m_strItemType = DataIn.GetUShort();
        m_bCanRemove = DataIn.GetBool();
    }

    public BuffInfo Clone()
    {
        return new BuffInfo { m_nBuffType = m_nBuffType, m_nBuffSrcType = m_nBuffSrcType, m_nGeneID = m_nGeneID, m_nPercent = m_nPercent, m_nLeftTime = m_nLeftTime, m_strItemType = m_strItemType, m_bCanRemove = m_bCanRemove };
    }
}
