/*
 * Static helpers for the mall. They turn goods into maps keyed by item type and then by price
 * slot, pick labels and tag icons for a good, and build and send the mall request messages. A good
 * may carry up to four prices, m_nPrice to m_nPrice3. AddGood splits it into one MallGood per
 * positive price, keyed by byte index 0 to 3 and stamped with that index in m_nIndexInMap. That
 * index then picks the label in GetStrSelIndex and the cost in TransGoodToPeddle, so all three
 * must keep the same slot order.
 */
using System.Collections.Generic;
using UnityEngine;

public class MallUtil
{
    /// <summary>
    /// Equipment labels are durations and other labels are counts. The position in each list
    /// matches m_nIndexInMap 0 to 3.
    /// </summary>
    private static List<string> numsLabelEquip;
    private static List<string> numsLabelNone;

    /// <summary>
    /// Runs once, before the class is first used, so the labels keep the SystemTips text available
    /// at that moment.
    /// </summary>
    static MallUtil()
    {
        numsLabelEquip = new List<string>();
        numsLabelNone = new List<string>();

        numsLabelEquip.Add("1" + SystemTips.GetTipsContent("ItemBag_Day"));
        numsLabelEquip.Add("7" + SystemTips.GetTipsContent("ItemBag_Day"));
        numsLabelEquip.Add("30" + SystemTips.GetTipsContent("ItemBag_Day"));
        numsLabelEquip.Add(SystemTips.GetTipsContent("ItemBag_Forever"));

        numsLabelNone.Add("1" + SystemTips.GetTipsContent("ItemBag_Unit"));
        numsLabelNone.Add("5" + SystemTips.GetTipsContent("ItemBag_Unit"));
        numsLabelNone.Add("10" + SystemTips.GetTipsContent("ItemBag_Unit"));
        numsLabelNone.Add("20" + SystemTips.GetTipsContent("ItemBag_Unit"));
    }

    public static List<string> GetNumsLabel(MallGood goods)
    {
        // A new list is returned on each call, so callers can change it without touching the
        // shared lists. A null good gives an empty list.
        List<string> numsLabel = new List<string>();
        if (goods != null)
        {
            if (goods.m_ItemInfo.IsEquip())
            {
                foreach (string s in numsLabelEquip)
                {
                    numsLabel.Add(s);
                }
            }
            else
            {
                foreach (string s in numsLabelNone)
                {
                    numsLabel.Add(s);
                }
            }
        }
        return numsLabel;
    }

    public static string GetStrSelIndex(MallGood goods)
    {
        if (goods != null)
        {
            // m_nIndexInMap selects the label. For example, an equipment good at index 2 shows 30
            // followed by the ItemBag_Day tip.
            if (goods.m_ItemInfo.IsEquip())
                return numsLabelEquip[goods.m_nIndexInMap];
            else
                return numsLabelNone[goods.m_nIndexInMap];
        }
        else return string.Empty;
    }

    /// <summary>
    /// Adds one type entry whose value is an index map of per-price goods. Returns false for a null
    /// map or good, a type of 0, a good that stays invalid, or a type already present.
    /// </summary>
    public static bool AddGood(XQHashtable aTypeGoodMap, MallGood aGood)
    {
        if (aTypeGoodMap == null || aGood == null || aGood.m_nType == 0)
        {
            return false;
        }

        // A good without valid info gets its CItemInfo looked up by m_nType; if it is still
        // invalid afterwards, it is rejected.
        if (!aGood.IsValid())
        {
            CItemInfo item = StaticData.ItemDataMgr.GetByID(aGood.m_nType);
            if (item != null)
            {
                aGood.m_ItemInfo = item;
            }
        }

        if (!aGood.IsValid())
        {
            return false;
        }

        // A type already in the map is left unchanged, and false is returned.
        if (!aTypeGoodMap.Contains(aGood.m_nType))
        {
            XQHashtable aIndexGoodMap = new XQHashtable();
            if (aIndexGoodMap != null)
            {
                // The original good takes slot 0, but only when m_nPrice is positive. Each further
                // positive price gets a clone, and the clone's m_nPrice is overwritten with that
                // slot's price.
                aGood.m_nIndexInMap = 0;
                if (aGood.m_nPrice > 0)
                {
                    aIndexGoodMap.Add((byte)0, aGood);
                }
                if (aGood.m_nPrice1 > 0)
                {
                    MallGood tmpGood = aGood.Clone();
                    if (tmpGood != null)
                    {
                        tmpGood.m_nIndexInMap = 1;
                        tmpGood.m_nPrice = tmpGood.m_nPrice1;
                        aIndexGoodMap.Add((byte)1, tmpGood);
                    }
                }
                if (aGood.m_nPrice2 > 0)
                {
                    MallGood tmpGood = aGood.Clone();
                    if (tmpGood != null)
                    {
                        tmpGood.m_nIndexInMap = 2;
                        tmpGood.m_nPrice = aGood.m_nPrice2;
                        aIndexGoodMap.Add((byte)2, tmpGood);
                    }
                }
                if (aGood.m_nPrice3 > 0)
                {
                    MallGood tmpGood = aGood.Clone();
                    if (tmpGood != null)
                    {
                        tmpGood.m_nIndexInMap = 3;
                        tmpGood.m_nPrice = aGood.m_nPrice3;
                        aIndexGoodMap.Add((byte)3, tmpGood);
                    }
                }
                // The type is added even when no price was positive, leaving an empty index map,
                // and true is still returned.
                aTypeGoodMap.Add(aGood.m_nType, aIndexGoodMap);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the first valid good with a positive m_nPrice in the map's key enumeration. A null
    /// or empty map, or one with no such good, gives null.
    /// </summary>
    public static MallGood GetFirstGood(XQHashtable aIndexGoodMap)
    {
        if (aIndexGoodMap != null && aIndexGoodMap.Count > 0)
        {
            foreach (byte nIndex in aIndexGoodMap.Keys)
            {
                MallGood tmpGood = (MallGood)aIndexGoodMap[nIndex];
                if (tmpGood != null && tmpGood.IsValid() && tmpGood.m_nPrice > 0)
                {
                    return tmpGood;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Each good goes through AddGood, and goods it rejects are skipped. nType ends as the type of
    /// the last enumerated good, or 0 if that entry was null. A null or empty input gives null.
    /// </summary>
    public static XQHashtable CreateTypeGoodMap(XQHashtable aGoodMap, ref ushort nType)
    {
        if (aGoodMap != null && aGoodMap.Count > 0)
        {
            XQHashtable aTypeGoodMap = new XQHashtable();
            if (aTypeGoodMap != null)
            {
                foreach (ushort nKey in aGoodMap.Keys)
                {
                    MallGood tmpGood = (MallGood)aGoodMap[nKey];
                    AddGood(aTypeGoodMap, tmpGood);
                    nType = (tmpGood != null) ? tmpGood.m_nType : (ushort)0;
                }
                return aTypeGoodMap;
            }
        }
        return null;
    }

    /// <summary>
    /// Copies type, pay type and slot index into a PeddleGood, and works out the cost of the chosen
    /// slot. A null or invalid good gives null.
    /// </summary>
    public static PeddleGood TransGoodToPeddle(MallGood aGood)
    {
        if (aGood != null && aGood.IsValid())
        {
            PeddleGood aPeddleGood = new PeddleGood();
            if (aPeddleGood != null)
            {
                aPeddleGood.m_nType = aGood.m_nType;
                aPeddleGood.m_nPayType = aGood.m_nPayType;
                aPeddleGood.m_nSelIndex = aGood.m_nIndexInMap;
                // The coupon pay type charges the undiscounted price of the chosen slot.
                if (aPeddleGood.m_nPayType == (byte)Pay_Type.MBbindAndGlodCoinPencent)
                {
                    if (aPeddleGood.m_nSelIndex == 1)
                        aPeddleGood.m_nCost = aGood.m_nPrice1;
                    else if (aPeddleGood.m_nSelIndex == 2)
                        aPeddleGood.m_nCost = aGood.m_nPrice2;
                    else if (aPeddleGood.m_nSelIndex == 3)
                        aPeddleGood.m_nCost = aGood.m_nPrice3;
                    else
                        aPeddleGood.m_nCost = aGood.m_nPrice;
                }
                else
                {
                    // Other pay types apply m_nDiscount as a percentage and round down. For
                    // example, price 199 with discount 85 gives floor(16915 / 100) = 169.
                    if (aPeddleGood.m_nSelIndex == 1)
                        aPeddleGood.m_nCost = (uint)Mathf.FloorToInt((float)(aGood.m_nPrice1 * aGood.m_nDiscount) / 100f);
                    else if (aPeddleGood.m_nSelIndex == 2)
                        aPeddleGood.m_nCost = (uint)Mathf.FloorToInt((float)(aGood.m_nPrice2 * aGood.m_nDiscount) / 100f);
                    else if (aPeddleGood.m_nSelIndex == 3)
                        aPeddleGood.m_nCost = (uint)Mathf.FloorToInt((float)(aGood.m_nPrice3 * aGood.m_nDiscount) / 100f);
                    else
                        aPeddleGood.m_nCost = (uint)Mathf.FloorToInt((float)(aGood.m_nPrice * aGood.m_nDiscount) / 100f);
                }
                aPeddleGood.m_bUseCoupon = aGood.m_bUseCoupon;
                return aPeddleGood;
            }
        }
        return null;
    }

    /// <summary>
    /// No message is sent for an empty list.
    /// </summary>
    public static void RequestSomeGoods(List<ushort> aListType)
    {
        GameMsg_C2S_MallSomeGoods msg = new GameMsg_C2S_MallSomeGoods();
        if (msg != null && aListType.Count > 0)
        {
            msg.aListType = aListType;
            MainLogic.SendMsg(msg);
        }
    }

    /// <summary>
    /// Sends every selected good, converted by TransGoodToPeddle, in one buy message tagged with
    /// nBuyFromType. Returns false, sending nothing, when the bill has no selected goods.
    /// </summary>
    public static bool OnBuy(GoodsBill aBill, byte nBuyFromType)
    {
        if (aBill != null && aBill.m_aSelGoodMap != null && aBill.m_aSelGoodMap.Count > 0)
        {
            GameMsg_C2S_MallBuy msg = new GameMsg_C2S_MallBuy();
            if (msg != null)
            {
                msg.nBuyFromType = nBuyFromType;
                foreach (ushort nKey in aBill.m_aSelGoodMap.Keys)
                {
                    MallGood tmpGood = (MallGood)aBill.m_aSelGoodMap[nKey];
                    msg.AddGood(TransGoodToPeddle(tmpGood));
                }
                MainLogic.SendMsg(msg);
                // Starts waiting for the MSG_S2C_MALL_BUYRESULT reply.
                MsgWaitControl.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_MALL_BUYRESULT });
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Works like OnBuy but sends a renew message carrying nColumn and nIndex, and does not start
    /// waiting for a reply.
    /// </summary>
    public static bool OnRenew(GoodsBill aBill, ushort nColumn, ushort nIndex)
    {
        if (aBill != null && aBill.m_aSelGoodMap != null && aBill.m_aSelGoodMap.Count > 0)
        {
            GameMsg_C2S_MallRenewItem msg = new GameMsg_C2S_MallRenewItem();
            if (msg != null)
            {
                msg.nColumn = nColumn;
                msg.nIndex = nIndex;
                msg.nbFirstUseChange = 1;
                foreach (ushort nKey in aBill.m_aSelGoodMap.Keys)
                {
                    MallGood tmpGood = (MallGood)aBill.m_aSelGoodMap[nKey];
                    msg.AddGood(TransGoodToPeddle(tmpGood));
                }
                MainLogic.SendMsg(msg);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Sends one valid good to the role m_nDestRoleID, which must be positive, together with the
    /// text in strInfo.
    /// </summary>
    public static bool SendGood(SendGoodInfo aSendGoodInfo)
    {
        if (aSendGoodInfo != null && aSendGoodInfo.m_nDestRoleID > 0)
        {
            MallGood aGood = aSendGoodInfo.aGood;
            if (aGood != null && aGood.IsValid())
            {
                GameMsg_C2S_MallSend msg = new GameMsg_C2S_MallSend();
                if (msg != null)
                {
                    msg.nDestRoleID = aSendGoodInfo.m_nDestRoleID;
                    msg.AddGood(TransGoodToPeddle(aGood));
                    msg.strInfo = aSendGoodInfo.strInfo;
                    MainLogic.SendMsg(msg);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Only the good's type and slot index go into this request, not a converted PeddleGood.
    /// </summary>
    public static bool AskForGood(AskForGoodInfo aAskForGoodInfo)
    {
        if (aAskForGoodInfo != null)
        {
            MallGood aGood = aAskForGoodInfo.aGood;
            if (aGood != null && aGood.IsValid())
            {
                GameMsg_C2S_MallAskFor msg = new GameMsg_C2S_MallAskFor();
                if (msg != null)
                {
                    msg.nDestRoleID = aAskForGoodInfo.m_nDestRoleID;
                    msg.nSelGoodType = aGood.m_nType;
                    msg.nSelIndex = aGood.m_nIndexInMap;
                    msg.strInfo = aAskForGoodInfo.strInfo;
                    MainLogic.SendMsg(msg);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// The request carries the type of the first priced good in the index map; a map without one
    /// sends nothing.
    /// </summary>
    public static bool OnDesire(XQHashtable aIndexGoodMap)
    {
        if (aIndexGoodMap != null)
        {
            MallGood aGood = GetFirstGood(aIndexGoodMap);
            if (aGood != null && aGood.IsValid())
            {
                GameMsg_C2S_MallDesire msg = new GameMsg_C2S_MallDesire();
                if (msg != null)
                {
                    msg.nTypeID = aGood.m_nType;
                    MainLogic.SendMsg(msg);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// True when any good in the index map has type nItemType. A type of 0 or an empty map gives
    /// false.
    /// </summary>
    public static bool IsGoodMapContainItem(XQHashtable aIndexGoodMap, ushort nItemType)
    {
        if (aIndexGoodMap != null && aIndexGoodMap.Count > 0 && nItemType > 0)
        {
            foreach (byte nIndex in aIndexGoodMap.Keys)
            {
                MallGood tmpGood = (MallGood)aIndexGoodMap[nIndex];
                if (tmpGood != null && tmpGood.m_nType == nItemType)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Two index maps match when their first priced goods share a type. A map with no priced good
    /// never matches.
    /// </summary>
    public static bool IsSameGood(XQHashtable aIndexGoodMap, XQHashtable aIndexGoodMap2)
    {
        if (aIndexGoodMap != null && aIndexGoodMap.Count > 0 && aIndexGoodMap2 != null && aIndexGoodMap2.Count > 0)
        {
            MallGood aGood = GetFirstGood(aIndexGoodMap);
            MallGood aGood2 = GetFirstGood(aIndexGoodMap2);
            if (aGood != null && aGood2 != null && aGood.m_nType == aGood2.m_nType)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Scans every index map and returns the first one holding a good of nItemType. A type of 0, or
    /// an empty or null map, gives null.
    /// </summary>
    public static XQHashtable GetIndexMapFromTypeMap(XQHashtable aTypeGoodMap, ushort nItemType)
    {
        if (aTypeGoodMap != null && aTypeGoodMap.Count > 0 && nItemType > 0)
        {
            foreach (ushort nType in aTypeGoodMap.Keys)
            {
                XQHashtable aIndexGoodMap = (XQHashtable)aTypeGoodMap[nType];
                if (aIndexGoodMap != null)
                {
                    foreach (byte nIndex in aIndexGoodMap.Keys)
                    {
                        MallGood tmpGood = (MallGood)aIndexGoodMap[nIndex];
                        if (tmpGood != null && tmpGood.m_nType == nItemType)
                        {
                            return aIndexGoodMap;
                        }
                    }
                }
            }
        }
        return null;
    }

    public static bool IsEnjoy(MallGood goods)
    {
        return goods.m_nOnlyM > 0;
    }

    public static bool IsVip(MallGood goods)
    {
        return goods.m_nIsVip > 0;
    }

    public static bool IsHot(MallGood goods)
    {
        return goods.m_nHot > 0;
    }

    public static bool IsNew(MallGood goods)
    {
        return goods.m_nIsNew > 0;
    }

    /// <summary>
    /// The discount is a percentage. Only values strictly between 0 and 100 count as a rebate, so 0
    /// and 100 both mean no rebate.
    /// </summary>
    public static bool IsRebate(MallGood goods)
    {
        return goods.m_nDiscount < 100 && goods.m_nDiscount > 0;
    }
    public static bool IsOnlyM(MallGood goods)
    {
        return (Pay_Type)goods.m_nPayType == Pay_Type.MB;
    }

    public static bool IsCoupon(MallGood goods)
    {
        return (Pay_Type)goods.m_nPayType == Pay_Type.MBbindAndGlodCoinPencent;
    }

    public static bool CanUseAllGoldCoin(MallGood goods)
    {
        return (Pay_Type)goods.m_nPayType == Pay_Type.GlodCoin;
    }

    public static bool CanUseAllMBbind(MallGood goods)
    {
        return (Pay_Type)goods.m_nPayType == Pay_Type.MBbind;
    }

    /// <summary>
    /// Shows at most one tag, chosen by the first check that matches in the order below. For
    /// example, a good that is both hot and new shows the hot sprite. Precious goods, null goods
    /// and goods that match no check get no tag.
    /// </summary>
    public static void SetTagIconForGoods(MallGood goods, UISprite tagIcon, bool inMall)
    {
        // The icon is hidden first, so every early return leaves it off.
        tagIcon.gameObject.SetActive(false);

        if (goods == null)
            return;

        if(goods.IsPrecious)
        {
            return;
        }

        tagIcon.gameObject.SetActive(true);

        if (MallUtil.IsOnlyM(goods))
        {
            tagIcon.spriteName = "zhenpin";
        }
        else if (MallUtil.IsEnjoy(goods))
        {
            tagIcon.spriteName = "zunxiang";
        }
        else if (MallUtil.IsVip(goods))
        {
            tagIcon.spriteName = "biaoqian_vip";
        }
        else if (MallUtil.IsHot(goods))
        {
            tagIcon.spriteName = "hot";
        }
        else if (MallUtil.IsNew(goods))
        {
            tagIcon.spriteName = "new";
        }
        else if (MallUtil.IsRebate(goods))
        {
            tagIcon.spriteName = "dazhe";
        }
        else if (MallUtil.IsCoupon(goods))
        {
            tagIcon.spriteName = "shouquan";
        }
        else
        {
            tagIcon.gameObject.SetActive(false);
        }
    }
}
