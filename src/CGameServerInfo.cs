/// <summary>
/// One game server line as the account server lists it.
/// </summary>
public class CGameServerInfo
{
    public int m_nLineId = 0;
    public string m_strServerName = string.Empty;
    public int m_nOnlinePlayersNum = 0;
    public int m_nLimitNum = 0;
    public byte m_nServerType = 0;
    public bool m_bIsAuditionLine = false;

    /// <summary>
    /// Fields are read in the order they are declared above, so this order must match the server's
    /// layout; moving one read shifts every field after it.
    /// </summary>
    public void doDecode(NetReadBuffer DataIn)
    {
        m_nLineId = DataIn.GetInt();
        m_strServerName = DataIn.GetPerfixString();
        m_nOnlinePlayersNum = DataIn.GetInt();
        m_nLimitNum = DataIn.GetInt();
        m_nServerType = DataIn.GetByte();
        // The audition flag is the last field of a line's record.
        m_bIsAuditionLine = DataIn.GetBool();
    }
}
