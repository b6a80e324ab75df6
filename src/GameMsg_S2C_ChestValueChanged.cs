
/// <summary>
/// Award code messages. The client sends an award code string. The server answers either with the
/// granted item ID and count as two ints, or with a length-prefixed error text.
/// </summary>
public class GameMsg_C2S_ItemAward : GameMsgBase
{
    public string m_strAwardCode = string.Empty;

    public GameMsg_C2S_ItemAward() : base((ushort)GameMsgType.GM_ITEM_AWARD) { }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        DataOut.PutString(m_strAwardCode);
        return true;
    }
};

public class GameMsg_S2C_ItemAwardSuc : GameMsgBase
{
    public int	m_nItemID;
    public int	m_nItemCount;

    public GameMsg_S2C_ItemAwardSuc() : base((ushort)GameMsgType.GM_ITEM_AWARD_SUC) { }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        // Item ID and count are read as signed four-byte ints in that order.
        m_nItemID = DataIn.GetInt();
        m_nItemCount = DataIn.GetInt();

        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_ItemAwardSuc();
    }
};

public class GameMsg_S2C_ItemAwardFail : GameMsgBase
{
    public string m_strError = string.Empty;	// 错误原因

    public GameMsg_S2C_ItemAwardFail() : base((ushort)GameMsgType.GM_ITEM_AWARD_FAIL) { }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        // The error text replaces the empty default.
        m_strError = DataIn.GetPerfixString();
        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_ItemAwardFail();
    }
};
