/*
 * Achievement messages between client and server. A request is built by setting its public fields
 * and calling doEncode. A server reply comes from that class's CreateMsg and is filled by
 * doDecode, which reads fields in a fixed order. A list reply becomes one AchieveItemInfo per
 * record. A reward request carries one achievement ID, and its result returns an ID with a status
 * byte.
 */
using System.Collections.Generic;

// 成就记录数据持久化
public class AchieveItemInfo
{
    public ushort	m_nID;
    public uint		m_nCompleteTime;	// 成就达成时间
    public uint		m_nItemTotalCondition;		// 成就对应条件总值
    public uint		m_nItemCompleteCondition;	// 成就对应当前达成条件的值
    public byte		m_nStat;			// 成就状态 0未达成、1达成未领取、2达成已领取
};

/// <summary>
/// Holds achievement records in four category lists plus a combined list. All lists start empty and
/// both counters start at zero.
/// </summary>
public class AchieveListInfo
{
    public List<AchieveItemInfo> m_ListGrow = new List<AchieveItemInfo>();
    public List<AchieveItemInfo> m_ListTech = new List<AchieveItemInfo>();
    public List<AchieveItemInfo> m_ListSocial = new List<AchieveItemInfo>();
    public List<AchieveItemInfo> m_ListOther = new List<AchieveItemInfo>();
    public List<AchieveItemInfo> m_ListTotal = new List<AchieveItemInfo>();
    public ushort m_nTotalCount = 0;	// 当前成就达成总量
    public uint m_nTotalScore = 0;		// 当前成就达成总积分
};

public class GameMsg_C2S_GetAchieveList : GameMsgBase
{
    public GameMsg_C2S_GetAchieveList()
        : base((ushort)GameMsgType.GM_GET_ACHIEVE_LIST)
    {
    }

    /// <summary>
    /// The request has no payload beyond the message type given to the base constructor.
    /// </summary>
    public override bool doEncode(NetWriteBuffer DataOut)
    {
        return true;
    }
};

public class GameMsg_C2S_GetAchieveReward : GameMsgBase
{
    public ushort m_nAchieveID = 0;
    public GameMsg_C2S_GetAchieveReward()
        : base((ushort)GameMsgType.GM_GET_ACHIEVE_REWARD)
    {
    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        // The ID goes out as a two-byte unsigned value, so IDs range from 0 to 65535.
        DataOut.PutUShort(m_nAchieveID);
        return true;
    }
};

public class GameMsg_S2C_GetAchieveRewardResult : GameMsgBase
{
    public ushort m_nAchieveID;
    public byte m_nRes;	// 是否成功领取成就奖励,为1失败

    public GameMsg_S2C_GetAchieveRewardResult() : base((ushort)GameMsgType.GM_GET_ACHIEVE_REWARD_RESULT) { }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_GetAchieveRewardResult();
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        // Fields must be read in the same order and widths the server writes them: a two-byte ID,
        // then one result byte.
        m_nAchieveID = DataIn.GetUShort();
        m_nRes = DataIn.GetByte();
        return true;
    }
};

// 类消息：对应Client类型AchieveItem
public class GameMsg_S2C_AchievementCompleted : GameMsgBase
{
    public ushort m_nID;		// 成就ID
    public uint m_nCompleteTime;	// 成就完成时间

    public GameMsg_S2C_AchievementCompleted() : base((ushort)GameMsgType.GM_ACHIEVEMENT_COMPLETED) { }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        m_nID = DataIn.GetUShort();
        m_nCompleteTime = DataIn.GetUInt();

        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_AchievementCompleted();
    }
};

public class GameMsg_S2C_GetAchieveList : GameMsgBase
{
    public List<AchieveItemInfo> m_AchieveList = new List<AchieveItemInfo>();	// 成就所有信息	

    public GameMsg_S2C_GetAchieveList() : base((ushort)GameMsgType.GM_GET_ACHIEVE_LIST_RESULT) { }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        if (m_AchieveList != null)
        {
            // The count prefix is a ushort, so one reply holds at most 65535 records. A count of
            // zero leaves the list as it was.
            ushort nListSize = DataIn.GetUShort();
            for (int i = 0; i < nListSize; ++i)
            {
                AchieveItemInfo achieveItemInfo = new AchieveItemInfo();
                if (achieveItemInfo != null)
                {
                    // Each record is read as ID, completion time, current condition value and
                    // state byte. The total condition is not read here and stays 0.
                    achieveItemInfo.m_nID = DataIn.GetUShort();
                    achieveItemInfo.m_nCompleteTime = DataIn.GetUInt();
                    achieveItemInfo.m_nItemCompleteCondition = DataIn.GetUInt();
                    achieveItemInfo.m_nStat = DataIn.GetByte();
                }
                // Records are appended without clearing first, so decoding twice into the same
                // instance would list entries twice.
                m_AchieveList.Add(achieveItemInfo);
            }
        }
        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_GetAchieveList();
    }
}
