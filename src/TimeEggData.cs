/*
 * Caches time-egg state received from the server in static fields shared across the client: the
 * active eggs, the reward and cost lists, and the gift and desire lists. Server messages fill each
 * group through Serialize, LoadReward, SerializeCost and SerilaizeGift. Request sends a reward
 * query only until LoadReward has run. Update must be driven every frame with elapsed seconds to
 * count down each egg's remaining time and report it through the egg's OnFinish callback.
 * DestroyData resets only the reward part, so the next Request queries again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TimeEggInfo
{
    public string m_CoupleRoleName = string.Empty;

    public int m_bEggID;
    public int m_AmusementSceneID;
    public float m_EndTime;
    public uint m_CoupleRoleID;

    public TimeEggCallBK OnFinish;

    /// <summary>
    /// Reads fields in wire order: egg ID, scene ID, end time, partner ID, then partner name. The
    /// end time arrives as an integer and is stored as a float so Update can subtract fractional
    /// frame times.
    /// </summary>
    public void doDecode(NetReadBuffer DataIn)
    {
        m_bEggID = DataIn.GetInt();
        m_AmusementSceneID = DataIn.GetInt();
        m_EndTime = DataIn.GetInt();
        m_CoupleRoleID = DataIn.GetUInt();
        m_CoupleRoleName = DataIn.GetPerfixString();
    }
}

public class TimeEggData
{
    public enum TimeEggLocation
    {
        Room,
        World
    }

    private static List<TimeEggInfo> m_TimeEggList = new List<TimeEggInfo>();
    private static string m_strEggTitle = string.Empty;
    private static string m_strEggContent = string.Empty;

    private static bool m_bIsRewardLoaded = false;
    private static int m_nMoney = 0;
    private static List<RewardItemElem> m_RewardList = new List<RewardItemElem>();
    private static int m_ExtraMoney = 0;
    private static List<RewardItemElem> m_ExtraRewardList = new List<RewardItemElem>();
    private static List<RewardItemElem> m_ListCost = new List<RewardItemElem>();
    private static List<ushort> m_GiftList = new List<ushort>();
    private static List<ushort> m_DesireList = new List<ushort>();
    /// <summary>
    /// Stays 100 until a gift-list message supplies a rebate.
    /// </summary>
    private static uint m_GiftRebate = 100;

    // Getter
    public static string EggTitle { get { return m_strEggTitle; } }
    public static string EggContent { get { return m_strEggContent; } }
    public static bool IsRewardLoaded { get { return m_bIsRewardLoaded; } }
    public static uint GiftRebate { get { return m_GiftRebate; } }

    public static int Money { get { return m_nMoney; } }
    public static int ExtraMoney { get { return m_ExtraMoney; } }
    /// <summary>
    /// These getters return the live lists, so a caller that changes them changes the cached data.
    /// </summary>
    public static List<RewardItemElem> GetRewardList() { return m_RewardList; }
    public static List<RewardItemElem> GetExtraRewardList() { return m_ExtraRewardList; }
    public static List<RewardItemElem> GetCostList() { return m_ListCost; }
    public static List<ushort> GetGiftList() { return m_GiftList; }
    public static List<ushort> GetDesireList() { return m_DesireList; }

    /// <summary>
    /// Replaces both lists wholesale; an empty list in the message leaves the matching cache empty.
    /// </summary>
    public static void SerilaizeGift( AmusementActionParam_GetTimeEggGiftList msg )
    {
        m_GiftList.Clear();
        m_DesireList.Clear();

        for (int i = 0; i < msg.m_listGift.Count; i++)
            m_GiftList.Add(msg.m_listGift[i]);

        for (int i = 0; i < msg.m_listDesire.Count; i++)
            m_DesireList.Add(msg.m_listDesire[i]);

        m_GiftRebate = msg.m_Rebate;
    }

    public static void Request()
    {
        // Once rewards are loaded no message is sent; DestroyData clears the flag so a new query
        // can go out.
        if (!m_bIsRewardLoaded)
        {
            GameMsg_C2S_QueryTimeEggReward req = new GameMsg_C2S_QueryTimeEggReward();
            MainLogic.SendMsg(req);
            MsgWaitControl.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_QueryTimeEggReward });
        }
    }

    public static void LoadReward(GameMsg_S2C_QueryTimeEggReward res)
    {
        // A null response is ignored and leaves the loaded flag unchanged, so Request will still
        // ask again.
        if (res != null)
        {
            m_RewardList.Clear();
            m_ExtraRewardList.Clear();

            m_nMoney = res.m_nMoney;
            m_ExtraMoney = res.m_nExtraMoney;
            for (int i = 0; i < res.mListReward.Count; i++)
                m_RewardList.Add(res.mListReward[i]);
            for (int i = 0; i < res.mExtraListReward.Count; i++)
                m_ExtraRewardList.Add(res.mExtraListReward[i]);

            m_bIsRewardLoaded = true;
        }
    }

    public static void SerializeCost(List<RewardItemElem> elemList)
    {
        m_ListCost.Clear();

        for (int i = 0; i < elemList.Count; i++)
            m_ListCost.Add(elemList[i]);
    }

    public static void Serialize(GameMsg_S2C_SyncRoleTimeEggInfo info)
    {
        //old list callback clear
        for (int vRe = 0; vRe < m_TimeEggList.Count; vRe++)
        {
            // Dropping the callbacks of the replaced entries releases whatever they reference
            // before the list is rebuilt.
            m_TimeEggList[vRe].OnFinish = null;
        }

        m_TimeEggList.Clear();

        for (int i = 0; i < info.m_TimeEggList.Count; i++)
            AddTimeEgg(info.m_TimeEggList[i]);

        // Sorts ascending by remaining time, so the egg closest to ending comes first.
        m_TimeEggList.Sort(delegate(TimeEggInfo x, TimeEggInfo y)
        {
            return x.m_EndTime.CompareTo(y.m_EndTime);
        }
        );

        m_strEggTitle = info.m_strEggTitle;
        m_strEggContent = info.m_strEggContent;
    }

    public static void Update(float elapsedTime)
    {
        if (m_TimeEggList.Count == 0)
            return;

        for (int i = 0; i < m_TimeEggList.Count; i++)
        {
            var item = m_TimeEggList[i];
            // Counting stops once time reaches zero or below. For example, 0.3 s left with a 0.5 s
            // frame becomes -0.2, OnFinish receives -0.2 once, and later frames skip the egg.
            if (item.m_EndTime > 0)
            { 
                item.m_EndTime -= elapsedTime;
                if( null!=item && null!=item.OnFinish )
                {
                    item.OnFinish(item.m_EndTime);
                }
            }
        }
    }

    public static void AddTimeEgg(TimeEggInfo info)
    {
        m_TimeEggList.Add(info);
    }

    /// <summary>
    /// Matches on amusement scene ID, not egg ID, and returns the first hit or null.
    /// </summary>
    public static TimeEggInfo GetTimeEggByID(int amusementSceneId)
    {
        for (int i = 0; i < m_TimeEggList.Count; i++)
        {
            if (m_TimeEggList[i].m_AmusementSceneID == amusementSceneId)
            {
                return m_TimeEggList[i];
            }
        }

        return null;
    }

    public static List<TimeEggInfo> GetTimeEggList()
    {
        return m_TimeEggList;
    }

    public static void DestroyData()
    {
        // The egg, gift, desire and cost lists are left as they are.
        m_bIsRewardLoaded = false;
        m_RewardList.Clear();
        m_ExtraRewardList.Clear();
    }
}
