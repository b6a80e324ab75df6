/// <summary>
/// The seconds left before an item type can be used again.
/// </summary>
public class CoolDownInfo
{
    public ushort m_nType;
    public int m_nDuration;

    public void doDecode(NetReadBuffer DataIn)
    {
        m_nType = DataIn.GetUShort();
        m_nDuration = DataIn.GetInt();
    }

    public CoolDownInfo Clone()
    {
        return new CoolDownInfo { m_nType = m_nType, m_nDuration = m_nDuration };
    }
}
