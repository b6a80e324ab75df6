/*
 * Keeps one cached record per VIP level in a single shared instance, ordered by level. Serialize
 * rebuilds the cache from a server list holding only level and status. The two RefreshVIPItem
 * overloads then fill in the required level and rewards, or update the status, of a level that
 * must already exist. GetUCVIPInfo reads a record back by level.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Logic info class for every unity VIP item
/// </summary>
public class UCVIPInfo
{
    public int mLevel;                    // VIP等级
    public UCVIPRewardStatus mStatus;    // VIP礼包领取状态
    public int mLowLevel;                 // VIP所需等级
    public List<RewardItemElem> mRewardItems;      // 礼包所含物品

}

public class UCVIPData
{
    /// <summary>
    /// 当前玩家的VIP等级(玩家自己解析礼包内部奖励也会修改等级状态)
    /// </summary>
    /// <value>The UC VIP level.</value>
    private int uCVIPLevel;
    public int UCVIPLevel { get { return uCVIPLevel; } set { uCVIPLevel = value; } }
    /// <summary>
    /// VIP信息数据，服务器下发，玩家cache
    /// </summary>
    private SortedDictionary<int, UCVIPInfo> mUCVIPCacheDic = new SortedDictionary<int, UCVIPInfo>();
    public SortedDictionary<int, UCVIPInfo> UCVIPCacheDic { get { return mUCVIPCacheDic; } }
    
    
    private static UCVIPData instance = null;

    private UCVIPData()
    {
    }

    /// <summary>
    /// Created lazily on the first call and reused afterwards.
    /// </summary>
    public static UCVIPData getInstance()
    {
        if (instance == null)
        {
            instance = new UCVIPData();
        }

        return instance;
    }

    /// <summary>
    /// 解析服务器下发的UCVIP列表
    /// </summary>
    /// <param name="list">List.</param>
    public void Serialize(List<UCVIPInfoMsg> list)
    {
        // Every call replaces the whole cache. The mLowLevel and mRewardItems of new records stay
        // 0 and null until the first RefreshVIPItem overload runs for that level.
        mUCVIPCacheDic.Clear();
        foreach (UCVIPInfoMsg msg in list)
        {
            UCVIPInfo info = new UCVIPInfo();
            info.mLevel = msg.mLevel;
            info.mStatus = (UCVIPRewardStatus)msg.mStatus;

            // If the list repeats a level, the later entry replaces the earlier one.
            if (mUCVIPCacheDic.ContainsKey(info.mLevel))
            {
                mUCVIPCacheDic.Remove(info.mLevel);
            }
            mUCVIPCacheDic.Add(info.mLevel, info);
        }
    }

    /// <summary>
    /// 刷新UCVIP中的整个item
    /// </summary>
    /// <param name="level">等级</param>
    /// <param name="lowLevel">可以领取的最低等级</param>
    /// <param name="rewardList">奖励列表</param>
    public void RefreshVIPItem(int level ,int lowLevel ,List<RewardItemElem> rewardList)
    {
        // An unknown level only logs an error, so records cannot be created here.
        if (mUCVIPCacheDic.ContainsKey(level))
        {
            UCVIPInfo info = mUCVIPCacheDic[level];
            if (info != null)
            {
                info.mLowLevel = lowLevel;
                // Stores the caller's list itself, so later changes to that list show up in the
                // cache.
                info.mRewardItems = rewardList;
            }else{
                Debug.LogError("UCVIPInfo data can not be null,level=" + level);
            }
        }else{
            Debug.LogError("RefreshUCVIP failed 1.Can not find level="+level);
        }
    }

    /// <summary>
    /// 刷新UCVIP中状态
    /// </summary>
    /// <param name="level">等级</param>
    /// <param name="status">状态</param>
    public void RefreshVIPItem(int level, UCVIPRewardStatus status)
    {
        if (mUCVIPCacheDic.ContainsKey(level))
        {
            UCVIPInfo info = mUCVIPCacheDic[level];
            if (info != null)
            {
                info.mStatus = status;
            }else{
                Debug.LogError("UCVIPInfo data can not be null,level=" + level);
            }
        }else{
            Debug.LogError("RefreshUCVIP failed 2.Can not find level="+level);
        }
    }

    /// <summary>
    /// 根据等级获取Cache
    /// </summary>
    /// <returns>The UCVIP info.</returns>
    /// <param name="level">Level.</param>
    public UCVIPInfo GetUCVIPInfo(int level)
    {
        // Returns null for any level that Serialize did not supply.
        if (mUCVIPCacheDic.ContainsKey(level))
        {
            return mUCVIPCacheDic[level];
        }
        return null;
    }

}
