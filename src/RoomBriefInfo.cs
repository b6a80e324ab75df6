/// <summary>
/// One row of the dance room list. m_szPlayerSex holds one sex byte per place (0 is empty).
/// </summary>
public class RoomBriefInfo
{
    public uint m_nRoomID;
    public string m_strRoomName = string.Empty;
    public bool m_bHasPwd;
    public bool m_bHasStart;
    public bool m_bTop;
    public byte m_nModeID;
    public byte m_nRoomColor;
    public byte m_nRoomCapacity;
    public byte[] m_szPlayerSex = new byte[0];

    public void doDecode(NetReadBuffer DataIn)
    {
        m_nRoomID = DataIn.GetUInt();
        m_strRoomName = DataIn.GetPerfixString();
        m_bHasPwd = DataIn.GetBool();
        m_bHasStart = DataIn.GetBool();
        m_bTop = DataIn.GetBool();
        m_nModeID = DataIn.GetByte();
        m_nRoomColor = DataIn.GetByte();
        m_nRoomCapacity = DataIn.GetByte();
        byte[] sex = DataIn.GetFixLenBytes();
        m_szPlayerSex = sex != null ? sex : new byte[0];
    }
}
