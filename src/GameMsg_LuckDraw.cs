/*
 * Defines the lucky-draw and lucky-exchange messages: small C2S requests that write their fields
 * in a fixed order, and S2C replies that read fields in the order the server writes them. Each S2C
 * class has a static CreateMsg factory that returns a fresh instance, so every decode starts from
 * empty lists. Draw replies hold RewardItem entries, each an index followed by a RewardItemElem
 * decoded in place, and the sync reply holds LuckDrawItem entries. A draw request pairs a version
 * with a count, and the sync reply's version decides whether the rest of its payload is present.
 */
using System;
using System.Collections.Generic;
////////////////////////////////////// 幸运抽奖相关 ////////////////////////////////////
// 获取幸运抽奖信息
public class GameMsg_C2S_SyncLuckDraw : GameMsgBase
{
    public GameMsg_C2S_SyncLuckDraw()
        : base(1381)
    {
    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        // The sync request has no body; the message ID alone identifies it.
        return true;
    }
}

// 获取幸运抽奖信息 | S2C
public class GameMsg_S2C_SyncLuckDrawRes : GameMsgBase
{
    public Int16 m_LuckDrawVer = 0;         // 幸运抽奖版本
    public byte m_FreeChance = 0;           // 剩余免费次数
    public UInt16 m_CardId = 0;             // 抽卡时需要道具ID
    public UInt16 m_CardCount = 0;          // 抽卡时需要道具数量
    public UInt16 m_CoinId = 0;             // 抽卡时需要货币ID（金币）
    public UInt16 m_CoinCount = 0;          // 抽卡时需要货币ID（赠点）
    public List<LuckDrawItem> m_LuckDrawList = new List<LuckDrawItem>();
    public GameMsg_S2C_SyncLuckDrawRes()
        : base((int)GameMsgType.MSG_S2C_SyncLuckDrawRes)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        m_LuckDrawVer = DataIn.GetShort();
        m_FreeChance = DataIn.GetByte();
        // A negative version stops decoding after the free-chance byte, so the card, coin and list
        // fields keep their defaults of zero and an empty list. With version 3 the full block
        // follows; with -1 nothing more is read.
        if (m_LuckDrawVer >= 0)
        {
            m_CardId = DataIn.GetUShort();
            m_CardCount = DataIn.GetUShort();
            m_CoinId = DataIn.GetUShort();
            m_CoinCount = DataIn.GetUShort();
            // The count is a ushort, so there are at most 65535 items. Each LuckDrawItem reads its
            // own bytes, so the loop must run exactly count times to keep the buffer aligned.
            UInt16 cout = DataIn.GetUShort();
            for (int i = 0; i < cout; i++)
            {
                LuckDrawItem drawItem = new LuckDrawItem();
                drawItem.doDecode(DataIn);
                m_LuckDrawList.Add(drawItem);
            }
        }
        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_SyncLuckDrawRes();
    }
}

// 获取幸运兑换信息
public class GameMsg_C2S_SyncLuckExchange : GameMsgBase
{
    public GameMsg_C2S_SyncLuckExchange()
        : base(1386)
    {
    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        return true;
    }
}

// 获取幸运兑换信息 | S2C
public class GameMsg_S2C_SyncLuckExchangeRes : GameMsgBase
{
    public UInt16 m_ExchangeId = 0;  // 兑换道具的ID（兑换物品时需要的图标ID）
    public List<LuckExchangeItem> m_LuckExchangeList = new List<LuckExchangeItem>();  // 兑换列表
    public GameMsg_S2C_SyncLuckExchangeRes()
        : base((int)GameMsgType.MSG_S2C_SyncLuckExchangeRes)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        m_ExchangeId = DataIn.GetUShort();
        UInt16 cout = DataIn.GetUShort();
        for (int i = 0; i < cout; i++)
        {
            LuckExchangeItem item = new LuckExchangeItem();
            // The list position is stored on each item before its own fields are decoded, so the
            // first entry gets 0 and the third gets 2.
            item.m_ItemIndex = i;
            item.doDecode(DataIn);
            m_LuckExchangeList.Add(item);
        }
        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_SyncLuckExchangeRes();
    }
}

// 幸运抽奖 | C2S 
public class GameMsg_C2S_DoLuckDraw : GameMsgBase
{
    public Int16 m_CurVersion = 0;  // 当前版本
    public Int16 m_LuckCounts = 0;  // 抽取次数

    public GameMsg_C2S_DoLuckDraw()
        : base(1383)
    {
    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        // Version is written first, then the draw count, both as signed 16-bit values.
        DataOut.PutShort(m_CurVersion);
        DataOut.PutShort(m_LuckCounts);
        return true;
    }
}

// 奖池物品项
public class RewardItem
{
    public int m_RewardIndex;         // 道具索引位置 | 在界面上显示的位置 或 物品在列表里的Index 从0 开始
    public RewardItemElem m_Reward;  // 道具信息

    public RewardItem()
    {
    }

    public void doDecode(NetReadBuffer DataIn)
    {
        // The index is a full int read before the reward element, and RewardItemElem then reads
        // its own fields from the same buffer.
        m_RewardIndex = DataIn.GetInt();
        m_Reward = new RewardItemElem();
        m_Reward.doDecode(DataIn);
    }
}

// 幸运抽奖成功 | S2C
public class GameMsg_S2C_DoLuckDrawSuc : GameMsgBase
{
    public byte m_FreeChance = 0;   // 剩余幸运抽奖次数
    public List<RewardItem> m_listRewardItems = new List<RewardItem>();
    public GameMsg_S2C_DoLuckDrawSuc() : base((int)GameMsgType.MSG_S2C_DoLuckDrawSuc)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        m_FreeChance = DataIn.GetByte();
        // The count is read as a signed short and widened to int. If it reads as negative, the
        // loop runs zero times and the list stays empty.
        int nCount = DataIn.GetShort();
        for (int i = 0; i < nCount; i++)
        {
            RewardItem item = new RewardItem();
            item.doDecode(DataIn);
            m_listRewardItems.Add(item);
        }
        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_DoLuckDrawSuc();
    }
}

// 幸运抽奖失败 | S2C
public class GameMsg_S2C_DoLuckDrawFail : GameMsgBase
{
    public byte m_FreeChance = 0;  // 剩余幸运抽奖次数
    public byte m_ErrorType = 0;   // 错误类型
    public GameMsg_S2C_DoLuckDrawFail()
        : base((int)GameMsgType.MSG_S2C_DoLuckDrawFail)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        m_FreeChance = DataIn.GetByte();
        m_ErrorType = DataIn.GetByte();
        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_DoLuckDrawFail();
    }
}

// 幸运兑换 | C2S
public class GameMsg_C2S_DoLuckExchange : GameMsgBase
{
    public int m_Index = 0;  // 兑换位置索引

    public GameMsg_C2S_DoLuckExchange()
        : base(1388)
    {
    }

    public override bool doEncode(NetWriteBuffer DataOut)
    {
        DataOut.PutInt(m_Index);
        return true;
    }
}

// 幸运兑换成功 | S2C
public class GameMsg_S2C_DoLuckExchangeSuc : GameMsgBase
{
    public GameMsg_S2C_DoLuckExchangeSuc()
        : base((int)GameMsgType.MSG_S2C_DoLuckExchangeSuc)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        // Success carries no payload; receiving the message ID is the whole signal.
        return true;
    }

    public static GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_DoLuckExchangeSuc();
    }
}

/// <summary>
/// 兑换失败
/// </summary>
public class GameMsg_S2C_DoLuckExchangeFail : GameMsgBase
{
    public string m_strError = string.Empty;

    public GameMsg_S2C_DoLuckExchangeFail()
        : base((int)GameMsgType.MSG_S2C_DoLuckExchangeFail)
    {
    }

    public override bool doDecode(NetReadBuffer DataIn)
    {
        // The error text is a length-prefixed string read by GetPerfixString.
        m_strError = DataIn.GetPerfixString();
        return true;
    }

    static public GameMsgBase CreateMsg()
    {
        return new GameMsg_S2C_DoLuckExchangeFail();
    }
}
