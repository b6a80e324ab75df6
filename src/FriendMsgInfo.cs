using System;

/// <summary>
/// A friend or blacklist entry as the server sends it, without where the player is.
/// </summary>
public class FriendMsgInfo
{
    public uint m_nRoleID;
    public string m_strName = string.Empty;
    public string m_strNotes = string.Empty;
    public ushort m_nLevel;
    public byte m_nSex;
    public byte m_nRelationType;
    public byte m_bCallBy;
    public byte m_bCallTo;
    public bool m_bIsVIP;
    public UInt16 m_nVIPLevel;

    public void doDecode(NetReadBuffer DataIn)
    {
        m_nRoleID = DataIn.GetUInt();
        m_strName = DataIn.GetPerfixString();
        m_strNotes = DataIn.GetPerfixString();
        m_nLevel = DataIn.GetUShort();
        m_nSex = DataIn.GetByte();
        m_nRelationType = DataIn.GetByte();
        m_bCallBy = DataIn.GetByte();
        m_bCallTo = DataIn.GetByte();
        m_bIsVIP = DataIn.GetBool();
        m_nVIPLevel = DataIn.GetUShort();
    }
}
