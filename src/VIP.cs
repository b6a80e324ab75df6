using System.Collections.Generic;


public class CVIPInfo
{
    public bool m_bValid = false;

    /// <summary>
    /// 玩家VIP等级
    /// </summary>
    public ushort m_nLevel;
    /// <summary>
    /// 玩家VIP经验
    /// </summary>
    public int m_nExp;
    /// <summary>
    /// VIP过期时间
    /// </summary>
    public uint m_nExpiredTime;
    /// <summary>
    /// 标记是否可领取VIP成长包
    /// </summary>
    public bool m_bCanGetGrowth = false;

    /// <summary>
    /// Reads a bool, ushort, int, uint and bool in that order, which must match the server message.
    /// Unlike MallGood.doDecode there is no null check on DataIn, and the result is always true.
    /// </summary>
    public bool DoDecode(NetReadBuffer DataIn)
    {
        m_bValid = DataIn.GetBool();
        m_nLevel = DataIn.GetUShort();
        m_nExp = DataIn.GetInt();
        m_nExpiredTime = DataIn.GetUInt();
        m_bCanGetGrowth = DataIn.GetBool();
        return true;
    }
}


public class CVIPPrivilegeInfo
{
    /// <summary>
    /// 玩家VIP等级
    /// </summary>
    public ushort m_nLevel;
    /// <summary>
    /// VIP经验加成
    /// </summary>
    public int m_nExp;
    /// <summary>
    /// 喊话飘带效果
    /// </summary>
    public bool m_bSpeakerFontEffe = false;
    /// <summary>
    /// 可踢人
    /// </summary>
    public bool m_bCanKickRoomPlayer;
    /// <summary>
    /// VIP专属状态面板
    /// </summary>
    public bool m_bExclusiveSelfInfoBoard;
    /// <summary>
    /// VIP专属房间动作
    /// </summary>
    public bool m_bExclusiveRoomAction;
    /// <summary>
    /// VIP特殊进场音效
    /// </summary>
    public bool m_bEnterRoomSoundEffe;
    /// <summary>
    /// VIP升级加速
    /// </summary>
    public byte m_nExpRateBonus;
    /// <summary>
    /// 角色VIP名字颜色
    /// </summary>
    public byte m_nRoleNameColor;
    /// <summary>
    /// 进场特效
    /// </summary>
    public string m_strEnterRoomViewEffe = string.Empty;
    /// <summary>
    /// 物品赠送
    /// </summary>
    public List<RewardItemElem> m_listItem = new List<RewardItemElem>();
    /// <summary>
    /// 赠送魅力
    /// </summary>
    public int m_nMoney;
    /// <summary>
    /// vip高级用户上线公告
    /// </summary>
    public bool m_bVIPOnlineAnnounce;
    /// <summary>
    /// 启动好友上线播报
    /// </summary>
    public ushort m_nMaxFriendCount;
    /// <summary>
    /// 黑名单人数上限
    /// </summary>
    public ushort m_nBlackMaxCount;

    public bool DoDecode(NetReadBuffer DataIn)
    {
        // The field order must match the server message exactly. Every later read, including the
        // reward count, depends on the earlier reads consuming the right number of bytes.
        m_nLevel = DataIn.GetUShort();
        m_nExp = DataIn.GetInt();
        m_bSpeakerFontEffe = DataIn.GetBool();
        m_bCanKickRoomPlayer = DataIn.GetBool();
        m_bExclusiveSelfInfoBoard = DataIn.GetBool();
        m_bExclusiveRoomAction = DataIn.GetBool();
        m_bEnterRoomSoundEffe = DataIn.GetBool();
        m_nExpRateBonus = DataIn.GetByte();
        m_nRoleNameColor = DataIn.GetByte();
        m_strEnterRoomViewEffe = DataIn.GetPerfixString();

        // Cleared first, so decoding the same object again replaces the reward list instead of
        // appending to it.
        m_listItem.Clear();
        // A ushort count comes before the items. A count of 0 leaves the list empty, and reading
        // goes straight on to m_nMoney.
        ushort nCount = DataIn.GetUShort();
        for (ushort i = 0; i < nCount; ++i)
        {
            RewardItemElem aItem = new RewardItemElem();
            // Each item must consume exactly its own bytes, because m_nMoney and the remaining
            // fields are read straight after the last item.
            aItem.doDecode(DataIn);
            m_listItem.Add(aItem);
        }
        m_nMoney = DataIn.GetInt();

        m_bVIPOnlineAnnounce = DataIn.GetBool();

        m_nMaxFriendCount = DataIn.GetUShort();

        m_nBlackMaxCount = DataIn.GetUShort();

        return true;
    }
}
