/*
 * Static helpers for mall goods: they build lookup tables, read them, and send buy, renew, gift,
 * ask-for and desire requests. Goods sit in two levels of XQHashtable. A type map links an item
 * type to an index map, and an index map links price slot 0 to 3 to a MallGood whose m_nPrice is
 * that slot's price. AddGood and CreateTypeGoodMap build these tables, and GetFirstGood picks the
 * entry that stands for a type. Request methods turn goods into PeddleGood entries through
 * TransGoodToPeddle and pass the message to MainLogic.SendMsg.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MallBase
{
    /// <summary>
    /// Returns true only when a new type entry is added. A null map or good, type 0, a good that
    /// stays invalid, or a type already present all return false and leave the map unchanged.
    /// </summary>
    public static bool AddGood(XQHashtable aTypeGoodMap, MallGood aGood)
    {
        if (aTypeGoodMap == null || aGood == null || aGood.m_nType == 0)
        {
            return false;
        }
        // An invalid good gets a second chance: its item info is looked up by type from static
        // data, and the good is checked again.
        if (!aGood.IsValid())
        {
            CItemInfo aInfo = StaticData.ItemDataMgr.GetByID(aGood.m_nType);
            if (aInfo != null)
            {
                aGood.m_ItemInfo = aInfo;
            }
        }
        if (!aGood.IsValid())
        {
            return false;
        }
        if (!aTypeGoodMap.Contains(aGood.m_nType))
        {
            XQHashtable aIndexGoodMap = new XQHashtable();
            if (aIndexGoodMap != null)
            {
                // Slot 0 holds the passed good itself, so its m_nIndexInMap is set even when
                // m_nPrice is 0 and slot 0 is left out.
                aGood.m_nIndexInMap = 0;
                if (aGood.m_nPrice > 0)
                {
                    aIndexGoodMap.Add( (byte)(0), aGood );
                }

                // Each further price becomes a clone with m_nPrice overwritten. Example: m_nPrice
                // 100, m_nPrice1 0, m_nPrice2 250 and m_nPrice3 0 give slot 0 (price 100) and slot
                // 2 (price 250, index 2).
                if (aGood.m_nPrice1 > 0)
                {
                    MallGood aGood1 = aGood.Clone();
                    if (aGood1 != null)
                    {
                        aGood1.m_nIndexInMap = 1;
                        aGood1.m_nPrice = aGood.m_nPrice1;
                        aIndexGoodMap.Add( (byte)(1), aGood1 );
                    }
                }

                if (aGood.m_nPrice2 > 0)
                {
                    MallGood aGood2 = aGood.Clone();
                    if (aGood2 != null)
                    {
                        aGood2.m_nIndexInMap = 2;
                        aGood2.m_nPrice = aGood.m_nPrice2;
                        aIndexGoodMap.Add( (byte)(2), aGood2 );
                    }
                }
                if (aGood.m_nPrice3 > 0)
                {
                    MallGood aGood3 = aGood.Clone();
                    if (aGood3 != null)
                    {
                        aGood3.m_nIndexInMap = 3;
                        aGood3.m_nPrice = aGood.m_nPrice3;
                        aIndexGoodMap.Add( (byte)(3), aGood3 );
                    }
                }
                // The index map is added even when no price was above 0; it then stays empty and
                // GetFirstGood finds nothing in it.
                aTypeGoodMap.Add(aGood.m_nType, aIndexGoodMap);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns the first entry the key enumeration yields that is valid and priced above 0, or null
    /// if there is none. The other helpers use it to stand for the whole type.
    /// </summary>
    public static MallGood GetFirstGood(XQHashtable aIndexGoodMap)
    {
        if (aIndexGoodMap != null && aIndexGoodMap.Count > 0)
        {
            foreach (byte aKey in aIndexGoodMap.Keys)
            {
                MallGood aGood = (MallGood)aIndexGoodMap[aKey];
                if (aGood != null && aGood.IsValid() && aGood.m_nPrice > 0)
                {
                    return aGood;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Groups a flat map of goods by type, skipping any good AddGood rejects. nType is overwritten
    /// on every pass, so it ends as the type of the last good enumerated, or 0 if that good was
    /// null.
    /// </summary>
    public static XQHashtable CreateTypeGoodMap(XQHashtable aGoodMap, ref ushort nType)
    {
        if (aGoodMap != null && aGoodMap.Count > 0)
        {
            XQHashtable aTypeGoodMap = new XQHashtable();
            if (aTypeGoodMap != null)
            {
                foreach (ushort aKey in aGoodMap.Keys)
                {
                    MallGood aGood = (MallGood)aGoodMap[aKey];
                    AddGood(aTypeGoodMap, aGood);
                    nType = (aGood != null ? aGood.m_nType : (ushort)0);
                }
                return aTypeGoodMap;
            }
        }

        return null;
    }

    /// <summary>
    /// The cost treats m_nDiscount as a percentage: m_nPrice 200 with m_nDiscount 80 gives 200 * 80
    /// / 100 = 160. m_nSelIndex carries the price slot, which tells which of the type's prices was
    /// chosen.
    /// </summary>
    public static PeddleGood TransGoodToPeddle(MallGood aGood)
    {
        if (aGood != null && aGood.IsValid())
        {
            PeddleGood aResultGood = new PeddleGood();
            if (aResultGood != null)
            {
                aResultGood.m_nType = aGood.m_nType;
                aResultGood.m_nPayType = aGood.m_nPayType;
                aResultGood.m_nSelIndex = aGood.m_nIndexInMap;
                aResultGood.m_nCost = aGood.m_nPrice * aGood.m_nDiscount / 100;
                return aResultGood;
            }
        }
        return null;
    }

    public static void RequestSomeGoods(List<ushort> aListType)
    {
        GameMsg_C2S_MallSomeGoods aGameMsg = new GameMsg_C2S_MallSomeGoods();
        if (aGameMsg != null && aListType.Count > 0)
        {
            aGameMsg.aListType = aListType;
            MainLogic.SendMsg(aGameMsg);
        }
    }

    /// <summary>
    /// Sends one message holding every selected good of the bill. A true result only means the
    /// message was handed off, not that the purchase succeeded.
    /// </summary>
    public static bool OnBuy(GoodsBill aBill, byte nBuyFromType)
    {
        if (aBill != null && aBill.m_aSelGoodMap != null && aBill.m_aSelGoodMap.Count > 0)
        {
            GameMsg_C2S_MallBuy aGameMsg = new GameMsg_C2S_MallBuy();
            if (aGameMsg != null)
            {
                aGameMsg.nBuyFromType = nBuyFromType;
                foreach (ushort aKey in aBill.m_aSelGoodMap.Keys)
                {
                    MallGood aGood = (MallGood)aBill.m_aSelGoodMap[aKey];
                    aGameMsg.AddGood(MallBase.TransGoodToPeddle(aGood));
                }
                MainLogic.SendMsg(aGameMsg);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Works like OnBuy but adds the column and index passed in; nbFirstUseChange is always set to
    /// 1.
    /// </summary>
    public static bool OnRenew(GoodsBill aBill, ushort nColumn, ushort nIndex)
    {
        if (aBill != null && aBill.m_aSelGoodMap != null && aBill.m_aSelGoodMap.Count > 0)
        {
            GameMsg_C2S_MallRenewItem aGameMsg = new GameMsg_C2S_MallRenewItem();
            if (aGameMsg != null)
            {
                aGameMsg.nColumn = nColumn;
                aGameMsg.nIndex = nIndex;

                aGameMsg.nbFirstUseChange = 1;
                foreach (ushort aKey in aBill.m_aSelGoodMap.Keys)
                {
                    MallGood aGood = (MallGood)aBill.m_aSelGoodMap[aKey];
                    aGameMsg.AddGood(MallBase.TransGoodToPeddle(aGood));
                }
                MainLogic.SendMsg(aGameMsg);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Sends a single good. A destination role ID of 0 or an invalid good returns false without
    /// sending.
    /// </summary>
    public static bool SendGood(SendGoodInfo aSendGoodInfo)
    {
        if (aSendGoodInfo != null && aSendGoodInfo.m_nDestRoleID > 0)
        {
            MallGood aSendGood = aSendGoodInfo.aGood;
            if (aSendGood != null && aSendGood.IsValid())
            {
                GameMsg_C2S_MallSend aGameMsg = new GameMsg_C2S_MallSend();
                if (aGameMsg != null)
                {
                    aGameMsg.nDestRoleID = aSendGoodInfo.m_nDestRoleID;
                    aGameMsg.AddGood(MallBase.TransGoodToPeddle(aSendGood));
                    aGameMsg.strInfo = aSendGoodInfo.strInfo;
                    MainLogic.SendMsg(aGameMsg);
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Unlike SendGood, the destination role ID is not checked here, and the good is sent as its
    /// type and price slot rather than as a PeddleGood.
    /// </summary>
    public static bool AskForGood(AskForGoodInfo aAskForGoodInfo)
    {
        if (aAskForGoodInfo != null)
        {
            MallGood aAskForGood = aAskForGoodInfo.aGood;
            if (aAskForGood != null && aAskForGood.IsValid())
            {
                GameMsg_C2S_MallAskFor aGameMsg = new GameMsg_C2S_MallAskFor();
                if (aGameMsg != null)
                {
					aGameMsg.nDestRoleID = aAskForGoodInfo.m_nDestRoleID;
					aGameMsg.nSelGoodType = aAskForGood.m_nType;
					aGameMsg.nSelIndex = aAskForGood.m_nIndexInMap;
					aGameMsg.strInfo = aAskForGoodInfo.strInfo;
					MainLogic.SendMsg(aGameMsg);
					return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Sends only the item type of the first priced good, so the map's price slots make no
    /// difference here.
    /// </summary>
    public static bool OnDesire(XQHashtable aIndexGoodMap)
    {
        if (aIndexGoodMap != null)
        {
            MallGood aGood = GetFirstGood(aIndexGoodMap);
            if (aGood != null && aGood.IsValid())
            {
                GameMsg_C2S_MallDesire aGameMsg = new GameMsg_C2S_MallDesire();
                if (aGameMsg != null)
                {
                    aGameMsg.nTypeID = aGood.m_nType;
                    MainLogic.SendMsg(aGameMsg);
                    return true;
                }
            }
        }
        return false;
    }

    // 判断Map中是否包括所有指定物品
    public static bool IsGoodMapContainItem(
        XQHashtable aIndexGoodMap, ushort nItemType)
    {
        // True if any entry has the given type; a type of 0 always gives false.
        if(aIndexGoodMap != null && aIndexGoodMap.Count > 0 && nItemType > 0)
        {
            foreach(byte nIndex in aIndexGoodMap.Keys)
            {
                MallGood aGood = (MallGood)aIndexGoodMap[nIndex];
                if (aGood != null && aGood.m_nType == nItemType)
                {
                    return true;
                }
            }
        }
        return false;
    }

    // 判断两个GoodMap是否相同
    public static bool IsSameGood(XQHashtable aIndexGoodMap, XQHashtable aIndexGoodMap2)
    {
        if (aIndexGoodMap != null && aIndexGoodMap.Count > 0 &&
            aIndexGoodMap2 != null && aIndexGoodMap2.Count > 0)
        {
            MallGood aGood = GetFirstGood(aIndexGoodMap);
            MallGood aGood2 = GetFirstGood(aIndexGoodMap2);
            // Only the first priced good of each map is compared, and only by type. A map with no
            // valid priced good makes the result false.
            if (aGood != null && aGood2 != null && aGood.m_nType == aGood2.m_nType)
            {
                return true;
            }
        }
        return false;
    }

    // 通过物品Type号，在TypeGoodMap中获取对应的IndexGoodMap
    public static XQHashtable GetIndexMapFromTypeMap(
        XQHashtable aTypeGoodMap, ushort nItemType)
    {
        // Scans every index map instead of looking the type up as a key, and returns the first one
        // that holds a good of that type, or null.
        if (aTypeGoodMap != null && aTypeGoodMap.Count > 0 && nItemType > 0)
        {
            foreach(ushort nType in aTypeGoodMap.Keys)
            {
                XQHashtable aIndexGoodMap = (XQHashtable)aTypeGoodMap[nType];
                if (aIndexGoodMap != null)
                {
                    foreach(byte nIndex in aIndexGoodMap.Keys)
                    {
                        MallGood aGood = (MallGood)aIndexGoodMap[nIndex];
                        if (aGood != null && aGood.m_nType == nItemType)
                        {
                            return aIndexGoodMap;
                        }
                    }
                }
            }
        }
        return null;
    }
}
