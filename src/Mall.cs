/*
 * Holds the mall's client-side data. MallGood is read field by field from a network buffer and can
 * be cloned, and it picks a display price. PeddleGood reads and writes the same five fields in one
 * shared order. GoodsBill keeps running totals per currency for selected goods, keyed by item type
 * so each type counts once. The remaining classes are plain payloads pairing goods or item type
 * lists with a target role, a text or a window switch.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 商城中道具对象
/// </summary>
public class MallGood
{
    /// <summary>
    /// 物品类型，对应道具物品表中ID
    /// </summary>
    public ushort m_nType;
    /// <summary>
    /// 物品状态: 0 正常 1 MM专享 2 VIP折扣 3 限时抢购 4 VIP折后限时抢购
    /// </summary>
    public byte m_nState;
    /// <summary>
    /// 折扣，100表示无折扣
    /// </summary>
    public byte m_nDiscount = 100;
    /// <summary>
    /// 是否VIP专享
    /// </summary>
    public byte m_nIsVip;
    /// <summary>
    /// 是否尊贵
    /// </summary>
    public byte m_nIsPrecious;
    /// <summary>
    /// 是否为新品
    /// </summary>
    public byte m_nIsNew;
    /// <summary>
    /// 是否为热卖
    /// </summary>
    public byte m_nHot;
    /// <summary>
    /// 是否限时抢购在期间
    /// </summary>
    public byte m_nRushBuy;
    /// <summary>
    /// 是否MM专享在期间
    /// </summary>
    public byte m_nOnlyM;
    /// <summary>
    /// 支付类型,1-》点卷 2-》金币 3-》绑定点卷
    /// </summary>
    public byte m_nPayType;
    /// <summary>
    /// 物品能否使用代金券
    /// </summary>
    public byte m_nUseChangePercent;
    /// <summary>
    /// 价格
    /// </summary>
    public uint m_nPrice;
    /// <summary>
    /// 价格:限时抢购或vip折扣时的价格
    /// </summary>
    public uint m_nPrice1;
    /// <summary>
    /// 物品价格:限时抢购或vip折扣且能使用代金券折扣
    /// </summary>
    public uint m_nPrice2;
    /// <summary>
    /// 物品价格:能使用代金券的不打折的价格
    /// </summary>
    public uint m_nPrice3;
    /// <summary>
    /// 物品信息
    /// </summary>
    public CItemInfo m_ItemInfo;
    /// <summary>
    /// 记录此时物品是服务器端所有商城物品列表中的第几个，用于服务器索引物品信息记录是否已满30个物品的
    /// </summary>
    public byte m_nIndexInMap;
    /// <summary>
    /// 此次购买商品是否使用代金券折扣
    /// </summary>
    public bool m_bUseCoupon;
    /// <summary>
    /// 查询结果按照商品原始排序的索引
    /// </summary>
    public int m_nSortedIndex;

    #region Function

    /// <summary>
    /// 是否是合法数据
    /// </summary>
    public bool IsValid()
    {
        // doDecode never sets m_ItemInfo, so a freshly decoded good stays invalid until the item
        // info is assigned elsewhere.
        if(m_ItemInfo == null)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 解码对象
    /// </summary>
    public bool doDecode(NetReadBuffer DataIn)
    {
        // The read order (one ushort, ten bytes, then four uints) must match the sender's layout
        // exactly, because each read advances the buffer. A null buffer leaves the object
        // unchanged and returns false.
        if(DataIn != null)
        {
            m_nType = DataIn.GetUShort();
            m_nState = DataIn.GetByte();
            m_nDiscount = DataIn.GetByte();
            m_nIsVip = DataIn.GetByte();
            m_nIsPrecious = DataIn.GetByte();
            m_nIsNew = DataIn.GetByte();
            m_nHot = DataIn.GetByte();
            m_nRushBuy = DataIn.GetByte();
            m_nOnlyM = DataIn.GetByte();
            m_nPayType = DataIn.GetByte();
            m_nUseChangePercent = DataIn.GetByte();
            m_nPrice = DataIn.GetUInt();
            m_nPrice1 = DataIn.GetUInt();
            m_nPrice2 = DataIn.GetUInt();
            m_nPrice3 = DataIn.GetUInt();
            return true;
        }
        else
        {
            return false;
        }

    }

    /// <summary>
    /// 克隆对象
    /// </summary>
    public MallGood Clone()
    {
        // Copies each of the nineteen declared fields one by one, so any new field must also be
        // added here or the clone will drop it.
        MallGood aClone = new MallGood();
        if(aClone != null)
        {
            aClone.m_nType = m_nType;
            aClone.m_nState = m_nState;
            aClone.m_nDiscount = m_nDiscount;
            aClone.m_nIsVip = m_nIsVip;
            aClone.m_nIsPrecious = m_nIsPrecious;
            aClone.m_nIsNew = m_nIsNew;
            aClone.m_nHot = m_nHot;
            aClone.m_nRushBuy = m_nRushBuy;
            aClone.m_nOnlyM = m_nOnlyM;
            aClone.m_nPayType = m_nPayType;
            aClone.m_nUseChangePercent = m_nUseChangePercent;
            aClone.m_nPrice = m_nPrice;
            aClone.m_nPrice1 = m_nPrice1;
            aClone.m_nPrice2 = m_nPrice2;
            aClone.m_nPrice3 = m_nPrice3;
            aClone.m_ItemInfo = m_ItemInfo;
            aClone.m_nIndexInMap = m_nIndexInMap;
            aClone.m_bUseCoupon = m_bUseCoupon;
            aClone.m_nSortedIndex = m_nSortedIndex;
        }
        return aClone;
    }   

    /// <summary>
    /// 显示的价格
    /// </summary>
    public uint ShowPrice
    {
        get
        {
            // Returns the first non-zero price in the order m_nPrice, m_nPrice1, m_nPrice2,
            // m_nPrice3. For example, m_nPrice 0 and m_nPrice1 80 shows 80, and all four at zero
            // shows 0.
            if (m_nPrice > 0)
            {
                return m_nPrice;
            }
            else if (m_nPrice1 > 0)
            {
                return m_nPrice1;
            }
            else if (m_nPrice2 > 0)
            {
                return m_nPrice2;
            }
            else if (m_nPrice3 > 0)
            {
                return m_nPrice3;
            }

            return 0;
        }
    }

    public bool IsPrecious
    {
        get
        {
            // Any non-zero byte counts as precious.
            return (m_nIsPrecious > 0);
        }
    }

    #endregion
}

/// <summary>
/// 速卖中道具对象
/// </summary>
public class PeddleGood
{
    /// <summary>
    /// 物品类型，对应道具物品表中ID
    /// </summary>
    public ushort m_nType;
    /// <summary>
    /// 支付类型,1-》点卷 2-》金币 3-》绑定点卷 4-》绑点
    /// </summary>
    public byte m_nPayType;    
    /// <summary>
    /// 本次速卖选择挑选物品信息的index  客户端不用在意
    /// </summary>
    public byte m_nSelIndex;
    /// <summary>
    /// 可获得点卷
    /// </summary>
    public uint m_nCost;
    /// <summary>
    /// 是否使用代金券
    /// </summary>
    public bool m_bUseCoupon;


    #region Function

    /// <summary>
    /// 解码对象
    /// </summary>
    public bool doDecode(NetReadBuffer DataIn)
    {
        // Reads the type, pay type, selection index, cost and coupon flag in the same order
        // doEncode writes them, so a round trip restores every field.
        if (DataIn != null)
        {
            m_nType = DataIn.GetUShort();
            m_nPayType = DataIn.GetByte();
            m_nSelIndex = DataIn.GetByte();
            m_nCost = DataIn.GetUInt();
            m_bUseCoupon = DataIn.GetBool();
            return true;
        }
        else
        {
            return false;
        }
    }

    // 用于编码数据
	public bool doEncode(NetWriteBuffer DataOut)
    {
        // Writes in exactly the order doDecode reads. Reordering either method alone breaks the
        // other side. A null buffer writes nothing and returns false.
        if (DataOut != null)
        {
            DataOut.PutUShort(m_nType);
            DataOut.PutByte(m_nPayType);
            DataOut.PutByte(m_nSelIndex);
            DataOut.PutUInt(m_nCost);
            DataOut.PutBool(m_bUseCoupon);
            return true;
        }
        else
        {
            return false;
        }

    }

    #endregion
};

/// <summary>
/// 商品清单面板的数据
/// </summary>
public class GoodsBill
{
    /// <summary>
    /// 购物类型为点卷物品的总价
    /// </summary>
    public uint m_nPt = 0;
    /// <summary>
    /// 购物类型为绑定点卷物品的总价
    /// </summary>
    public uint m_nPtBind = 0;
    /// <summary>
    /// 购物类型为金卷物品的总价
    /// </summary>
    public uint m_nMoney = 0;
    /// <summary>
    /// 已经在购物清单所显示的商品列表
    /// </summary>
    public XQHashtable m_aSelGoodMap = new XQHashtable();

    /// <summary>
    /// 构造方法
    /// </summary>
    public GoodsBill()
    {
    }

    /// <summary>
    /// 添加MallGood到购物清单列表
    /// </summary>
    public void Add(MallGood aGood)
    {
        // Adds the discounted price to the total for the good's pay type, using integer division.
        // For example, price 200 with discount 80 adds 200*80/100 = 160, and price 99 with
        // discount 85 adds 8415/100 = 84. MBbindAndGlodCoinPencent goods count toward m_nMoney,
        // like gold coin. A pay type matching none of the branches changes no total but is still
        // stored.
        if (aGood != null && m_aSelGoodMap != null)
        {
            if (aGood.m_nPayType == (int)(Pay_Type.MB))
            {
                m_nPt += (aGood.m_nPrice * aGood.m_nDiscount / 100);
            }
            else if (aGood.m_nPayType == (int)(Pay_Type.GlodCoin))
            {
                m_nMoney += (aGood.m_nPrice * aGood.m_nDiscount / 100);
            }
            else if (aGood.m_nPayType == (int)(Pay_Type.MBbindAndGlodCoinPencent))
            {
                m_nMoney += (aGood.m_nPrice * aGood.m_nDiscount / 100);
            }
            else if (aGood.m_nPayType == (int)(Pay_Type.MBbind))
            {
                m_nPtBind += (aGood.m_nPrice * aGood.m_nDiscount / 100);
            }

            // Removing any entry already held for this type first means re-adding a type replaces
            // it. Its old cost comes out of the totals, and the map keeps one entry per m_nType.
            Reduce(aGood.m_nType);
            m_aSelGoodMap.Add(aGood.m_nType, aGood);
        }
    }

    /// <summary>
    /// 从购物清单列表移除某项ushort类型的物品
    /// </summary>
    public void Reduce(ushort nType)
    {
        // Takes the stored good's discounted price back out of its currency's total. The guard
        // compares the total with the undiscounted price and sets the total to 0 when the total is
        // not larger. For example, total 300 with price 200 at discount 80 becomes 140, while
        // total 160 with price 200 becomes 0. A type not in the map is ignored.
        if (m_aSelGoodMap != null && m_aSelGoodMap.Contains(nType))
        {
            MallGood aExistGood = (MallGood)m_aSelGoodMap[nType];
            if (aExistGood != null)
            {
                if (aExistGood.m_nPayType == (int)(Pay_Type.MB))
                {
                    if (m_nPt > aExistGood.m_nPrice)
                    {
                        m_nPt -= (aExistGood.m_nPrice * aExistGood.m_nDiscount / 100);
                    }
                    else
                    {
                        m_nPt = 0;
                    }
                }
                else if (aExistGood.m_nPayType == (int)(Pay_Type.GlodCoin))
                {
                    if (m_nMoney > aExistGood.m_nPrice)
                    {
                        m_nMoney -= (aExistGood.m_nPrice * aExistGood.m_nDiscount / 100);
                    }
                    else
                    {
                        m_nMoney = 0;
                    }
                }
                else if (aExistGood.m_nPayType == (int)(Pay_Type.MBbindAndGlodCoinPencent))
                {
                    if (m_nMoney > aExistGood.m_nPrice)
                    {
                        m_nMoney -= (aExistGood.m_nPrice * aExistGood.m_nDiscount / 100);
                    }
                    else
                    {
                        m_nMoney = 0;
                    }
                }
                else if (aExistGood.m_nPayType == (int)(Pay_Type.MBbind))
                {
                    if (m_nPtBind > aExistGood.m_nPrice)
                    {
                        m_nPtBind -= (aExistGood.m_nPrice * aExistGood.m_nDiscount / 100);
                    }
                    else
                    {
                        m_nPtBind = 0;
                    }
                }
            }
            // The entry is removed even if the stored value was null.
            m_aSelGoodMap.Remove(nType);
        }
    }

    /// <summary>
    /// 清空数据
    /// </summary>
    public void Clear()
    {
        // Resets all three totals and empties the selection map, leaving the bill as newly
        // constructed.
        m_nPt = 0;
        m_nMoney = 0;
        m_nPtBind = 0;
        if (m_aSelGoodMap != null)
        {
            m_aSelGoodMap.Clear();
        }
    }
}

/// <summary>
/// Pairs a good with a destination role id and a text.
/// </summary>
public class SendGoodInfo
{
    public uint           m_nDestRoleID;
    public MallGood       aGood;
    public string         strInfo;
};


/// <summary>
/// Has the same three fields as SendGoodInfo.
/// </summary>
public class AskForGoodInfo
{
    public uint m_nDestRoleID;
    public MallGood aGood;
    public string strInfo;
};

/// <summary>
/// 快捷购买的数据
/// </summary>
public class QuickBillData
{
    public CItemBase m_aItem;
    public byte m_nType;
    /// <summary>
    /// Starts as an empty list, so callers can add item types without a null check.
    /// </summary>
    public List<ushort> m_aListType = new List<ushort>();
}

public class UIWindowSwitchData
{
    public XQHashtable m_aGoodMap;
    public bool m_bSameSex = false;
    /// <summary>
    /// Starts as an empty list, and m_bSameSex starts false. m_aGoodMap has no initialiser and
    /// stays null until assigned.
    /// </summary>
    public List<ushort> m_aListType = new List<ushort>();
}
