/// <summary>
/// A player near the main player on the map, as the server lists them: who, which line, how far
/// and where.
/// </summary>
public class NearbyPlayer
{
    public uint m_nRoleID = 0;
    public string m_strRoleName = string.Empty;
    public byte m_nSex = 0;
    public ushort m_nLevel = 0;
    public ushort m_nVIPLevel = 0;
    public byte m_callTo = 0;
    public bool isStranger = true;
    public int m_nLine = 0;
    public float m_fDist = 0f;
    public float m_fX = 0f;
    public float m_fY = 0f;

    public bool doDecode(NetReadBuffer DataIn)
    {
        m_nRoleID = DataIn.GetUInt();
        m_strRoleName = DataIn.GetPerfixString();
        m_nSex = DataIn.GetByte();
        m_nLevel = DataIn.GetUShort();
        m_nVIPLevel = DataIn.GetUShort();
        m_callTo = DataIn.GetByte();
        isStranger = DataIn.GetBool();
        m_nLine = DataIn.GetInt();
        m_fDist = DataIn.GetFloat();
        m_fX = DataIn.GetFloat();
        m_fY = DataIn.GetFloat();
        return true;
    }
}
