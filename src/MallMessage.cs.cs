/*
 * Supports the shared shopping list and mall entry. A player asking another to buy goods sends a
 * target role ID, the goods in an XQHashtable keyed by type, and a note. The asked player receives
 * the requester, the selected indices, the goods and the note. Desire messages add or remove one
 * item type on a wish list, and their result replies carry a result byte and a string. The goods
 * table is filled through AddGood before encoding, which keeps one entry per nonzero type.
 */
using System;
using System.Collections.Generic;

//共享购物单相关信息
public class GameMsg_S2C_MallMallBeAskedFor : GameMsgBase		//向玩家推送代购信息
{
    public string       strAskForRoleName;      //请求人的角色名
	public UInt32		nAskForRoleID;		    //请求人的角色ID	
    public byte			nSelIndex;			    //当前有多少个选择中了
    public string       strInfo;                //留言信息
    /// <summary>
    /// Maps an item ID to its selected index; Dictionary.Add throws on a repeated ID, which stops
    /// decoding.
    /// </summary>
    public Dictionary<UInt16, byte> dSelIndices = new Dictionary<ushort, byte>();//选中信息

    public XQHashtable	aGoodMap = new XQHashtable();           //商品信息

    public GameMsg_S2C_MallMallBeAskedFor()
        : base((int)GameMsgType.MSG_MALL_FOR_SHOW)
    {
        strAskForRoleName = string.Empty;
        nAskForRoleID   = 0;
        nSelIndex       = 0;
        strInfo         = string.Empty;
    }

    /// <summary>
    /// Returns false only for a null buffer. Reads the requester's name and ID, the selection
    /// pairs, the goods, then the note. Goods whose m_nType is 0 are still decoded, so their bytes
    /// are consumed, but they are not stored. For example, count 3 with the second good of type 0
    /// decodes three goods and keeps two.
    /// </summary>
    override public bool doDecode(NetReadBuffer DataIn)
    {
        if (null != DataIn)
        {
            strAskForRoleName = DataIn.GetPerfixString();
            nAskForRoleID = (UInt32)DataIn.GetUInt();
            UInt16 nSelCount = DataIn.GetUShort();//个数
            for (UInt16 i = 0; i < nSelCount; ++i)
            { 
                UInt16 nID = DataIn.GetUShort();
                byte nIndex = DataIn.GetByte();
                dSelIndices.Add(nID, nIndex);
            }
            //物品列表
            UInt16 count = DataIn.GetUShort();
            if (count > 0)
            {
                // Counts down from count to 1, which runs exactly count times; the index itself is
                // not used.
                for (UInt16 i = count; i > 0; i-- )
                {
                    MallGood peddlegood = new MallGood();
                    if ( null != peddlegood )
                    {
                        peddlegood.doDecode(DataIn);
                        if (peddlegood.m_nType > 0)
                        {
                            aGoodMap.Add(peddlegood.m_nType, peddlegood);
                        }
                    }
                }
            }
            strInfo = DataIn.GetPerfixString();
            return true;
        }
        return false;
    }

    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_MallMallBeAskedFor();
    }
}

public class GameMsg_C2S_MallDesire : GameMsgBase
{
    public UInt16 nTypeID;

    public GameMsg_C2S_MallDesire()
        : base((int)GameMsgType.MSG_MALL_DESIRE)
    {
        nTypeID = 0;
    }
    override public bool doEncode(NetWriteBuffer DataOut)
    {
        // Returns false without writing anything when given a null buffer.
        if (null != DataOut)
        {
            DataOut.PutUShort(nTypeID);
            return true;
        }
        return false;
    }
    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_C2S_MallDesire();
    }

}

public class GameMsg_S2C_MallDesireResult : GameMsgBase
{
    public byte nResult;
    public string strReturn;

    public GameMsg_S2C_MallDesireResult()
        : base((int)GameMsgType.MSG_MALL_DESIRE_RESULT)
    {
        nResult             = 0;
        strReturn           = string.Empty;
    }

    override public bool doDecode(NetReadBuffer DataIn)
    {
        if (null != DataIn)
        {
            nResult = DataIn.GetByte();
            strReturn = DataIn.GetPerfixString();
            return true;
        }
        return false;
    }

    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_MallDesireResult();
    }
}

//删除购物单物品
public class GameMsg_C2S_RemoveDesireItem : GameMsgBase
{
    public GameMsg_C2S_RemoveDesireItem()
        : base((int)GameMsgType.MSG_MALL_REMOVEDESIRE)
    {
    }

    public UInt16 m_nTypeID;

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        if (null != DataOut)
        {
            DataOut.PutUShort(m_nTypeID);
            return true;
        }
        return false;
    }
}

//删除失败
public class GameMsg_S2C_RemoveDesireItemFail : GameMsgBase
{
    public GameMsg_S2C_RemoveDesireItemFail()
        : base((int)GameMsgType.MSG_MALL_REMOVEDESIREFAIL)
    {
    }

    public string m_strEorror = string.Empty;

    public override bool doDecode(NetReadBuffer DataIn)
    {
        if (null != DataIn)
        {
            m_strEorror = DataIn.GetPerfixString();
            return true;
        }
        return false;
    }

    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_RemoveDesireItemFail();
    }
}

// Session 3 : 代购
//发送信息到后台
public class GameMSG_C2S_MALL_BEASKED_SEND: GameMsgBase
{
    public UInt32       nDestRoleID;        //要查看的角色ID
    public byte         nbFirstUseChange;   //是否是首次使用修改后的购物单
    public string       strInfo;            //留言信息
    public XQHashtable	aGoodMap = new XQHashtable();           //购物单信息

    public GameMSG_C2S_MALL_BEASKED_SEND() : base((int)GameMsgType.MSG_MALL_BEASKED_SEND)
    {
        nDestRoleID     = 0;
        nbFirstUseChange = 0;
        strInfo         = string.Empty;
    }
    /// <summary>
    /// Writes the target role ID, a ushort goods count, each good's own encoding, then the note.
    /// Goods go out in the table's enumeration order.
    /// </summary>
    override public bool doEncode(NetWriteBuffer DataOut)
    {
        if (null != DataOut)
        {
            DataOut.PutUInt(nDestRoleID);
            //物品列表
            DataOut.PutUShort((UInt16)aGoodMap.Count);
            if (aGoodMap.Count > 0)
            {
                foreach (UInt16 nRoleID in aGoodMap.Keys)
                {
                    //得到该物品
                    PeddleGood peddlegood = (PeddleGood)aGoodMap[nRoleID];
                    // A null value stops encoding with false; AddGood never stores one, so this
                    // only arises if aGoodMap is filled directly.
                    if (null != peddlegood)
                    {
                        peddlegood.doEncode(DataOut);
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            DataOut.PutString(strInfo);
            return true;
        }
        return false;
    }

    static public GameMsgBase CreateMsg()
    {
        return new GameMSG_C2S_MALL_BEASKED_SEND();
    }

    /// <summary>
    /// Rejects a null good, type 0, or a type already present, returning false; otherwise stores
    /// the good under its type. For example, adding two goods of type 7 stores the first and
    /// returns false for the second.
    /// </summary>
    public bool AddGood(PeddleGood aGood)
    {
        if (null != aGood)
        {
            if (aGood.m_nType > 0 && !aGoodMap.Contains(aGood.m_nType))
            {
                aGoodMap.Add(aGood.m_nType, aGood);
                return true;
            }
        }
        return false;
    }
}

//!发送成功与否
public class GameMSG_S2C_MALL_BEASKED_SENDRESULT: GameMsgBase
{
    public byte nResult;
    public string strReturn;

    public GameMSG_S2C_MALL_BEASKED_SENDRESULT() : base((int)GameMsgType.MSG_MALL_BEASKED_SENDRESULT)
    {
        nResult         = 0;
        strReturn       = string.Empty;
    }

    override public bool doDecode(NetReadBuffer DataIn)
    {
        if (null != DataIn)
        {
            nResult = DataIn.GetByte();
            strReturn = DataIn.GetPerfixString();
            return true;
        }
        return false;
    }

    static public GameMsgBase CreateMsg()
    {
        return new GameMSG_S2C_MALL_BEASKED_SENDRESULT();
    }
}



// 请求进入商城
public class GameMsg_C2S_EnterMall : GameMsgBase
{
    public GameMsg_C2S_EnterMall()
        : base((int)GameMsgType.MSG_ENTER_MALL)
    {

    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        // Nothing is written; the request consists of its message type only.
        return true;
    }
}

// 是否进入商城
public class GameMsg_S2C_EnterMallRes : GameMsgBase
{
    public GameMsg_S2C_EnterMallRes()
        : base((int)GameMsgType.MSG_ENTER_MALL_RES)
    {
        
    }

    public string m_strMallTipTitle = string.Empty;
    public string m_strMallTip = string.Empty;
    public bool m_bNotify = false;

    public override bool doDecode(NetReadBuffer DataIn)
    {
        // The notify flag is read before the tip title and text.
        m_bNotify = DataIn.GetBool();
        m_strMallTipTitle = DataIn.GetPerfixString();
        m_strMallTip = DataIn.GetPerfixString();
        return true;
    }

    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_EnterMallRes();
    }
}
