/// <summary>
/// The dance stages, keyed by scene id in file order.
/// </summary>
public class CSceneInfoManager
{
    private XQHashtable m_SceneMap = new XQHashtable();

    /// <summary>
    /// A ushort count, then per scene: a byte id, the name and the choose-music icon, each string
    /// behind a ushort length.
    /// </summary>
    public bool Load(XQFileStream file)
    {
        m_SceneMap.Clear();
        ushort nCount = 0;
        file.ReadUShort(ref nCount);
        for (int i = 0; i < nCount; i++)
        {
            byte nSceneID = 0;
            string strName = string.Empty;
            string strIcon = string.Empty;
            ushort len = 0;
            file.ReadByte(ref nSceneID);
            file.ReadUShort(ref len);
            file.ReadString(ref strName, len);
            file.ReadUShort(ref len);
            file.ReadString(ref strIcon, len);

            CSceneInfo info = new CSceneInfo();
            info.m_nSceneID = nSceneID;
            info.m_strSceneName = strName;
            info.m_strChooseMusicIcon = strIcon;
            m_SceneMap.Add(nSceneID, info);
        }
        return true;
    }

    public CSceneInfo GetSceneByID(byte nSceneID)
    {
        return (CSceneInfo)m_SceneMap[nSceneID];
    }

    public XQHashtable GetAllScene()
    {
        return m_SceneMap;
    }
}
