/*
 * Defines the mall protocol: requests for goods lists, buying, gifting, renewing and asking
 * another player to buy, plus S2C replies that carry goods or a result byte with text. The three
 * goods-list replies decode MallGood records into an XQHashtable keyed by m_nType and skip type
 * zero. The buy, gift and renew requests collect PeddleGood entries through AddGood, which rejects
 * null, type zero and duplicates, and then doEncode writes a count followed by each good. doEncode
 * and doDecode return false only for a null buffer or a null stored good, and each class has a
 * static CreateMsg that returns a new instance.
 */
using System;
using System.Collections.Generic;

//////////////////// 获取 商品 /////
public class GameMsg_C2S_MallGoodsInfo : GameMsgBase
{
    public byte nGoodType; // 0:商城购买；1:送礼物；2:续费

    public GameMsg_C2S_MallGoodsInfo()
        : base(4865)
    {
        nGoodType = 0;
    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        if (null != DataOut)
        {
            // The type byte selects the list: 0 for shop purchase, 1 for gifts, 2 for renewal. The
            // reply carries a type byte with the same meaning.
            DataOut.PutByte(nGoodType);
            return true;
        }

        return false;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_C2S_MallGoodsInfo();
    }
}
public class GameMsg_S2C_MallGoodsInfo : GameMsgBase
{
    public byte nGoodType; // 0:商城购买；1:送礼物；2:续费
    public XQHashtable aGoodMap = new XQHashtable();

    public GameMsg_S2C_MallGoodsInfo()
        : base((int)GameMsgType.MSG_S2C_MALL_GETGOODSRESULT)
    {
        nGoodType = 0;
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        if (null != DataIn)
        {
            nGoodType = DataIn.GetByte();
            ushort arrCount = DataIn.GetUShort();
            if (arrCount > 0)
            {
                // Counting down only repeats the body arrCount times. index is never read, so
                // goods are decoded in wire order.
                for (ushort index = arrCount; index > 0; index--)
                {
                    MallGood aGood = new MallGood();
                    if (null != aGood)
                    {
                        aGood.doDecode(DataIn);
                        // A good of type zero is still decoded so the buffer stays aligned, but it
                        // is not added to the map. With two goods of types 5 and 0, the map holds
                        // one entry.
                        if (aGood.m_nType > 0)
                        {
                            aGoodMap.Add(aGood.m_nType, aGood);
                        }
                    }
                }
            }
            return true;
        }
        return false;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_MallGoodsInfo();
    }
}

public class GameMsg_S2C_AllMallGoodsInfo : GameMsgBase
{
    public ushort m_Total;
    public ushort m_CurrentIndex;
    public XQHashtable aGoodMap = new XQHashtable();

    public GameMsg_S2C_AllMallGoodsInfo()
        : base((int)GameMsgType.OP_GetAllGoods)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        if (null != DataIn)
        {
            // Total and current index are read before the goods count and stored as they are.
            m_Total = DataIn.GetUShort();
            m_CurrentIndex = DataIn.GetUShort();
            ushort arrCount = DataIn.GetUShort();
            if (arrCount > 0)
            {
                for (ushort index = arrCount; index > 0; index--)
                {
                    MallGood aGood = new MallGood();
                    if (null != aGood)
                    {
                        aGood.doDecode(DataIn);
                        if (aGood.m_nType > 0)
                        {
                            // Same filtering as the other goods replies: a type-zero good is
                            // skipped after it is decoded.
                            aGoodMap.Add(aGood.m_nType, aGood);
                        }
                    }
                }
            }
            return true;
        }
        return false;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_AllMallGoodsInfo();
    }
}
public class GameMsg_C2S_MallSomeGoods : GameMsgBase
{
    public List<ushort> aListType;

    public GameMsg_C2S_MallSomeGoods()
        : base(4866)
    {
    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        // A null type list makes encoding return false instead of sending an empty request.
        if (null != DataOut && null != aListType)
        {
            // The list count is cast to ushort and that value drives the loop, so the announced
            // count and the number of types written agree.
            ushort nGoodTypeCount = (ushort)aListType.Count;
            DataOut.PutUShort(nGoodTypeCount);
            if (nGoodTypeCount > 0)
            {
                for (ushort index = 0; index < nGoodTypeCount; index++)
                {
                    DataOut.PutUShort(aListType[index]);
                }
            }
            return true;
        }
        return false;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_C2S_MallSomeGoods();
    }
}
public class GameMsg_S2C_MallSomeGoodsResult : GameMsgBase
{
    public XQHashtable aGoodMap = new XQHashtable();

    public GameMsg_S2C_MallSomeGoodsResult()
        : base((int)GameMsgType.MSG_S2C_MALL_GETSOMEGOODSRESULT)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        if (null != DataIn)
        {
            ushort arrCount = DataIn.GetUShort();
            if (arrCount > 0)
            {
                for (ushort index = arrCount; index > 0; index--)
                {
                    MallGood aGood = new MallGood();
                    if (null != aGood)
                    {
                        aGood.doDecode(DataIn);
                        if (aGood.m_nType > 0)
                        {
                            aGoodMap.Add(aGood.m_nType, aGood);
                        }
                    }
                }
            }
            return true;
        }
        return false;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_MallSomeGoodsResult();
    }
}
//////////////////////// 购买商品 ////
public class GameMsg_C2S_MallBuy : GameMsgBase
{
    public byte nBuyFromType;                 // 0:商城购买；1:送礼物；2:续费 
    public XQHashtable aGoodMap = new XQHashtable();

    public GameMsg_C2S_MallBuy()
        : base(4867)
    {
        nBuyFromType = 0;
    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        if (null != DataOut)
        {
            DataOut.PutByte(nBuyFromType);
            // The count comes from the map and the loop writes one good per key, so the count
            // matches the goods written unless a null value aborts the loop.
            ushort cout = (ushort)aGoodMap.Count;
            DataOut.PutUShort(cout);
            if (aGoodMap.Count > 0)
            {
                // Goods go on the wire in the map's key enumeration order.
                foreach (ushort key in aGoodMap.Keys)
                {
                    PeddleGood aGood = (PeddleGood)aGoodMap[key];
                    if (null != aGood)
                    {
                        aGood.doEncode(DataOut);
                    }
                    else
                    {
                        // A null value aborts encoding with false after the count and any earlier
                        // goods have already been written to the buffer.
                        return false;
                    }
                }
            }
            return true;
        }

        return false;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_C2S_MallBuy();
    }

    /// <summary>
    /// Returns true only for a new good. Null, type zero, or a type already in the map returns
    /// false and leaves the map unchanged, so a second good of the same type cannot replace the
    /// first.
    /// </summary>
    public bool AddGood(PeddleGood aGood)
    {
        if (null != aGood)
        {
            if (aGood.m_nType > 0 && !aGoodMap.Contains(aGood.m_nType) )
            {
                aGoodMap.Add(aGood.m_nType, aGood); 
                return true;
            }
        }

        return false;
    }
}
public class GameMsg_S2C_MallMallBuyResult : GameMsgBase
{
    public byte nBuyFromType;                 // 0:商城购买；1:送礼物；2:续费 
    public byte nResult;
    public string strReturn;    // 返回信息
    
    public GameMsg_S2C_MallMallBuyResult()
        : base((int)GameMsgType.MSG_S2C_MALL_BUYRESULT)
    {
        nBuyFromType = 0;
        nResult = 0;
        strReturn = string.Empty;
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        if (null != DataIn)
        {
            // The reply holds the source type, then the result byte, then a length-prefixed
            // message string.
            nBuyFromType = DataIn.GetByte();
            nResult = DataIn.GetByte();
            strReturn = DataIn.GetPerfixString();
            return true;
        }
        return false;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_MallMallBuyResult();
    }
}
//////////////////////// 赠送商品 ////
public class GameMsg_C2S_MallSend : GameMsgBase
{
    public uint nDestRoleID;                  // 赠送对象的roleID
    public byte nbFirstUseChange;
    public string strInfo;                    // 赠送附言
    public XQHashtable aGoodMap = new XQHashtable();

    public GameMsg_C2S_MallSend()
        : base(4868)
    {
        nDestRoleID = 0;
        nbFirstUseChange = 0;
        strInfo = string.Empty;
    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        if (null != DataOut)
        {
            // Unlike the buy request, no source type byte is sent. The layout is receiver ID,
            // goods count, goods, then the note text.
            DataOut.PutUInt(nDestRoleID);
            ushort cout = (ushort)aGoodMap.Count;
            DataOut.PutUShort(cout);
            if (aGoodMap.Count > 0)
            {
                foreach (ushort key in aGoodMap.Keys)
                {
                    PeddleGood aGood = (PeddleGood)aGoodMap[key];
                    if (null != aGood)
                    {
                        aGood.doEncode(DataOut);
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            // The note string comes after all the goods.
            DataOut.PutString(strInfo);
            return true;
        }

        return false;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_C2S_MallSend();
    }

    /// <summary>
    /// Same rule as the buy request: only non-null goods with a non-zero, unused type are added.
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
public class GameMsg_S2C_MallMallSendResult : GameMsgBase
{
    public byte nResult;
    public string strReturn;    // 返回信息

    public GameMsg_S2C_MallMallSendResult()
        : base((int)GameMsgType.MSG_S2C_MALL_SENDRESULT)
    {
        nResult = 0;
        strReturn = string.Empty;
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        if (null != DataIn)
        {
            // The reply holds a result byte then text, like the buy reply but without the source
            // type.
            nResult = DataIn.GetByte();
            strReturn = DataIn.GetPerfixString();
            return true;
        }
        return false;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_MallMallSendResult();
    }
}

//////////////////////// 商城续费列表界面 ////
public class GameMsg_C2S_MallRenewItem : GameMsgBase
{
    public ushort nColumn;                    // 点击的商城续费界面的列表项index
    public ushort nIndex;                     // 点击的列表项的续费物品列表index
    public byte nbFirstUseChange = 0;         // 是否首刷气血改变
    public XQHashtable aGoodMap = new XQHashtable();

    public GameMsg_C2S_MallRenewItem()
        : base(4873)
    {
        nColumn = 0;
        nIndex = 0;
        nbFirstUseChange = 0;
    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        if (null != DataOut)
        {
            // Column and index are written first, then the change flag byte, then the goods count
            // and the goods.
            DataOut.PutUShort(nColumn);
            DataOut.PutUShort(nIndex);
            DataOut.PutByte(nbFirstUseChange);
            ushort cout = (ushort)aGoodMap.Count;
            DataOut.PutUShort(cout);
            if (aGoodMap.Count > 0)
            {
                foreach (ushort key in aGoodMap.Keys)
                {
                    PeddleGood aGood = (PeddleGood)aGoodMap[key];
                    if (null != aGood)
                    {
                        aGood.doEncode(DataOut);
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        return false;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_C2S_MallRenewItem();
    }

    /// <summary>
    /// Same rule as the other AddGood methods: duplicates and type zero are rejected.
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
public class GameMsg_S2C_MallRenewResult : GameMsgBase
{
    public byte nResult;
    public string strReturn;    // 返回信息
    
    public GameMsg_S2C_MallRenewResult()
        : base(4882)
    {
        nResult = 0;
        strReturn = string.Empty;
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        if (null != DataIn)
        {
            nResult = DataIn.GetByte();
            strReturn = DataIn.GetPerfixString();
            return true;
        }
        return false;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_MallRenewResult();
    }
}
//////////////////////// 求购物品 ////
public class GameMsg_C2S_MallAskFor : GameMsgBase
{
    public uint nDestRoleID;                  // 求购对象的roleID
    public ushort nSelGoodType;               // 点击显示的物品
    public byte nSelIndex;                    // 选中物品的index
    public List<MallGood> lGoods;             // 发送的物品列表
    public string strInfo;                    // 求购附言
    
    public GameMsg_C2S_MallAskFor()
        : base(4869)
    {
        nDestRoleID = 0;
        nSelGoodType = 0;
        lGoods = new List<MallGood>();
        strInfo = string.Empty;
    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        if (null != DataOut)
        {
            DataOut.PutUInt(nDestRoleID);
            // Only each good's type and its map index are sent, not the full good, and the list
            // count is cast to ushort.
            DataOut.PutUShort((ushort)lGoods.Count);
            foreach (MallGood aGood in lGoods)
            {
                DataOut.PutUShort(aGood.m_nType);
                DataOut.PutByte(aGood.m_nIndexInMap);
            }
            // The note string comes after the goods list.
            DataOut.PutString(strInfo);
            return true;
        }

        return false;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_C2S_MallAskFor();
    }
}
public class GameMsg_S2C_MallMallAskForResult : GameMsgBase
{
    public byte nResult;                        // 0:求购成功，1:对方不在线；2:超限额；3:被求购方拒绝；4:求购方余额不足			
    public string strReturn;                    // 返回信息
    
    public GameMsg_S2C_MallMallAskForResult()
        : base((int)GameMsgType.MSG_S2C_MALL_ASKFORRESULT)
    {
        nResult = 0;
        strReturn = string.Empty;
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        if (null != DataIn)
        {
            nResult = DataIn.GetByte();
            strReturn = DataIn.GetPerfixString();
            return true;
        }
        return false;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_MallMallAskForResult();
    }
}
