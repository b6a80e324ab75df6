/*
 * Caches the weekly check-in state from server messages in static fields. SetSigninInfo replaces
 * all of it from a full info message. Sign-in and re-sign results each add one to m_AlreadySigned
 * and may unlock a gift day. A reward result removes its day from m_GiftDayList. Only a result
 * code of 0 changes any state.
 */
using System;
using System.Collections.Generic;

public class SigninData
{
    public static void GetRewardRes(GameMsg_S2C_GetCheckInRewardResult msg)
    {
        if (msg != null && msg.m_nResult == 0)
        {
            m_GiftDayList.Remove(msg.m_nDay);
        }
    }

    public static void GetResigninRes(GameMsg_S2C_RecheckResult msg)
    {
        if (msg != null && msg.m_nResult == 0)
        {
            // With 2 days already signed a success makes 3, and AddNewGift then makes day 3
            // claimable.
            m_AlreadySigned = (byte) (m_AlreadySigned + 1);
            AddNewGift(m_AlreadySigned);
        }
    }

    public static void GetSigninRes(GameMsg_S2C_CheckResult msg)
    {
        if (msg != null && msg.m_nResult == 0)
        {
            m_AlreadySigned = (byte) (m_AlreadySigned + 1);
            AddNewGift(m_AlreadySigned);
        }
    }

    /// <summary>
    /// Scans every package and returns the last one whose day matches, or null if none does.
    /// </summary>
    public static CheckInPackage GetPackageByDay(byte day)
    {
        CheckInPackage package = null;
        foreach (CheckInPackage package2 in m_GiftItemList)
        {
            if ((package2 != null) && (package2.m_nDay == day))
            {
                package = package2;
            }
        }
        return package;
    }

    public static bool IsHaveGiftByID(byte nID)
    {
        if (m_GiftDayList.Contains(nID))
        {
            return true;
        }
        return false;
    }

    public static void SetSigninInfo(GameMsg_S2C_GetCheckInInfoResult msg)
    {
        if (msg != null)
        {
            // m_AlreadySigned is recounted from the week flags, for example 1,1,0,1,0,0,0 gives 3;
            // both week arrays are read at indexes 0 to 6, so the message must carry at least
            // seven entries in each.
            m_AlreadySigned = 0;
            for (int i = 0; i < 7; i++)
            {
                m_WeekDays[i] = msg.m_WeekDays[i];
                if (m_WeekDays[i] == 1)
                {
                    m_AlreadySigned = (byte) (m_AlreadySigned + 1);
                }
            }
            m_DailyAward.Clear();
            for (int j = 0; j < 7; j++)
            {
                m_DailyAward.Add(msg.m_DailyAward[j]);
            }
            m_GiftDayList.Clear();
            for (int k = 0; k < msg.m_listGift.Count; k++)
            {
                m_GiftDayList.Add(msg.m_listGift[k]);
            }
            m_GiftItemList.Clear();
            for (int m = 0; m < msg.m_CheckInPackage.Count; m++)
            {
                CheckInPackage package = msg.m_CheckInPackage[m];
                // Packages are copied field by field into new objects; a null package still adds
                // an empty CheckInPackage, and null reward entries are dropped.
                CheckInPackage item = new CheckInPackage();
                if (package != null)
                {
                    item.m_nDay = package.m_nDay;
                    item.m_nMoney = package.m_nMoney;
                    for (int n = 0; n < package.m_GiftList.Count; n++)
                    {
                        RewardItemElem elem = package.m_GiftList[n];
                        if (elem != null)
                        {
                            RewardItemElem elem2 = new RewardItemElem();
                            elem2.m_nItemID = elem.m_nItemID;
                            elem2.m_nCount = elem.m_nCount;
                            elem2.m_nMatune = elem.m_nMatune;
                            item.m_GiftList.Add(elem2);
                        }
                    }
                }
                m_GiftItemList.Add(item);
            }
        }
    }

    /// <summary>
    /// Adds the count to m_GiftDayList only when it is 3, 5 or 7 and not already listed; any other
    /// count does nothing.
    /// </summary>
    public static void AddNewGift(byte signCount)
    {
        if (((signCount == 3) && !m_GiftDayList.Contains(signCount)) || ((signCount == 5) && !m_GiftDayList.Contains(signCount)))
        {
            m_GiftDayList.Add(signCount);
        }
        else if ((signCount == 7) && !m_GiftDayList.Contains(signCount))
        {
            m_GiftDayList.Add(signCount);
        }
    }

    /// <summary>
    /// Leaves m_WeekDays and m_DailyAward unchanged.
    /// </summary>
    public static void ClearSigninCache()
    {
        m_AlreadySigned = 0;
        m_GiftDayList.Clear();
        m_GiftItemList.Clear();
    }

    public static byte[] m_WeekDays = new byte[7];                      //签到状态(从周一到周日依次排序)
    public static List<RewardItemElem> m_DailyAward = new List<RewardItemElem>(); //从周一到周日的奖励配置
    public static byte m_AlreadySigned = 0;                             //已经签到的次数
    public static List<byte> m_GiftDayList = new List<byte>();          //可以领取的礼品的列表(签到3,5,7天要加,领取后删除)
    public static List<CheckInPackage> m_GiftItemList = new List<CheckInPackage>(); //礼品内容
}
