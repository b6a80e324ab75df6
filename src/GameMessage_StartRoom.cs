/*
 * Covers starting, readying for and ending a room. Client commands each send a single room-type
 * byte that defaults to the DouGe room type. Server replies report preparation details, bare
 * success, or failure with an error string. The prepare reply is decoded in a fixed order and ends
 * with a countdown in milliseconds.
 */
using System;


//--------------c2s-----------
//斗歌房间发送房主开始游戏指令
public class GameMsg_C2S_StartRoom : GameMsgBase
{
    public GameMsg_C2S_StartRoom()
        : base((int)GameMsgType.MSG_HOST_START_ROOM)
    {
    }
    public Byte m_nRoomType = (Byte)gameUseRoomType.DouGeRoomType;//默认斗歌房间   
    public override bool doEncode(NetWriteBuffer DataOut)
    {
        // Sends only the room type; set m_nRoomType before encoding for other kinds of room.
        DataOut.PutByte(m_nRoomType);
        return true;
    }
}

public class GameMsg_C2S_ReadyRoom : GameMsgBase
{
    public GameMsg_C2S_ReadyRoom()
        : base((int)GameMsgType.MSG_PLAYER_READY_ROOM)
    {
    }
    public Byte m_nRoomType = (Byte)gameUseRoomType.DouGeRoomType;//默认斗歌房间
    public override bool doEncode(NetWriteBuffer DataOut)
    {
        // Same single-byte body as the start command.
        DataOut.PutByte(m_nRoomType);
        return true;
    }
}

//--------------s2c-----------
//斗歌房间匹配准备
public class GameMsg_S2C_PrepareRoom : GameMsgBase
{
    public GameMsg_S2C_PrepareRoom()
        : base((int)GameMsgType.MSG_PREPARE_ROOM)
    {
    }

    public Byte                         m_nScene;             //场景ID
    public Int16                        m_nMusic;             //音乐ID
    public Byte                         m_nMode;              //游戏模式
    public Byte                         m_nLevel;
    public string m_strCheckKey    = string.Empty;//校验密钥
    public Byte[]                       m_szStage;            //舞台上每个位置放有哪个角色-组队模式

    public UInt16                       m_CountDownTime;      //倒计时时间，毫秒

    /// <summary>
    /// Reads scene, signed music ID, mode and level, then the check key string, the stage layout
    /// bytes, and finally the ushort countdown. The stage bytes arrive as one block, so the
    /// countdown can only be read after the whole block.
    /// </summary>
    override public bool doDecode(NetReadBuffer DataIn)
    {
        m_nScene    = DataIn.GetByte();
        m_nMusic    = DataIn.GetShort();
        m_nMode     = DataIn.GetByte();
        m_nLevel    = DataIn.GetByte();
        m_strCheckKey = DataIn.GetPerfixString();
        m_szStage   = DataIn.GetFixLenBytes();
        m_CountDownTime = DataIn.GetUShort();
        return true;
    }
    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_PrepareRoom();
    }
}


public class GameMsg_S2C_StartRoomSuc : GameMsgBase
{
    public GameMsg_S2C_StartRoomSuc()
        : base((int)GameMsgType.MSG_START_ROOM_SUC)
    {
    }
    /// <summary>
    /// Success carries no fields, so nothing is read.
    /// </summary>
    override public bool doDecode(NetReadBuffer DataIn)
    {
        return true;
    }
    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_StartRoomSuc();
    }
}
public class GameMsg_S2C_StartRoomFail : GameMsgBase
{
    public string m_strError = string.Empty;
    public GameMsg_S2C_StartRoomFail()
        : base((int)GameMsgType.MSG_START_ROOM_FAIL)
    {
    }
    override public bool doDecode(NetReadBuffer DataIn)
    {
        m_strError = DataIn.GetPerfixString();
        return true;
    }
    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_StartRoomFail();
    }
}

//--------------c2s-----------
//结束房间
public class GameMsg_C2S_EndRoom : GameMsgBase
{
    public GameMsg_C2S_EndRoom()
        : base((int)GameMsgType.MSG_END_ROOM)
    {
    }
    public Byte m_nRoomType = (Byte)gameUseRoomType.DouGeRoomType;//默认斗歌房间

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        // Same single-byte body as the start and ready commands.
        DataOut.PutByte(m_nRoomType);
        return true;
    }
}
