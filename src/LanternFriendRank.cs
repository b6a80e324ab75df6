/*
 * Decodes one friend's ranking entry in this fixed order: ID, name, rank, star count, then best
 * zone and best stage bytes.
 */
using System;

public class LanternFriendRank
{
    public UInt32 m_FriendID;
    public string m_FriendName = string.Empty;
    public UInt16 m_FriendRank;
    public UInt16 m_FriendStar;
    public byte m_FriendBestZone;
    public byte m_FriendBestStage;

    public void DoDecode(NetReadBuffer DataIn)
    {
        m_FriendID = DataIn.GetUInt();
        m_FriendName = DataIn.GetPerfixString();
        m_FriendRank = DataIn.GetUShort();
        m_FriendStar = DataIn.GetUShort();
        m_FriendBestZone = DataIn.GetByte();
        m_FriendBestStage = DataIn.GetByte();
    }
}
