/// <summary>
/// The dance modes, keyed by mode id in file order.
/// </summary>
public class CModelInfoManager
{
    private XQHashtable m_ModelMap = new XQHashtable();

    /// <summary>
    /// A ushort count, then that many CModelInfo records.
    /// </summary>
    public bool Load(XQFileStream file)
    {
        m_ModelMap.Clear();
        ushort nCount = 0;
        file.ReadUShort(ref nCount);
        for (int i = 0; i < nCount; i++)
        {
            CModelInfo info = new CModelInfo();
            info.Load(ref file);
            m_ModelMap.Add(info.m_nModelID, info);
        }
        return true;
    }

    public CModelInfo GetModelByID(byte nModelID)
    {
        return (CModelInfo)m_ModelMap[nModelID];
    }

    public XQHashtable GetAllModel()
    {
        return m_ModelMap;
    }
}
