/*
 * Keeps the client's copy of charge reward rules and first-charge reward rules in static lists,
 * filled from server rule messages. Each Serialize method clears its list, copies every non-null
 * message field by field into a new ChargeRuleInfo, and then marks that list as initialised. The
 * first-charge version also records whether any rule carries a Mcoin or a Money reward.
 * ClearChargeCache empties both lists and the reward item list and resets all flags, returning the
 * data to its uninitialised state.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One reward tier: a charge range with ratio and quota values for Mcoin and for Money rewards,
/// copied unchanged from ChargeRuleMsg.
/// </summary>
public class ChargeRuleInfo
{
    public int m_nChargeRangeLower = 0;
    public int m_nChargeRangeUpper = 0;
    public int m_nChargeMcoinRatio = 0;
    public int m_nChargeMcoinQuota = 0;
    public int m_nChargeMoneyRatio = 0;
    public int m_nChargeMoneyQuota = 0;
}

public class ChargeData
{
    private static List<ChargeRuleInfo> m_ChargeRewardRuleList = new List<ChargeRuleInfo>();
    public static List<ChargeRuleInfo> ChargeRewardRuleList
    {
        get { return ChargeData.m_ChargeRewardRuleList; }
    }

    private static bool m_bInitRewardRuleFlag = false;
    public static bool InitRewardRuleFlag
    {
        get { return ChargeData.m_bInitRewardRuleFlag; }
    }

    /// <summary>
    /// Null entries are logged and skipped, so the stored list can be shorter than the message
    /// list. The initialised flag is set even when the list is empty. A null list argument throws
    /// when Count is read.
    /// </summary>
    public static void SerializeChargeRewardRules(List<ChargeRuleMsg> list)
    {
        m_ChargeRewardRuleList.Clear();
        int count = list.Count;
        for (int i = 0; i < count; i++)
        {
            ChargeRuleMsg smallType = list[i];
            if (smallType != null)
            {
                ChargeRuleInfo bigType = new ChargeRuleInfo();
                bigType.m_nChargeRangeLower = smallType.m_nChargeRangeLower;
                bigType.m_nChargeRangeUpper = smallType.m_nChargeRangeUpper;
                bigType.m_nChargeMcoinRatio = smallType.m_nChargeMcoinRatio;
                bigType.m_nChargeMcoinQuota = smallType.m_nChargeMcoinQuota;
                bigType.m_nChargeMoneyRatio = smallType.m_nChargeMoneyRatio;
                bigType.m_nChargeMoneyQuota = smallType.m_nChargeMoneyQuota;
                m_ChargeRewardRuleList.Add(bigType);
            }
            else
            {
                Debug.LogError("Serialize charge Reward rule can not be null.");
            }
        }

        m_bInitRewardRuleFlag = true;
    }

    public static void ClearChargeCache()
    {
        m_bInitRewardRuleFlag = false;
        m_ChargeRewardOpenFlag = false;
        m_ChargeRewardRuleList.Clear();

        m_bInitFirstRewardRuleFlag = false;
        m_FirstChargeRewardRuleList.Clear();
        m_FirstChargeRewardsList.Clear();

        m_bMcoinReward = false;
        m_bMoneyReward = false;
    }

    private static bool m_ChargeRewardOpenFlag = false;
    public static void UpdateRewardOpenFlag(bool isOpen)
    {
        m_ChargeRewardOpenFlag = isOpen;
    }

    private static List<ChargeRuleInfo> m_FirstChargeRewardRuleList = new List<ChargeRuleInfo>();
    public static List<ChargeRuleInfo> FirstChargeRewardRuleList
    {
        get { return ChargeData.m_FirstChargeRewardRuleList; }
    }
    /// <summary>
    /// The setter swaps in a different list object, and ClearChargeCache then clears whichever list
    /// is current at that time.
    /// </summary>
    private static List<RewardItemElem> m_FirstChargeRewardsList = new List<RewardItemElem>();
    public static List<RewardItemElem> FirstChargeRewardsList
    {
        get{ return ChargeData.m_FirstChargeRewardsList; }
        set{ ChargeData.m_FirstChargeRewardsList = value; }
    }

    private static bool m_bInitFirstRewardRuleFlag = false;
    public static bool InitFirstRewardRuleFlag
    {
        get { return ChargeData.m_bInitFirstRewardRuleFlag; }
    }

    /// <summary>
    /// Both reward flags are switched on only while reading first-charge rules and switched off
    /// only by ClearChargeCache, so they stay true across later calls to
    /// SerializeFirstChargeRewardRules.
    /// </summary>
    private static bool m_bMcoinReward = false;
    public static bool McoinRewardFlag
    {
        get { return ChargeData.m_bMcoinReward;}
    }

    private static bool m_bMoneyReward = false;
    public static bool MoneyRewardFlag
    {
        get { return ChargeData.m_bMoneyReward; }
    }
    
    public static void SerializeFirstChargeRewardRules(List<ChargeRuleMsg> list)
    {
        m_FirstChargeRewardRuleList.Clear();
        int count = list.Count;
        for (int i = 0; i < count; i++)
        {
            ChargeRuleMsg smallType = list[i];
            if (smallType != null)
            {
                ChargeRuleInfo bigType = new ChargeRuleInfo();
                bigType.m_nChargeRangeLower = smallType.m_nChargeRangeLower;
                bigType.m_nChargeRangeUpper = smallType.m_nChargeRangeUpper;
                bigType.m_nChargeMcoinRatio = smallType.m_nChargeMcoinRatio;
                bigType.m_nChargeMcoinQuota = smallType.m_nChargeMcoinQuota;
                bigType.m_nChargeMoneyRatio = smallType.m_nChargeMoneyRatio;
                bigType.m_nChargeMoneyQuota = smallType.m_nChargeMoneyQuota;
                // A rule counts as having a Mcoin reward when either its ratio or its quota is
                // non-zero. For example, rules with (ratio 0, quota 0) and then (ratio 5, quota 0)
                // set the flag on the second rule, and later rules are no longer checked.
                if (!m_bMcoinReward)
                {
                    if (bigType.m_nChargeMcoinRatio != 0 ||
                        bigType.m_nChargeMcoinQuota != 0)
                    {
                        m_bMcoinReward = true;
                    }
                }
                if (!m_bMoneyReward)
                {
                    if (bigType.m_nChargeMoneyRatio != 0 ||
                        bigType.m_nChargeMoneyQuota != 0)
                    {
                        m_bMoneyReward = true;
                    }
                }
                m_FirstChargeRewardRuleList.Add(bigType);
            }
            else
            {
                Debug.LogError("Serialize first charge Reward rule can not be null.");
            }
        }

        m_bInitFirstRewardRuleFlag = true;
    }
}
