/// <summary>
/// Decodes one story line: an NPC ID byte followed by its text.
/// </summary>
public class LanternStroyInfo
{
    public byte m_NpcID;
    public string m_StroyLine = string.Empty;

    public void DoDecode(NetReadBuffer DataIn)
    {
        m_NpcID = DataIn.GetByte();
        m_StroyLine = DataIn.GetPerfixString();
    }
}
