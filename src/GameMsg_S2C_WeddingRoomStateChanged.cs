/// <summary>
/// Two server-to-client messages decode their payloads from a read buffer. One is a kick failure
/// that reads an error code byte and then a prefixed string, and the other is a room state change
/// that reads a single flag. Each has a static CreateMsg factory that returns a new, still
/// undecoded instance.
/// </summary>
public class GameMsg_S2C_KickWeddingPlayerFail : GameMsgBase
{
    public byte m_ErrorType;
    public string m_Error = string.Empty;

    public GameMsg_S2C_KickWeddingPlayerFail()
        : base((int)GameMsgType.SC_KickWeddingPlayerFail)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        // Reads must follow the wire layout, so the byte is read before the string.
        m_ErrorType = DataIn.GetByte();
        m_Error = DataIn.GetPerfixString();

        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_KickWeddingPlayerFail();
    }
}
public class GameMsg_S2C_WeddingRoomStateChanged : GameMsgBase
{
    public bool m_IsValid;

    public GameMsg_S2C_WeddingRoomStateChanged()
        : base((int)GameMsgType.SC_WeddingRoomStateChange)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        m_IsValid = DataIn.GetBool();

        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_WeddingRoomStateChanged();
    }
}
