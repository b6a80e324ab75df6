/*
 * Caches the lucky-draw state and the exchange list received from the server in static fields.
 * LuckDrawItem and LuckExchangeItem each decode a reward element followed by one trailing field,
 * and that order must match the byte stream. SerializeLuckDraw treats a negative version as no
 * active draw and wipes the cache. ClearLuckDrawCache also resets the exchange sync flag and list.
 */
using System.Collections.Generic;

public class LuckDrawItem
{
    // 通用
    public byte m_ChargeType = 0;

    // 奖励道具
    public RewardItemElem m_LuckDrawItem = new RewardItemElem();

    public LuckDrawItem()
    {

    }

    /// <summary>
    /// Reads the reward element first and then the charge-type byte.
    /// </summary>
    public virtual void doDecode(NetReadBuffer DataIn)
    {
        m_LuckDrawItem.doDecode(DataIn);
        m_ChargeType = DataIn.GetByte();
    }
}

public class LuckExchangeItem
{
    // 道具索引
    public int m_ItemIndex = 0;

    // 奖励道具
    public RewardItemElem m_LuckExchangeItem = new RewardItemElem();

    // 商人货币
    public ushort m_LwCoin = 0;

    public LuckExchangeItem()
    {

    }

    /// <summary>
    /// Reads the reward element first and then the ushort coin amount.
    /// </summary>
    public virtual void doDecode(NetReadBuffer DataIn)
    {
        m_LuckExchangeItem.doDecode(DataIn);
        m_LwCoin = DataIn.GetUShort();
    }
}

public class LuckDrawData
{
    // 免费次数
    public static byte m_FreeChance = 0;

    // 刷新版本
    public static short m_LuckDrawVersion = -1;

    // 占位符
    public static ushort m_CardId = 0;
    public static ushort m_CardCount = 0;
    public static ushort m_CoinId = 0;
    public static ushort m_CoinCount = 0;

    // 商人道具列表
    public static List<LuckDrawItem> m_LuckDrawItemList = new List<LuckDrawItem>();

    // 商人货币列表初始化数据
    public static bool m_AlreadySyncExchange = false;
    public static ushort m_ExchangeId = 0;
    public static List<LuckExchangeItem> m_LuckExchangeItemList = new List<LuckExchangeItem>();

    public static void SerializeLuckDraw(GameMsg_S2C_SyncLuckDrawRes msg)
    {
        m_FreeChance = msg.m_FreeChance;
        m_LuckDrawVersion = msg.m_LuckDrawVer;

        if (m_LuckDrawVersion >= 0)
        {
            m_CardId = msg.m_CardId;
            m_CardCount = msg.m_CardCount;
            m_CoinId = msg.m_CoinId;
            m_CoinCount = msg.m_CoinCount;
            // Takes the message's list by reference rather than copying it.
            m_LuckDrawItemList = msg.m_LuckDrawList;
        }
        else
        {
            // The full clear also resets m_FreeChance to 0, overwriting the value just read, and
            // drops the synced exchange data.
            ClearLuckDrawCache();
        }
    }

    public static void SerializeLuckExchange(GameMsg_S2C_SyncLuckExchangeRes msg)
    {
        m_AlreadySyncExchange = true;

        m_ExchangeId = msg.m_ExchangeId;
        m_LuckExchangeItemList = msg.m_LuckExchangeList;
    }

    /// <summary>
    /// Lists are cleared in place, so lists taken from messages are emptied as well. m_ExchangeId
    /// is left unchanged.
    /// </summary>
    public static void ClearLuckDrawCache()
    {
        m_FreeChance = 0;
        m_LuckDrawVersion = -1;

        m_CardId = 0;
        m_CardCount = 0;
        m_CoinId = 0;
        m_CoinCount = 0;
        m_LuckDrawItemList.Clear();
        m_AlreadySyncExchange = false;
        m_LuckExchangeItemList.Clear();
    }
}
