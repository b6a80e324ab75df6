/*
 * Holds the client-side state of a zone-and-stage game mode in static fields. That state is base
 * info synced from the server, star rewards, crystal counts, the zone list, the chosen zone and
 * stage, story lines, and the results of the last stage end. SerializeLanternData fills the fields
 * from the base-info message, and SerializeStageEndData updates the current stage and the matching
 * brief records in place. The stage lookups read m_CurZoneInfo, so it must be set before they run.
 * The three Clear methods reset the state at different scopes, and the helpers find records by
 * linear scans on their index fields.
 */
using System.Collections.Generic;

public class LanternData
{
    // 是否同步过数据
    public static bool m_HasSync = false;
    // 排名
    public static ushort m_MyRank = 0;
    // 最远抵达的关卡
    public static byte m_MyBestZone = 0;
    public static byte m_MyBestStage = 0;
    // 所有的关卡星
    public static ushort m_StarCount = 0;
    // 领取星数奖励的列表
    public static List<LanternStarRewardInfo> m_StarRewardList = new List<LanternStarRewardInfo>();
    //星星技能的名字
    public static string m_StarDustName = string.Empty;
    public static string m_StarDustPicName = string.Empty;
    public static ushort m_StarDustDemanded = 0;
    public static ushort m_StarDustCount = 0;
    public static bool m_StarDustStroy = false;
    public static bool m_StarDustGuide = false;
    // 体力数据 
    public static ushort m_CurCrystalCount = 0;
    public static ushort m_MaxCrystalCount = 0;
    public static float m_CrystalCountdown = 0.0f;
    // 体力可以替换的道具列表
    public static List<LanternCrystalTradeInfo> m_CrystalTradeList = new List<LanternCrystalTradeInfo>();
    // 关卡中所有可以替换的辅助技能
    public static List<ushort> m_StageHelpPropList = new List<ushort>();
    // 区域信息 
    public static List<LanternInstanceZoneBriefInfo> m_InstanceZoneList = new List<LanternInstanceZoneBriefInfo>();
    // 选择的副本区域
    public static byte m_ChoosedZone = 0;
    public static byte m_ChoosedStage = 0;
    // 当前激活的关卡    
    public static byte m_NewActivedStage = 0;
    // 当前区域关卡数据
    public static LanternInstanceZoneCompleteInfo m_CurZoneInfo = null;
    public static LanternZoneStageCompleteInfo m_CurStageInfo = null;

    /// 迷宫副本 剧情内容
    // 剧情中的Npc信息
    public static List<byte> m_StroyNpcList = new List<byte>();
    // 剧情台词
    public static List<LanternStroyInfo> m_StroyLineList = new List<LanternStroyInfo>();

    /// 迷宫副本 关卡结算
    // 结果
    public static bool m_IsSuc = false;
    public static byte m_Star = 0;
    public static uint m_Exp = 0;
    public static List<LanternStageEndInfo> m_PlayerScore = new List<LanternStageEndInfo>();
    public static List<uint> m_NpcScore = new List<uint>();
    public static List<LanternTargetInfo> m_TargetInfo = new List<LanternTargetInfo>();
    public static List<RewardItemElem> m_RewardList = new List<RewardItemElem>();
    public static int m_Money = 0;
    public static bool m_HasEndStroy = false;

    // tmp
    public static LanternZoneWndParam m_TempParam = null;

    #region Serialize Data

    /// <summary>
    /// Every list field takes the message's own list reference rather than a copy, so a later Clear
    /// on these fields also empties the message's lists. m_StarDustGuide is set to true whatever
    /// the message holds. Rank and best zone or stage are not touched here; RefreshMyLanternRank
    /// sets those.
    /// </summary>
    public static void SerializeLanternData(GameMsg_S2C_GetLanternBaseInfoResult msg)
    {
        m_HasSync = true;
        // 区域相关
        m_StarCount = msg.m_StarCount;
        m_StarRewardList = msg.m_StarRewardList;
        // 星星技能数据
        m_StarDustName = msg.m_StarDustName;
        m_StarDustPicName = msg.m_StarDustPicName;
        m_StarDustDemanded = msg.m_StarDustDemanded;
        m_StarDustCount = msg.m_StarDustCount;
        m_StarDustStroy = msg.m_StarDustStroy;
        m_StarDustGuide = true;
        // 体力相关
        m_CurCrystalCount = msg.m_CurCrystalCount;
        m_MaxCrystalCount = msg.m_MaxCrystalCount;
        m_CrystalCountdown = msg.m_CrystalCountdown;
        m_CrystalTradeList = msg.m_CrystalTradeList;
        // 迷宫技能 
        m_StageHelpPropList = msg.m_StageHelpPropList;

        // 关卡列表
        m_InstanceZoneList = msg.m_InstanceZoneList;
    }

    /// <summary>
    /// When m_IsSuc is true, m_CurStageInfo and m_CurZoneInfo must both be set, or the stage
    /// updates throw NullReferenceException. On failure only the result fields and the zone
    /// activation change.
    /// </summary>
    public static void SerializeStageEndData(GameMsg_S2C_LanternStageEnd msg)
    {
        m_IsSuc = msg.m_IsSuc;
        m_Star = msg.m_StarCount;
        if(m_IsSuc)
        {
            // The current stage record takes this run's stars unconditionally, while the brief
            // record below keeps the best.
            m_CurStageInfo.m_StarGained = msg.m_StarCount;

            LanternZoneStageBriefInfo info = GetStageBriefInfoByIndex(m_CurStageInfo.m_StageIndex);
            if (info != null)
            {
                // Keeps the best result: a brief record with 2 stars stays at 2 after a 1-star run
                // and becomes 3 after a 3-star run.
                if (info.m_StarGained < msg.m_StarCount)
                {
                    info.m_StarGained = msg.m_StarCount;
                }
            }

            // If the reported stage equals the one just played, no new stage was unlocked, so
            // m_NewActivedStage is set to 0. That is the same value used on failure and after
            // clearing.
            if (msg.m_NewActivedStage != m_CurStageInfo.m_StageIndex)
            {
                m_NewActivedStage = msg.m_NewActivedStage;
                LanternZoneStageBriefInfo tmp = GetStageBriefInfoByIndex(m_NewActivedStage);
                if (tmp != null)
                {
                    tmp.m_IsActived = true;
                }
            }
            else
            {
                m_NewActivedStage = 0;
            }
            
        }
        else
        {
            m_NewActivedStage = 0;
        }
        m_Exp = msg.m_Exp;
        m_PlayerScore = msg.m_PlayerScore;
        m_NpcScore = msg.m_NpcScore;
        m_TargetInfo = msg.m_TargetInfo;
        // Replaced by the server's total, which AchieveStarReward compares against each reward's
        // requirement.
        m_StarCount = msg.m_TotalStarCount;
        m_RewardList = msg.m_RewardList;
        m_Money = msg.m_Money;
        m_HasEndStroy = msg.m_HasStroy;

        // Runs whether or not the stage succeeded. If no zone has the reported index, nothing
        // changes.
        LanternInstanceZoneBriefInfo zoneInfo = GetZoneBriefInfoByIndex(msg.m_NewActivedZone);
        if(zoneInfo != null)
        {
            zoneInfo.m_HasActivated = true;
        }

    }

    #endregion

    #region Clear Cache 
    // 退出游戏清除缓存
    public static void ClearLanternData()
    {
        // Lists are emptied in place rather than replaced. The two narrower clears at the end also
        // reset story and stage-end data.
        m_HasSync = false;
        // 总
        m_MyRank = 0;
        m_MyBestZone = 0;
        m_MyBestStage = 0;
        m_StarCount = 0;
        m_StarRewardList.Clear();
        m_StarDustName = string.Empty;
        m_StarDustPicName = string.Empty;
        m_StarDustDemanded = 0;
        m_StarDustCount = 0;
        m_StarDustStroy = false;
        m_StarDustGuide = false;
        // 体力
        m_CurCrystalCount = 0;
        m_MaxCrystalCount = 0;
        m_CrystalCountdown = 0.0f;
        m_CrystalTradeList.Clear();
        m_StageHelpPropList.Clear();
        // 区域
        m_InstanceZoneList.Clear();
        m_ChoosedZone = 0;
        m_ChoosedStage = 0;
        m_NewActivedStage = 0;
        // 关卡信息
        m_CurZoneInfo = null;
        m_CurStageInfo = null;

        // 清除副本和关卡相关数据
        ClearLanternStoryData();
        ClearLanternStageEndData();
    }
    
    // 退出关卡清除数据
    public static void ClearLanternStoryData()
    {
        m_StroyNpcList.Clear();
        m_StroyLineList.Clear();
    }

    /// <summary>
    /// m_Exp and m_NewActivedStage are not reset here and keep their last values until the next
    /// stage end.
    /// </summary>
    public static void ClearLanternStageEndData()
    {
        m_IsSuc = false;
        m_Star = 0;
        m_PlayerScore.Clear();
        m_NpcScore.Clear();
        m_TargetInfo.Clear();
        m_RewardList.Clear();
        m_Money = 0;
        m_HasEndStroy = false;
    }
    #endregion

    #region Refresh Data
    // 刷新排行榜
    public static void RefreshMyLanternRank(ushort rank, byte bestZone, byte bestStage)
    {
        m_MyRank = rank;
        m_MyBestZone = bestZone;
        m_MyBestStage = bestStage;
    }

    #region 领取奖励
    // 对领取星星的奖励排序
    private static int SortStarRewardList(LanternStarRewardInfo x, LanternStarRewardInfo y)
    {
        // Negative, zero or positive by the difference of reward indices, which sorts the list in
        // ascending index order.
        return (x.m_RewardIndex - y.m_RewardIndex);
    }

    // 得到当前需要领取的的星星奖励
    public static byte GetCurStarRewardIndex()
    {
        // Sorts m_StarRewardList in place, so its order stays changed afterwards. Returns the
        // lowest reward index not yet gained. Example: indices 3, 1, 2 with 1 gained sort to 1, 2,
        // 3 and return 2. Returns 0 when the list is empty or every reward is gained.
        byte tmp = 0;
        m_StarRewardList.Sort(SortStarRewardList);
        for (int i = 0; i < m_StarRewardList.Count; i++)
        {
            if (!m_StarRewardList[i].m_HasGained)
            {
                tmp = (byte)(m_StarRewardList[i].m_RewardIndex);
                break;  
            }
        }
        return tmp;
    }

    // 判断是否可以领取星星奖励
    public static bool AchieveStarReward()
    {
        // True as soon as one reward is both affordable and ungained. Example: with m_StarCount
        // 10, rewards needing 5 (gained) and 10 (not gained) give true.
        bool ret = false;
        foreach (LanternStarRewardInfo info in m_StarRewardList)
        {
            if (m_StarCount >= info.m_StarDemanded)
            {
                if (!info.m_HasGained)
                {
                    ret = true;
                    break;
                }
            }
        }
        return ret;
    }

    // 根据索引得到星星奖励信息
    public static LanternStarRewardInfo GetStarRewardInfoByIndex(byte index)
    {
        LanternStarRewardInfo info = null;
        foreach(LanternStarRewardInfo tmp in m_StarRewardList)
        {
            if (tmp.m_RewardIndex == index)
            {
                info = tmp;
                break;
            }
        }
        return info;
    }

    // 根据索引领取星星奖励
    public static void GetLanternStarRewardByIndex(byte index)
    {
        // Only flips the local flag on the first reward with a matching index; an unknown index
        // changes nothing.
        foreach(LanternStarRewardInfo info in m_StarRewardList)
        {
            if (info.m_RewardIndex == index)
            {
                info.m_HasGained = true;
                break;
            }
        }
    }
    #endregion

    /// 区域数据相关
    // 根据当前索引得到区域名称
    public static string GetZoneNameByIndex(byte index)
    {
        // Returns an empty string when no zone has the given index.
        string name = string.Empty;
        foreach(LanternInstanceZoneBriefInfo info in m_InstanceZoneList)
        {
            if(info.m_ZoneIndex == index)
            {
                name = info.m_ZoneName;
                break;
            }
        }
        return name;
    }

    // 根据当前索引列表区域信息
    public static LanternInstanceZoneBriefInfo GetZoneBriefInfoByIndex(byte index)
    {
        LanternInstanceZoneBriefInfo info = null;
        foreach(LanternInstanceZoneBriefInfo temp in m_InstanceZoneList)
        {
            if(temp.m_ZoneIndex == index)
            {
                info = temp;
                break;
            }
        }
        return info;
    }

    /// 本区域数据相关
    // 根据关卡索引得到关卡信息
    public static LanternZoneStageBriefInfo GetStageBriefInfoByIndex(byte index)
    {
        // Requires m_CurZoneInfo to be set. Returns null when no stage in the current zone
        // matches.
        LanternZoneStageBriefInfo info = null;
        foreach(LanternZoneStageBriefInfo tmp in m_CurZoneInfo.m_StageList)
        {
            if(tmp.m_StageIndex == index)
            {
                info = tmp;
                break;
            }
        }
        return info;
    }

    // 根据关卡索引判断当前列表中是否存在该关卡
    public static bool CheckLanternStageByIndex(byte index)
    {
        bool ret = false;
        foreach (LanternZoneStageBriefInfo info in m_CurZoneInfo.m_StageList)
        {
            if (info.m_StageIndex == index)
            {
                ret = true;
                break;
            }
        }
        return ret;  
    }

    // 得到分页数据List
    public static List<LanternZoneStagePageInfo> GetLanternStagePageList(int maxPerPage)
    {
        // Page count is the ceiling of count / maxPerPage: 7 stages at 3 per page gives 3 pages
        // holding stages 0-2, 3-5 and 6. A maxPerPage of 0 throws DivideByZeroException, and no
        // stages gives an empty list.
        List<LanternZoneStagePageInfo> list = new List<LanternZoneStagePageInfo>();

        int count = m_CurZoneInfo.m_StageList.Count ;
        int totalPage = (count % maxPerPage == 0 ? count / maxPerPage : count / maxPerPage + 1);
        for(int i = 0; i < totalPage; i++)
        {
            LanternZoneStagePageInfo tmp = new LanternZoneStagePageInfo();
            tmp.m_Page = i;

            // Null entries are skipped but still take a slot, so that page holds fewer stages.
            for (int j = i * maxPerPage; j < (i * maxPerPage + maxPerPage); j++)
            {
                if (j < count && m_CurZoneInfo.m_StageList[j] != null)
                {
                    // Stamps the page number onto each stage object, which
                    // GetCurZoneStagePageByIndex later reads, so this method must run first for
                    // those pages to be correct.
                    m_CurZoneInfo.m_StageList[j].m_Page = i;
                    tmp.m_PageStageList.Add(m_CurZoneInfo.m_StageList[j]);
                }
            }
            list.Add(tmp);
        }
        return list;
    }

    // 得到分页数据索引
    public static int GetCurZoneStagePageByIndex(byte index)
    {
        // Returns 0 both for page 0 and when the stage is not found or has not been paged yet.
        int tmp = 0;
        foreach(LanternZoneStageBriefInfo info in m_CurZoneInfo.m_StageList)
        {
            if(info.m_StageIndex == index)
            {
                tmp = info.m_Page;
                break;
            }
        }
        return tmp;
    }
    #endregion
}
