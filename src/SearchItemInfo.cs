/// <summary>
/// One choice of a friend-search condition: its index, sent back in the search request, and its
/// text.
/// </summary>
public class SearchItemInfo
{
    public byte m_nIndex = 0;
    public string m_strName = string.Empty;

    public void doDecode(NetReadBuffer DataIn)
    {
        m_nIndex = DataIn.GetByte();
        m_strName = DataIn.GetPerfixString();
    }
}
