using System.Collections.Generic;

/// <summary>
/// Item types keyed by type id.
/// </summary>
public class CItemInfoManager
{
    private Dictionary<int, CItemInfo> m_ItemMap = new Dictionary<int, CItemInfo>();

    /// <summary>
    /// A ushort count, then that many CItemInfo records. Records are added to those already
    /// loaded; a repeated type replaces the earlier one.
    /// </summary>
    public bool Load(XQFileStream file)
    {
        ushort nCount = 0;
        file.ReadUShort(ref nCount);
        for (int i = 0; i < nCount; i++)
        {
            CItemInfo info = new CItemInfo();
            info.Load(ref file);
            m_ItemMap[info.m_nType] = info;
        }
        return true;
    }

    public CItemInfo GetByID(int nType)
    {
        CItemInfo info = null;
        m_ItemMap.TryGetValue(nType, out info);
        return info;
    }
}
