/*
 * Defines the quest messages. Client requests encode quest IDs and reward choices into a
 * NetWriteBuffer. Server replies use doDecode to fill QuestInfo and QuestTargetSend objects from a
 * NetReadBuffer. Every decoder reads fields strictly in wire order, so moving one Get call
 * misaligns every field after it. Each server message has a static CreateMsg factory that returns
 * a blank instance for doDecode to fill. Target records use one layout wherever they appear: a
 * byte type, a ushort item, a uint required count and a uint completed count.
 */
using System;
using System.Collections.Generic;

public class QuestTargetSend
{
    public byte m_ntype;      //目标类型
    public UInt16 m_nItem;    //目标ID
    public UInt32 m_nRequireCount;  //目标要求数
    public UInt32 m_nCompleteCount; //目标已完成数

    public QuestTargetSend()
    {
    }
};
public class QuestReward
{
    public Int16 m_nItemID;        //物品ID
    public Int16 m_nCount;         //数量
    public Int32 m_nItemValdeTime; //有效时间 -1为永久有效 0为领取后马上保存到背包 其他为有效时间（小时）

    public QuestReward()
    {
    }
};
//服务器发送任务相关数据
//---------------------
public class CQuestState
{
    public UInt16 m_nID; //服务器条件Quest id
    public byte m_nState;  //服务器条件quest state
    public CQuestState()
    {

    }
};

public class GameMsg_C2S_GetQuestList : GameMsgBase
{
    public GameMsg_C2S_GetQuestList()
        : base((int)GameMsgType.MSG_GetQuestList)
    {
    }

    /// <summary>
    /// Writes nothing and reports success, so this request carries no body of its own beyond what
    /// the base class adds for its message type.
    /// </summary>
    public override bool doEncode(NetWriteBuffer DataOut)
    {
        return true;
    }
}

public class GameMsg_C2S_AcceptQuest : GameMsgBase
{
    public GameMsg_C2S_AcceptQuest()
        : base((int)GameMsgType.MSG_AcceptQuest)
    {
    }
    public UInt16 m_nQuestID;

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        // The quest ID is the whole body, sent as a ushort.
        DataOut.PutUShort(m_nQuestID);
        return true;
    }

}

public class GameMsg_C2S_GetReward : GameMsgBase
{
    public GameMsg_C2S_GetReward()
        : base((int)GameMsgType.MSG_GetQuestReward)
    {
    }
    public UInt16 m_nQuestID;
    public UInt16 m_nChoiceItem;

    /// <summary>
    /// Quest ID first, then the chosen reward, both as ushorts; the receiver must read them in this
    /// same order.
    /// </summary>
    public override bool doEncode(NetWriteBuffer DataOut)
    {
        DataOut.PutUShort(m_nQuestID);
        DataOut.PutUShort(m_nChoiceItem);
        return true;
    }
}

public class GameMsg_C2S_HasReadQuest : GameMsgBase
{
    public GameMsg_C2S_HasReadQuest()
        : base((int)GameMsgType.MSG_C2S_HasReadQuest)
    {
    }
    public UInt16 m_nQuestID;

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        // Sends only the quest ID as a ushort.
        DataOut.PutUShort(m_nQuestID);
        return true;
    }
}


//-----------------------------下发message
public class QuestInfo
{
    public UInt16 m_nQuestID;             //任务ID
    public byte m_nType;                  //种类
    public string m_strName;               //任务名
    public byte m_nState;                 //任务状态
    public string m_strDes;                //描述
    public byte m_nTargetCount;           //目标数量
    /// <summary>
    /// The fresher quest list decoder still reads this uint from the wire, so it must be consumed
    /// even though its value is ignored.
    /// </summary>
    public UInt32 m_nMoney;               //现在没用了
    public UInt32 m_nExp;                 //经验
    public byte m_nRewardCount;           //奖励数量
    public byte m_nChioceCount;           //选择奖励数量
    /// <summary>
    /// All three lists are created with the object, so decoders can Add to them directly without a
    /// null check.
    /// </summary>
    public List<QuestTargetSend> m_listTarget = new List<QuestTargetSend>();
        //目标列表
    public List<QuestReward> m_listReward = new List<QuestReward>();             //奖励列表
    public List<QuestReward> m_listChioce = new List<QuestReward>();             //选择奖励列表

    public QuestInfo()
    {

    }
}

public class GameMsg_S2C_GetQuestList : GameMsgBase
{
    public UInt16 m_nCount;
    public List<QuestInfo> m_questList = new List<QuestInfo>();
    public GameMsg_S2C_GetQuestList()
        : base((int)GameMsgType.MSG_SendQuestList)
    {

    }

    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_GetQuestList();
    }

    /// <summary>
    /// Clears the previous list first, so a reused instance holds only this reply's quests instead
    /// of appending to old ones. This reply carries only ID, state and targets for each quest, so
    /// the name, type, description, exp and reward fields of each QuestInfo stay at their defaults.
    /// For example, count 2 with quest A having target count 1 and quest B having 0 reads a ushort
    /// 2, then A's ID, state, 1 and one target record, then B's ID, state and 0. A null buffer
    /// skips decoding and still returns true.
    /// </summary>
    public override bool doDecode(NetReadBuffer DataIn)
    {
        if (null != DataIn)
        {
            if(null != m_questList)
            {
                m_questList.Clear();
            }
            m_nCount = DataIn.GetUShort();
            for (int i = 0; i < m_nCount; i++)
            {
                QuestInfo info = new QuestInfo();
                if (null != info)
                {
                    info.m_nQuestID = DataIn.GetUShort();
                    info.m_nState = DataIn.GetByte();
                    info.m_nTargetCount = DataIn.GetByte();
                    // The target count is a byte here, so one quest in this reply holds at most
                    // 255 targets.
                    for (int j = 0; j < info.m_nTargetCount; j++)
                    {
                        byte type = 0;
                        type = DataIn.GetByte();

                        UInt16 itemid = 0;
                        itemid = DataIn.GetUShort();

                        UInt32 reqCount = 0;
                        reqCount = DataIn.GetUInt();

                        UInt32 comCount = 0;
                        comCount = DataIn.GetUInt();

                        QuestTargetSend target = new QuestTargetSend();
                        if (null != target)
                        {
                            target.m_ntype = type;
                            target.m_nItem = itemid;
                            target.m_nRequireCount = reqCount;
                            target.m_nCompleteCount = comCount;
                            info.m_listTarget.Add(target);
                        }
                    }

                    m_questList.Add(info);
                }
            }
        }

        return true;
    }
}

public class GameMsg_S2C_AcceptQuestResult : GameMsgBase
{
    public UInt16 m_nQuestID;
    public byte m_nResult;
    public byte m_nState;
    public List<QuestTargetSend> m_listTarget = new List<QuestTargetSend>();
    //目标列表 
    public GameMsg_S2C_AcceptQuestResult()
        : base((int)GameMsgType.MSG_AcceptQuestResult)
    {
        
    }

    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_AcceptQuestResult();
    }

    /// <summary>
    /// Clears the targets before reading, so a reused message holds only this reply's targets.
    /// Layout: quest ID, a result byte, a state byte, then a ushort target count. The count is a
    /// ushort, unlike the byte used in the quest list. The result and state are stored raw and not
    /// interpreted here.
    /// </summary>
    public override bool doDecode(NetReadBuffer DataIn)
    {
        if (null != m_listTarget)
        {
            m_listTarget.Clear();
        }

        if (null != DataIn)
        {
            m_nQuestID = DataIn.GetUShort();
            m_nResult = DataIn.GetByte();
            m_nState = DataIn.GetByte();

            UInt16 nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; i++)
            {
                QuestTargetSend target = new QuestTargetSend();
                if (null != target)
                {
                    target.m_ntype = DataIn.GetByte();
                    target.m_nItem = DataIn.GetUShort();
                    target.m_nRequireCount = DataIn.GetUInt();
                    target.m_nCompleteCount = DataIn.GetUInt();
                    
                }
                m_listTarget.Add(target);
            }
            


        }

        return true;
    }

}

public class GameMsg_S2C_GetQuestRewardResult : GameMsgBase
{
    public UInt16 m_nQuestID;
    public byte m_nResult;
    public string m_str;

    public GameMsg_S2C_GetQuestRewardResult()
        : base((int)GameMsgType.MSG_SEND_QUEST_REWARD_RESTULT)
    {
        
    }

    /// <summary>
    /// Reads the quest ID, a result byte and a prefixed string; a null buffer leaves the earlier
    /// values untouched and still returns true.
    /// </summary>
    public override bool doDecode(NetReadBuffer DataIn)
    {
        if (null != DataIn)
        {
            m_nQuestID = DataIn.GetUShort();
            m_nResult = DataIn.GetByte();
            m_str = DataIn.GetPerfixString();
        }
        return true;
    }

    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_GetQuestRewardResult();
    }

}

public class GameMsg_S2C_QuestStateChange : GameMsgBase
{
    public UInt16 m_nQuestID;
    public byte m_nState;
    public List<QuestTargetSend> m_QuestTargetSend = new List<QuestTargetSend>();
    public GameMsg_S2C_QuestStateChange()
        : base((int)GameMsgType.MSG_QUEST_QUEST_STATE_CHANGE)
    {
        
    }

    /// <summary>
    /// Reads the quest ID, the new state, a ushort count and that many target records, appending
    /// each one to m_QuestTargetSend.
    /// </summary>
    public override bool doDecode(NetReadBuffer DataIn)
    {
        m_nQuestID = DataIn.GetUShort();
        m_nState = DataIn.GetByte();
        UInt16 nCount = DataIn.GetUShort();
        for (int i = 0; i < nCount;++i)
        {
            QuestTargetSend target = new QuestTargetSend();
            if (null != target)
            {
                target.m_ntype = DataIn.GetByte();
                target.m_nItem = DataIn.GetUShort();
                target.m_nRequireCount = DataIn.GetUInt();
                target.m_nCompleteCount = DataIn.GetUInt();

            }
            m_QuestTargetSend.Add(target);
        }
        return true;
    }

    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_QuestStateChange();
    }
}

public class GameMsg_S2C_SendQuestStaticBinData : GameMsgBase
{
    public GameMsg_S2C_SendQuestStaticBinData()
        : base((int)GameMsgType.MSG_SEND_CLIENT_STATIC_BIN_DATA)
    {

    }

    public byte[] m_szBinData;

    /// <summary>
    /// Stores one byte block from GetFixLenBytes without parsing it; interpreting m_szBinData is
    /// left to whoever reads the field.
    /// </summary>
    public override bool doDecode(NetReadBuffer DataIn)
    {
        m_szBinData = DataIn.GetFixLenBytes();
        return true;
    }

    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_SendQuestStaticBinData();
    }
}

public class GameMsg_S2C_SendQuestNewStaticBinData : GameMsgBase
{
    public GameMsg_S2C_SendQuestNewStaticBinData()
        : base((int)GameMsgType.MSG_SEND_NEW_CLIENT_STATIC_QUEST_DATA)
    {

    }

    public byte[] m_szBinData;

    /// <summary>
    /// Decodes the same way as the static data message above; only the message type differs, so the
    /// two blocks are told apart by type alone.
    /// </summary>
    public override bool doDecode(NetReadBuffer DataIn)
    {
        m_szBinData = DataIn.GetFixLenBytes();
        return true;
    }

    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_SendQuestNewStaticBinData();
    }
}

public class GameMsg_C2S_ClientCompleteQuest : GameMsgBase
{
    public UInt16 m_QuestID;

    public UInt16 m_Param1 = 0;
    public UInt16 m_Param2 = 0;

    public Quest_Complete_Type m_QuestType = Quest_Complete_Type.Music_Complete_None;

    public GameMsg_C2S_ClientCompleteQuest()
        : base((int)GameMsgType.MSG_C2S_CLIENT_COMPLETE_QUEST)
    {
    }

    /// <summary>
    /// Writes four ushorts in this order: quest ID, completion type, first parameter, second
    /// parameter. The enum is narrowed to UInt16, so its value must fit in 0–65535 to arrive
    /// intact. Fields left unset go out as 0, and the type as Music_Complete_None.
    /// </summary>
    public override bool doEncode(NetWriteBuffer DataOut)
    {
        DataOut.PutUShort(m_QuestID);
        DataOut.PutUShort((UInt16)m_QuestType);
        DataOut.PutUShort(m_Param1);
        DataOut.PutUShort(m_Param2);
        return true;
    }

    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_C2S_ClientCompleteQuest();
    }
}

public class GameMsg_S2C_AutoPushQuest : GameMsgBase
{
    public UInt16 m_nNewQuestCount;

    public GameMsg_S2C_AutoPushQuest()
        : base((int)GameMsgType.MSG_S2C_AUTOPUSHQUEST)
    {
        
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        // Only a ushort count of newly pushed quests; the quests themselves are not part of this
        // message.
        m_nNewQuestCount = DataIn.GetUShort();
        return true;
    }

    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_AutoPushQuest();
    }

}

// 未领奖的任务列表
public class GameMsg_S2C_UnRewardQuest : GameMsgBase
{
    public UInt16 m_nQuestCount;

    public List<UInt16> idList = new List<UInt16>();
    public GameMsg_S2C_UnRewardQuest()
        :base((int)GameMsgType.MSG_SEND_UNREWARD_QUEST)
    {
    }

    /// <summary>
    /// Reads a ushort count, then that many ushort quest IDs into idList. For example, count 3
    /// followed by 5, 9 and 12 leaves m_nQuestCount at 3 and adds 5, 9 and 12 to idList in that
    /// order.
    /// </summary>
    override public bool doDecode(NetReadBuffer DataIn)
    {
        m_nQuestCount = DataIn.GetUShort();

        for ( UInt16 i = 0; i < m_nQuestCount; i++ )
        {
            UInt16 id = DataIn.GetUShort();
            idList.Add(id);
        }

        return true;
    }
    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_UnRewardQuest();
    }
}

/// <summary>
/// 请求新手任务
/// </summary>
public class GameMsg_C2S_SendFresherQuest : GameMsgBase
{
    /// <summary>
    /// Passes the message type as a literal number instead of a GameMsgType member, and adds no
    /// fields.
    /// </summary>
    public GameMsg_C2S_SendFresherQuest()
        : base(1550)
    {
    }
}

/// <summary>
/// 领取新手任务奖励
/// </summary>
public class GameMsg_C2S_GetFresherQuestReward : GameMsgBase
{
    public ushort m_nQuestID;

    public GameMsg_C2S_GetFresherQuestReward()
        : base(1555)
    {
    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        // Sends only the quest ID as a ushort.
        DataOut.PutUShort(m_nQuestID);
        return true;
    }
}

public class GameMsg_S2C_GetFresherQuestRewardSuc : GameMsgBase
{
    public ushort m_nQuestID;

    public GameMsg_S2C_GetFresherQuestRewardSuc()
        : base((int)GameMsgType.MSG_S2C_GetFresherQuestRewardSuc)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        m_nQuestID = DataIn.GetUShort();
        return true;
    }

    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_GetFresherQuestRewardSuc();
    }
}

public class GameMsg_S2C_GetFresherQuestRewardFail : GameMsgBase
{
    public string m_strError = string.Empty;

    public GameMsg_S2C_GetFresherQuestRewardFail()
        : base((int)GameMsgType.MSG_S2C_GetFresherQuestRewardFail)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        m_strError = DataIn.GetPerfixString();
        return true;
    }

    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_GetFresherQuestRewardFail();
    }
}

/// <summary>
/// 新手任务进度和状态变化
/// </summary>
public class GameMsg_S2C_UnRewardFresherQuest : GameMsgBase
{
    public ushort m_nQuestID;
    public int nCompleteCount;
    public byte m_nQuestState;

    public GameMsg_S2C_UnRewardFresherQuest()
        : base((int)GameMsgType.OP_NotifyUnRewardFresherQuest)
    {
    }

    /// <summary>
    /// Reads the quest ID, then a signed int complete count, then the state byte; the int sits
    /// between the other two, so the state must be read last.
    /// </summary>
    public override bool doDecode(NetReadBuffer DataIn)
    {
        m_nQuestID = DataIn.GetUShort();
        nCompleteCount = DataIn.GetInt();
        m_nQuestState = DataIn.GetByte();
        return true;
    }

    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_UnRewardFresherQuest();
    }
}


//新手任务列表
public class GameMsg_S2C_SendFresherQuest : GameMsgBase
{
    public bool m_bIsOpen;
    public string m_strError = string.Empty;
    public UInt16 m_bCurrentQuestID;
    public List<QuestInfo> m_questList = new List<QuestInfo>();
    public List<CFresherQuestDoc> mListQuestDoc = new List<CFresherQuestDoc>();

    public GameMsg_S2C_SendFresherQuest()
        : base((int)GameMsgType.OP_GetFresherQuestRes)
    {
    }

    /// <summary>
    /// Each quest: ID, type, name, state, description, byte target count and the targets, money,
    /// exp. Then the quest docs.
    /// </summary>
    public override bool doDecode(NetReadBuffer DataIn)
    {
        // The header comes before the quest list: an open flag, an error string and the current
        // quest ID.
        m_bIsOpen = DataIn.GetBool();
        m_strError = DataIn.GetPerfixString();
        m_bCurrentQuestID = DataIn.GetUShort();
        ushort nCount = DataIn.GetUShort();
        for (int i = 0; i < nCount; i++)
        {
            QuestInfo info = new QuestInfo();
            info.m_nQuestID = DataIn.GetUShort();
            info.m_nType = DataIn.GetByte();
            info.m_strName = DataIn.GetPerfixString();
            info.m_nState = DataIn.GetByte();
            info.m_strDes = DataIn.GetPerfixString();
            // The target count here is a byte, as in the plain quest list, not the ushort used by
            // the accept and state-change replies.
            info.m_nTargetCount = DataIn.GetByte();
            for (int j = 0; j < info.m_nTargetCount; j++)
            {
                QuestTargetSend target = new QuestTargetSend();
                target.m_ntype = DataIn.GetByte();
                target.m_nItem = DataIn.GetUShort();
                target.m_nRequireCount = DataIn.GetUInt();
                target.m_nCompleteCount = DataIn.GetUInt();
                info.m_listTarget.Add(target);
            }
            // Money and exp follow the targets, so they can only be read after every target of
            // this quest.
            info.m_nMoney = DataIn.GetUInt();
            info.m_nExp = DataIn.GetUInt();
            m_questList.Add(info);
        }
        // Reuses the count variable for the doc list. Each CFresherQuestDoc reads its own fields
        // from the same buffer, so the docs can only be decoded after all the quests.
        nCount = DataIn.GetUShort();
        for (int i = 0; i < nCount; i++)
        {
            CFresherQuestDoc doc = new CFresherQuestDoc();
            doc.doDecode(DataIn);
            mListQuestDoc.Add(doc);
        }
        return true;
    }

    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_SendFresherQuest();
    }
}
