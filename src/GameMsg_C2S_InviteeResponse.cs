/*
********************************************
房间事件转发函数
********************************************
 */
public class GameMsg_C2S_InviteeResponse : GameMsgBase
{
    public bool m_bAccept = false;
    public byte m_nPhoneOS = 0;
    public uint m_nRoomID = 0; // 房间ID
    
    public GameMsg_C2S_InviteeResponse() : base(5156)
    {
    }

    /// <summary>
    /// Writes the accept flag, then one phone OS byte, then the room ID as an unsigned int. The
    /// receiver must read the fields in this exact order.
    /// </summary>
    public override bool doEncode(NetWriteBuffer DataOut)
    {
        DataOut.PutBool(m_bAccept);
        DataOut.PutByte(m_nPhoneOS);
        DataOut.PutUInt(m_nRoomID);
        return true;
    }
}
