using System;

//请求修改角色名
public class GameMsg_C2S_ChangeRoleName : GameMsgBase
{
    public string m_strRoleName;

    public GameMsg_C2S_ChangeRoleName()
        : base((int)GameMsgType.MSG_ChangeRoleName)
    {
        m_strRoleName = string.Empty;
    }

    /// <summary>
    /// Sends the name as given; any length or character checks happen elsewhere.
    /// </summary>
    public override bool doEncode(NetWriteBuffer DataOut)
    {
        DataOut.PutString(m_strRoleName);
        return true;
    }
}

//修改角色名结果
public class GameMsg_S2C_ChangeRoleName : GameMsgBase
{
    public byte m_nRes;
    public UInt32 m_nRoleId;
    public string m_str;

    public GameMsg_S2C_ChangeRoleName()
        : base((int)GameMsgType.MSG_ChangeRoleNameResult)
    {
        m_nRes = 0;
        m_nRoleId = 0;
        m_str = string.Empty;
    }

    /// <summary>
    /// Field order is result byte, role ID, text; the server must send them in this same order.
    /// </summary>
    public override bool doDecode(NetReadBuffer DataIn)
    {
        m_nRes = DataIn.GetByte();
        m_nRoleId = DataIn.GetUInt();
        m_str = DataIn.GetPerfixString();
        return true;
    }

    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_ChangeRoleName();
    }
}

//请求修改签名
public class GameMsg_C2S_ChangeSignature : GameMsgBase
{
    public string m_strChangeSignature;

    public GameMsg_C2S_ChangeSignature()
        : base((int)GameMsgType.MSG_ChangeSignature)
    {
        m_strChangeSignature = string.Empty;
    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        DataOut.PutString(m_strChangeSignature);
        return true;
    }
}

//修改签名结果
public class GameMsg_S2C_ChangeSignature : GameMsgBase
{
    public byte m_nRes;
    public string m_str;

    public GameMsg_S2C_ChangeSignature()
        : base((int)GameMsgType.MSG_ChangeSignatureResult)
    {
        m_nRes = 0;
        m_str = string.Empty;
    }

    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_ChangeSignature();
    }

    /// <summary>
    /// Layout is a result byte followed by a length-prefixed string.
    /// </summary>
    public override bool doDecode(NetReadBuffer DataIn)
    {
        m_nRes = DataIn.GetByte();
        m_str = DataIn.GetPerfixString();
        return true;
    }
}

//玩家移动
public class GameMsg_C2S_PlayerMoveTo : GameMsgBase
{
    public UInt16 m_SceneId;
    public float m_fOrient;
    public float m_fDirectionX;
    public float m_fDirectionZ;
    public float m_fPosX;
    public float m_fPosY;
    public float m_fPosZ;

    public GameMsg_C2S_PlayerMoveTo()
        : base((int)GameMsgType.MSG_C2S_PlayerMoveTo)
    {
    }

    /// <summary>
    /// Wire order is scene, orientation, direction X/Z, then position X/Y/Z, each float four bytes:
    /// 2 + 6×4 = 26 bytes.
    /// </summary>
    public override bool doEncode(NetWriteBuffer DataOut)
    {
        DataOut.PutUShort(m_SceneId);
        DataOut.PutFloat(m_fOrient);
        DataOut.PutFloat(m_fDirectionX);
        DataOut.PutFloat(m_fDirectionZ);
        DataOut.PutFloat(m_fPosX);
        DataOut.PutFloat(m_fPosY);
        DataOut.PutFloat(m_fPosZ);
        return true;
    }
}

public class GameMsg_S2C_PlayerMoveTo : GameMsgBase
{
    public UInt16 m_nSceneID;
    public UInt32 m_nRoleID;
    public float m_fDirectionX;
    public float m_fDirectionZ;
    public float m_fPosX;
    public float m_fPosY;
    public float m_fPosZ;

    public GameMsg_S2C_PlayerMoveTo()
        : base((int)GameMsgType.MSG_S2C_PlayerMoveTo)
    {
    }

    /// <summary>
    /// Unlike the outgoing move message there is no orientation field, and the role ID follows the
    /// scene ID.
    /// </summary>
    public override bool doDecode(NetReadBuffer DataIn)
    {
        m_nSceneID = DataIn.GetUShort();
        m_nRoleID = DataIn.GetUInt();
        m_fDirectionX = DataIn.GetFloat();
        m_fDirectionZ = DataIn.GetFloat();
        m_fPosX = DataIn.GetFloat();
        m_fPosY = DataIn.GetFloat();
        m_fPosZ = DataIn.GetFloat();
        return true;
    }

    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_PlayerMoveTo();
    }
}

//玩家移动方式
public class GameMsg_C2S_PlayerMoveType : GameMsgBase
{
    public UInt16 m_nSceneID;
    public byte m_nMoveType;

    public GameMsg_C2S_PlayerMoveType()
        : base((int)GameMsgType.MSG_C2S_PlayerMoveType)
    {
    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        DataOut.PutUShort(m_nSceneID);
        DataOut.PutByte(m_nMoveType);
        return true;
    }
}

public class GameMsg_S2C_PlayerMoveType : GameMsgBase
{
    public UInt16 m_nSceneID;
    public UInt32 m_nRoleID;
    public byte m_nMoveType;

    public GameMsg_S2C_PlayerMoveType()
        : base((int)GameMsgType.MSG_S2C_PlayerMoveType)
    {
    }

    /// <summary>
    /// Mirrors the outgoing message, with the mover's role ID inserted between scene and move type.
    /// </summary>
    public override bool doDecode(NetReadBuffer DataIn)
    {
        m_nSceneID = DataIn.GetUShort();
        m_nRoleID = DataIn.GetUInt();
        m_nMoveType = DataIn.GetByte();
        return true;
    }

    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_PlayerMoveType();
    }
}

public class GameMsg_C2S_AskPlayerInfo : GameMsgBase
{
    public GameMsg_C2S_AskPlayerInfo() : base( 1307 )
    {
    }
}

public class GameMsg_C2S_CreateRole : GameMsgBase
{
    public GameMsg_C2S_CreateRole() : base( 1281 )
    {
    }
}

public class GameMsg_C2S_UpdateLBSPositon : GameMsgBase
{
    public GameMsg_C2S_UpdateLBSPositon() : base( 1416 )
    {
    }
}

public class GameMsg_S2C_AskPlayInfo : GameMsgBase
{
    public GameMsg_S2C_AskPlayInfo() : base( 1308 )
    {
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_AskPlayInfo();
    }
}

public class GameMsg_S2C_CreateRoleFail : GameMsgBase
{
    public GameMsg_S2C_CreateRoleFail() : base( 1283 )
    {
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_CreateRoleFail();
    }
}

public class GameMsg_S2C_CreateRoleSuc : GameMsgBase
{
    public GameMsg_S2C_CreateRoleSuc() : base( 1282 )
    {
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_CreateRoleSuc();
    }
}

public class GameMsg_S2C_RefreshChange : GameMsgBase
{
    public GameMsg_S2C_RefreshChange() : base( 1310 )
    {
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_RefreshChange();
    }
}

public class GameMsg_S2C_RefreshExp : GameMsgBase
{
    public GameMsg_S2C_RefreshExp() : base( 1316 )
    {
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_RefreshExp();
    }
}

public class GameMsg_S2C_RefreshHot : GameMsgBase
{
    public GameMsg_S2C_RefreshHot() : base( 1351 )
    {
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_RefreshHot();
    }
}

public class GameMsg_S2C_RefreshLevel : GameMsgBase
{
    public GameMsg_S2C_RefreshLevel() : base( 1317 )
    {
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_RefreshLevel();
    }
}

public class GameMsg_S2C_RefreshMoney : GameMsgBase
{
    public GameMsg_S2C_RefreshMoney() : base( 1315 )
    {
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_RefreshMoney();
    }
}

public class GameMsg_S2C_RefreshPt : GameMsgBase
{
    public GameMsg_S2C_RefreshPt() : base( 1309 )
    {
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_RefreshPt();
    }
}

public class GameMsg_S2C_RefreshPtBind : GameMsgBase
{
    public GameMsg_S2C_RefreshPtBind() : base( 1418 )
    {
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_RefreshPtBind();
    }
}

public class GameMsg_S2C_RefreshTransformID : GameMsgBase
{
    public GameMsg_S2C_RefreshTransformID() : base( (int)GameMsg.MSG_SERVER_TO_CLIENT_REFRESH_TRANSFORM_ID )
    {
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_RefreshTransformID();
    }
}
