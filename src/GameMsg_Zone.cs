/*
 * Holds zone entry and exit messages: an enter request that carries one location byte, a logout
 * request with no body, and a server notice that a role must be created, which carries a list of
 * loading strings.
 */
using System.Collections.Generic;

/*
********************************************
客户端主动进入区服
********************************************
 */
public class GameMsg_C2S_EnterZone : GameMsgBase
{
    public byte m_nLocation;
    public GameMsg_C2S_EnterZone()
        : base(1364)
    {
    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        DataOut.PutByte(m_nLocation); // 客户端被选中的模拟地点：武道大会擂台ID或服务器ID
        return true;
    }
}

/*
********************************************
角色登出区服
********************************************
 */
public class GameMsg_C2S_PlayerLogout : GameMsgBase
{
    public GameMsg_C2S_PlayerLogout()
        : base(277)
    {
    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        // Logout has no body; the message ID alone carries the request.
        return true;
    }
}

/*
********************************************
通知客户端需要创建角色
********************************************
 */
public class GameMsg_S2C_RequireCreateRole : GameMsgBase
{
    public List<string> m_LoadingAD = new List<string>();
    
    public GameMsg_S2C_RequireCreateRole()
        : base((int)GameMsgType.MSG_S2C_RequireCreateRole)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        // The list is cleared first so a reused instance holds only this message's strings. A
        // count of zero leaves it empty.
        m_LoadingAD.Clear();
        ushort len = DataIn.GetUShort();
        for (int i = 0; i < len; i++)
        {
            m_LoadingAD.Add(DataIn.GetPerfixString());
        }
        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_RequireCreateRole();
    }
}
