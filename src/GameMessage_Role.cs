/*
 * Groups the role messages: renaming, signature changes, movement, player cards, role creation and
 * location reports. It also holds server pushes that refresh currencies, experience, level, and
 * transform ID. Client requests write fields in a fixed order into a NetWriteBuffer. Server
 * replies are built empty by CreateMsg and then read their fields back in wire order through
 * doDecode. Several replies pair a result byte with a prefixed string. The create-role success
 * reply keeps named byte packets, which callers later open as separate NetReadBuffer readers
 * through GetPacketBuffer.
 */
using System;
using System.Collections.Generic;

//请求修改角色名
public class GameMsg_C2S_ChangeRoleName : GameMsgBase
{
    public string m_strRoleName;

    public GameMsg_C2S_ChangeRoleName()
        : base((int)GameMsgType.MSG_ChangeRoleName)
    {
        // Starts empty, so encoding before a name is assigned sends an empty string rather than
        // null.
        m_strRoleName = string.Empty;
    }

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

    public override bool doDecode(NetReadBuffer DataIn)
    {
        // Reads the result byte, the role ID and a prefixed message string, in that order.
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
        // Starts empty, so encoding before a signature is assigned sends an empty string rather
        // than null.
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

    public override bool doDecode(NetReadBuffer DataIn)
    {
        // Reads the result byte before the prefixed message string.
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
    /// Sends the scene ID, then six floats: orientation, X and Z direction, and X, Y and Z
    /// position. The server's move broadcast drops orientation and adds the role ID, so the two
    /// layouts are not interchangeable.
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
    /// The role ID follows the scene ID and tells whose movement this is; direction carries only X
    /// and Z.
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
        // A ushort scene ID, then a single move-type byte.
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

    public override bool doDecode(NetReadBuffer DataIn)
    {
        // Mirrors the client request, with the mover's role ID inserted between the scene and the
        // move type.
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

//请求查看玩家资料卡
public class GameMsg_C2S_AskPlayerInfo : GameMsgBase
{
    public uint m_nRoleID;

    public GameMsg_C2S_AskPlayerInfo()
        : base(1307)
    {
    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        // Sends the target role ID as a uint.
        DataOut.PutUInt(m_nRoleID);
        return true;
    }
}

//玩家资料卡，角色ID为0表示玩家不存在或不在线
public class GameMsg_S2C_AskPlayInfo : GameMsgBase
{
    public PlayerCardInfo pPlayerCardInfo = new PlayerCardInfo();

    public GameMsg_S2C_AskPlayInfo()
        : base((int)GameMsgType.MSG_S2C_GetRoleInfo)
    {
    }

    /// <summary>
    /// Writes into the existing pPlayerCardInfo object rather than creating a new one, and appends
    /// to its lists. Fixed-size fields run from the role ID to the wedding date. Then come three
    /// ushort-counted lists: uint achievements, ushort equips and ushort desires. Last come two
    /// byte blocks. For example, an achievement count of 2 reads two uints before the equip count
    /// is read.
    /// </summary>
    public override bool doDecode(NetReadBuffer DataIn)
    {
        PlayerCardInfo info = pPlayerCardInfo;
        info.m_nRoleID = DataIn.GetUInt();
        info.m_strName = DataIn.GetPerfixString();
        info.m_nSex = DataIn.GetByte();
        info.m_bSkin = DataIn.GetByte();
        info.m_nLev = DataIn.GetUShort();
        info.m_nExp = DataIn.GetUInt();
        info.m_strBirthDay = DataIn.GetPerfixString();
        info.m_nConstellation = DataIn.GetByte();
        info.m_strSign = DataIn.GetPerfixString();
        info.m_nRenQi = DataIn.GetUInt();
        info.m_nTitle = DataIn.GetUShort();
        info.m_nSocial = DataIn.GetUInt();
        info.m_bVip = DataIn.GetByte();
        info.m_nVipLev = DataIn.GetByte();
        info.m_nIntegral = DataIn.GetUInt();
        info.m_nMoney = DataIn.GetUInt();
        info.m_nLineId = DataIn.GetInt();
        info.m_strLineName = DataIn.GetPerfixString();
        info.m_nRoomId = DataIn.GetUShort();
        info.m_nState = DataIn.GetByte();
        info.m_nDanceGroupId = DataIn.GetUInt();
        info.m_strDanceGroup = DataIn.GetPerfixString();
        info.m_nCoupleRoleId = DataIn.GetUInt();
        info.m_strCoupleRoleName = DataIn.GetPerfixString();
        info.m_nCoupleDate = DataIn.GetUInt();
        info.m_nWeddingDate = DataIn.GetUInt();

        // Each list has its own ushort count in front of it, read into the reused nCount.
        ushort nCount = DataIn.GetUShort();
        for (int i = 0; i < nCount; ++i)
        {
            info.m_ListAch.Add(DataIn.GetUInt());
        }
        nCount = DataIn.GetUShort();
        for (int i = 0; i < nCount; ++i)
        {
            info.m_ListEquip.Add(DataIn.GetUShort());
        }
        nCount = DataIn.GetUShort();
        for (int i = 0; i < nCount; ++i)
        {
            info.m_ListDesire.Add(DataIn.GetUShort());
        }
        // Item and gene data stay as raw bytes behind their own new readers; this message does not
        // decode them.
        info.m_ItemPacket = new NetReadBuffer(DataIn.GetFixLenBytes());
        info.m_GenePacket = new NetReadBuffer(DataIn.GetFixLenBytes());
        return true;
    }

    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_AskPlayInfo();
    }
}

//请求创建角色
public class GameMsg_C2S_CreateRole : GameMsgBase
{
    public string m_strName = string.Empty;
    public string m_strSignature = string.Empty;
    public Sex_Type m_nSex;
    public byte m_nSkin;
    public string m_strYear = string.Empty;
    public string m_strMon = string.Empty;
    public string m_strDay = string.Empty;

    public GameMsg_C2S_CreateRole()
        : base(1281)
    {
    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        // Writes name, signature, sex byte and skin byte, then the birthday as three separate
        // strings for year, month and day. Sex_Type is narrowed to a byte.
        DataOut.PutString(m_strName);
        DataOut.PutString(m_strSignature);
        DataOut.PutByte((byte)m_nSex);
        DataOut.PutByte(m_nSkin);
        DataOut.PutString(m_strYear);
        DataOut.PutString(m_strMon);
        DataOut.PutString(m_strDay);
        return true;
    }
}

//创建角色（或登录已有角色）成功：支付串和按名字打包的角色数据
public class GameMsg_S2C_CreateRoleSuc : GameMsgBase
{
    public string m_strPayment = string.Empty;
    /// <summary>
    /// Keyed by packet name; if the server repeats a name, the indexer assignment keeps only the
    /// last block.
    /// </summary>
    Dictionary<string, byte[]> m_Packets = new Dictionary<string, byte[]>();

    public GameMsg_S2C_CreateRoleSuc()
        : base((int)GameMsgType.MSG_S2C_CreateRoleSuc)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        // Reads the payment string, then a ushort count of name and byte-block pairs. For example,
        // count 2 with names A and B fills two dictionary entries.
        m_strPayment = DataIn.GetPerfixString();
        ushort nCount = DataIn.GetUShort();
        for (int i = 0; i < nCount; ++i)
        {
            string strName = DataIn.GetPerfixString();
            m_Packets[strName] = DataIn.GetFixLenBytes();
        }
        return true;
    }

    /// <summary>
    /// A fresh reader over the named packet, or null when the server sent none by that name.
    /// </summary>
    public NetReadBuffer GetPacketBuffer(string strName)
    {
        byte[] data;
        // A null strName makes TryGetValue throw ArgumentNullException instead of returning null;
        // each successful call builds a new reader object.
        if (m_Packets.TryGetValue(strName, out data))
        {
            return new NetReadBuffer(data);
        }
        return null;
    }

    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_CreateRoleSuc();
    }
}

//创建角色失败
public class GameMsg_S2C_CreateRoleFail : GameMsgBase
{
    public string m_strError = string.Empty;

    public GameMsg_S2C_CreateRoleFail()
        : base((int)GameMsgType.MSG_S2C_CreateRoleFail)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        m_strError = DataIn.GetPerfixString();
        return true;
    }

    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_CreateRoleFail();
    }
}

//上报自己的地理位置
public class GameMsg_C2S_UpdateLBSPositon : GameMsgBase
{
    public float m_fX;
    public float m_fY;

    public GameMsg_C2S_UpdateLBSPositon()
        : base(1416)
    {
    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        // Two floats, X then Y; no scene or role ID is included.
        DataOut.PutFloat(m_fX);
        DataOut.PutFloat(m_fY);
        return true;
    }
}

//刷新点券
public class GameMsg_S2C_RefreshPt : GameMsgBase
{
    public uint nPt;

    public GameMsg_S2C_RefreshPt()
        : base((int)GameMsgType.OP_NotifyRolePtInfo)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        // Each refresh message below carries one value that replaces the client's copy; here it is
        // a uint.
        nPt = DataIn.GetUInt();
        return true;
    }

    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_RefreshPt();
    }
}

//刷新绑定点券
public class GameMsg_S2C_RefreshPtBind : GameMsgBase
{
    public uint nPtBind;

    public GameMsg_S2C_RefreshPtBind()
        : base((int)GameMsgType.OP_NotifyRolePtBindInfo)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        nPtBind = DataIn.GetUInt();
        return true;
    }

    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_RefreshPtBind();
    }
}

//刷新金币
public class GameMsg_S2C_RefreshMoney : GameMsgBase
{
    public uint nMoney;

    public GameMsg_S2C_RefreshMoney()
        : base((int)GameMsgType.OP_RefreshMoneyInfoNotify)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        nMoney = DataIn.GetUInt();
        return true;
    }

    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_RefreshMoney();
    }
}

//刷新兑换币
public class GameMsg_S2C_RefreshChange : GameMsgBase
{
    public int nChange;

    public GameMsg_S2C_RefreshChange()
        : base((int)GameMsgType.OP_NotityRoleAttr)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        // Unlike the other refreshes, the exchange currency is read as a signed int.
        nChange = DataIn.GetInt();
        return true;
    }

    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_RefreshChange();
    }
}

//刷新经验
public class GameMsg_S2C_RefreshExp : GameMsgBase
{
    public uint nExp;

    public GameMsg_S2C_RefreshExp()
        : base((int)GameMsgType.MSG_REFRESH_EXP)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        nExp = DataIn.GetUInt();
        return true;
    }

    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_RefreshExp();
    }
}

//刷新等级和经验
public class GameMsg_S2C_RefreshLevel : GameMsgBase
{
    public ushort nLevel;
    public uint nExp;

    public GameMsg_S2C_RefreshLevel()
        : base((int)GameMsgType.MSG_REFRESH_LEVEL)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        // The level arrives as a ushort before the exp uint, so these two reads must not be
        // swapped.
        nLevel = DataIn.GetUShort();
        nExp = DataIn.GetUInt();
        return true;
    }

    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_RefreshLevel();
    }
}

public class GameMsg_S2C_RefreshHot : GameMsgBase
{
    /// <summary>
    /// Uses a literal type number and overrides no doDecode, so it carries no fields of its own.
    /// </summary>
    public GameMsg_S2C_RefreshHot()
        : base(1351)
    {
    }

    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_RefreshHot();
    }
}

//刷新变身ID
public class GameMsg_S2C_RefreshTransformID : GameMsgBase
{
    public int m_TransformID;

    public GameMsg_S2C_RefreshTransformID()
        : base((int)GameMsgType.OP_ChangeFuShenRes)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        // The transform ID is read as a signed int.
        m_TransformID = DataIn.GetInt();
        return true;
    }

    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_RefreshTransformID();
    }
}
