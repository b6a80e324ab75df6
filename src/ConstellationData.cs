/// <summary>
/// Plain records for constellation cards and constellation match results. Each DoDecode reads its
/// fields from a NetReadBuffer in the order they are declared, so that order must stay in step with
/// the layout of the incoming data; changing it shifts every later field.
/// </summary>
public class ConstellationCardInfo
{
    public ushort m_nIndex;
    public byte m_nConstellation;
    public int m_nCoolDownTime;    

    public void DoDecode(NetReadBuffer DataIn)
    {
        m_nIndex = DataIn.GetUShort();
        m_nConstellation = DataIn.GetByte();
        m_nCoolDownTime = DataIn.GetInt();
    }
}

public class ConstellationMatchSucInfo
{
    public uint m_nRoleID;
    public string m_strRoleName;
    public ushort m_nLevel;
    public byte m_nConstellation;
    public byte m_nMatchRate;
    public string m_strWishWords;
    public ushort m_nSceneID;
    
    public void DoDecode(NetReadBuffer DataIn)
    {
        m_nRoleID = DataIn.GetUInt();
        m_strRoleName = DataIn.GetPerfixString();
        m_nLevel = DataIn.GetUShort();
        m_nConstellation = DataIn.GetByte();
        m_nMatchRate = DataIn.GetByte();
        m_strWishWords = DataIn.GetPerfixString();
        m_nSceneID = DataIn.GetUShort();
    }
}
