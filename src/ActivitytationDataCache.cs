/*
 * Decodes server-sent activity descriptions from a NetReadBuffer into plain data objects, with one
 * class per activity kind and small per-entry reward classes. Each class derived from
 * CActivityCommonInfo first lets the base read a type byte. The base reads a shared header only
 * when that byte matches the subclass's own virtual CheckSelfActivityType, and the subclass then
 * repeats the check before reading its own fields and counted lists. The Festival classes follow
 * the same type-byte pattern without the header and also set m_HasSerialize. Every value is read
 * in sequence from one buffer, so the read order in each doDecode is the wire format.
 * HotActivityInfo and AllActivityInfo repackage a decoded header into ActivityBaseInfo records.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Fields shared by decoded activities and by the Hot and All summary records built from them.
/// </summary>
public class ActivityBaseInfo
{
    /// <summary>
    /// Type byte from the wire; each subclass compares it with a single ENewActivity value to
    /// decide whether to read the rest.
    /// </summary>
    public byte m_ActivityType;
    public string m_PictureName = string.Empty;
    public int m_Weight;
}

/// <summary>
/// Base for activity kinds that share a common header (hot flag, weight, two picture names) ahead
/// of their own payload.
/// </summary>
public class CActivityCommonInfo : ActivityBaseInfo
{
    /// <summary>
    /// Set true only when the type byte matched; decode never sets it back to false.
    /// </summary>
    public bool m_ActivityOpen;
    public bool m_IsHot;
    public string m_HotPicName = string.Empty;

    public virtual void doDecode(NetReadBuffer DataIn)
    {
        m_ActivityType = DataIn.GetByte();
        if (CheckSelfActivityType())
        {
            m_ActivityOpen = true;
            // Header order is hot flag, weight, hot picture, regular picture, and subclasses read
            // their payload straight after it, so this order must match the sender.
            m_IsHot = DataIn.GetBool();
            m_Weight = DataIn.GetInt();
            m_HotPicName = DataIn.GetPerfixString();
            m_PictureName = DataIn.GetPerfixString();
        }
    }

    /// <summary>
    /// Returns false here, so a bare CActivityCommonInfo reads only the type byte; each subclass
    /// overrides it with its own ENewActivity comparison.
    /// </summary>
    public virtual bool CheckSelfActivityType()
    {
        return false;
    }
}

/// <summary>
/// One charge reward tier, decoded as index, target, counted item list, money and claimed flag.
/// </summary>
public class ChargeRewardInfo
{
    public byte m_nIndex;
    public int m_nTarget;
    public List<RewardItemElem> m_listItem = new List<RewardItemElem>();
    public int m_nMoney;
    public bool m_bAlreadyGet;

    public void doDecode(NetReadBuffer DataIn)
    {
        m_nIndex = DataIn.GetByte();
        m_nTarget = DataIn.GetInt();
        // Clearing first makes a repeated decode replace the items rather than add to them.
        m_listItem.Clear();
        // The item count is a ushort, so it allows up to 65535 entries; a count of zero leaves the
        // list empty and goes straight to money.
        ushort count = DataIn.GetUShort();
        for (int i = 0; i < count; ++i)
        {
            RewardItemElem item = new RewardItemElem();
            item.doDecode(DataIn);
            m_listItem.Add(item);
        }
        m_nMoney = DataIn.GetInt();
        m_bAlreadyGet = DataIn.GetBool();
    }
}

/// <summary>
/// Charge-reward activity: header, then time window, texts, a running total and the reward tiers.
/// </summary>
public class ChargeRewardActivityInfo : CActivityCommonInfo
{
    public uint m_nStartTime;
    public uint m_nEndTime;
    public string m_strTitle = string.Empty;
    public string m_strContent = string.Empty;
    public int m_nChargeGrandTotal = 0;
    public List<ChargeRewardInfo> m_ListRewardInfo = new List<ChargeRewardInfo>();

    public override void doDecode(NetReadBuffer DataIn)
    {
        // The base reads the type byte and header but returns nothing, so the same type check is
        // repeated here before reading the payload.
        base.doDecode(DataIn);
        if (CheckSelfActivityType())
        {
            // Both times are read as raw uint values and stored unconverted.
            m_nStartTime = DataIn.GetUInt();
            m_nEndTime = DataIn.GetUInt();
            m_strTitle = DataIn.GetPerfixString();
            m_strContent = DataIn.GetPerfixString();
            m_nChargeGrandTotal = DataIn.GetInt();
            m_ListRewardInfo.Clear();
            ushort RewardInfoCount = DataIn.GetUShort();
            for (int i = 0; i < RewardInfoCount; ++i)
            {
                ChargeRewardInfo oneItem = new ChargeRewardInfo();
                oneItem.doDecode(DataIn);
                m_ListRewardInfo.Add(oneItem);
            }
        }
    }

    public override bool CheckSelfActivityType()
    {
        return m_ActivityType == (byte)(ENewActivity.ENAT_ChargeReward);
    }
}

/// <summary>
/// One item-reward tier; like ChargeRewardInfo but with an item type field and no claimed flag.
/// </summary>
public class ItemRewardInfo
{
    public byte m_nIndex;
    public ushort m_nItemType;
    public int m_nTarget;
    public List<RewardItemElem> m_listItem = new List<RewardItemElem>();
    public int m_nMoney;

    public void doDecode(NetReadBuffer DataIn)
    {
        m_nIndex = DataIn.GetByte();
        // Read as a ushort between index and target; moving it would misalign every later read.
        m_nItemType = DataIn.GetUShort();
        m_nTarget = DataIn.GetInt();
        m_listItem.Clear();
        ushort count = DataIn.GetUShort();
        for (int i = 0; i < count; ++i)
        {
            RewardItemElem item = new RewardItemElem();
            item.doDecode(DataIn);
            m_listItem.Add(item);
        }
        m_nMoney = DataIn.GetInt();
    }
}

/// <summary>
/// Item-reward activity: after the header, a window, texts, an item type and a coin count come
/// before the tier list.
/// </summary>
public class ItemRewardActivityInfo : CActivityCommonInfo
{
    public uint m_nStartTime;
    public uint m_nEndTime;
    public string m_strTitle = string.Empty;
    public string m_strContent = string.Empty;
    public ushort m_ItemType;
    public int m_CoinCount;
    public List<ItemRewardInfo> m_ListRewardInfo = new List<ItemRewardInfo>();

    public override void doDecode(NetReadBuffer DataIn)
    {
        base.doDecode(DataIn);
        if (CheckSelfActivityType())
        {
            m_nStartTime = DataIn.GetUInt();
            m_nEndTime = DataIn.GetUInt();
            m_strTitle = DataIn.GetPerfixString();
            m_strContent = DataIn.GetPerfixString();
            m_ItemType = DataIn.GetUShort();
            m_CoinCount = DataIn.GetInt();
            m_ListRewardInfo.Clear();
            ushort RewardInfoCount = DataIn.GetUShort();
            for (int i = 0; i < RewardInfoCount; ++i)
            {
                ItemRewardInfo oneItem = new ItemRewardInfo();
                oneItem.doDecode(DataIn);
                m_ListRewardInfo.Add(oneItem);
            }
        }
    }

    public override bool CheckSelfActivityType()
    {
        return m_ActivityType == (byte)(ENewActivity.ENAT_ItemReward);
    }
}

/// <summary>
/// One daily trigger entry: a time window in raw values plus a trigger hour and minute, with first
/// and last trigger dates derived by CheckDataValid.
/// </summary>
public class HourlyOnlineItem
{
    public uint m_nStartTime;
    public uint m_nEndTime;
    public int m_nTriggerHour;
    public int m_nTriggerMin;
    public List<RewardItemElem> m_listItem = new List<RewardItemElem>();
    public int m_nMoney;
    /// <summary>
    /// Stays a default DateTime until CheckDataValid runs; Compare reads these, so entries must be
    /// validated before they are sorted.
    /// </summary>
    public DateTime m_datetimeStart = new DateTime();
    public DateTime m_datetimeEnd = new DateTime();

    public void doDecode(NetReadBuffer DataIn)
    {
        // Only reads wire data; the derived dates are left untouched here.
        m_nStartTime = DataIn.GetUInt();
        m_nEndTime = DataIn.GetUInt();
        m_nTriggerHour = DataIn.GetInt();
        m_nTriggerMin = DataIn.GetInt();
        m_listItem.Clear();
        ushort count = DataIn.GetUShort();
        for (int i = 0; i < count; ++i)
        {
            RewardItemElem item = new RewardItemElem();
            item.doDecode(DataIn);
            m_listItem.Add(item);
        }
        m_nMoney = DataIn.GetInt();
    }

    /// <summary>
    /// Rejects empty or reversed windows and out-of-range trigger times: minute must be 0–59, and
    /// hour 0–24, with 24 allowed only as 24:00. It then finds the first and last calendar days
    /// whose trigger time lies inside the window and stores them at midnight. Returns false if no
    /// day qualifies.
    /// </summary>
    public bool CheckDataValid()
    {
        if (m_nEndTime <= m_nStartTime)
        {
            return false;
        }
        if ((m_nTriggerMin < 0) || (m_nTriggerMin >= 60))
        {
            return false;
        }
        if ((m_nTriggerHour < 0) || (m_nTriggerHour > 24))
        {
            return false;
        }
        if (m_nTriggerHour == 24 && m_nTriggerMin > 0)
        {
            return false;
        }
        // Converted through GlobalFunc.GetDateTimeByInt32From1970; only the resulting Hour and
        // Minute are compared with the trigger.
        DateTime StartTime = GlobalFunc.GetDateTimeByInt32From1970((int)m_nStartTime);
        DateTime EndTime = GlobalFunc.GetDateTimeByInt32From1970((int)m_nEndTime);
        TimeSpan oneDay = new TimeSpan(1, 0, 0, 0);
        // If the window starts after the trigger time of its first day, the first trigger falls on
        // the next day. A start of 13:00 on day 1 with trigger 12:00 moves to day 2, while a start
        // of exactly 12:00 stays on day 1.
        if((StartTime.Hour > m_nTriggerHour) || (StartTime.Hour == m_nTriggerHour && StartTime.Minute > m_nTriggerMin))
        {
            StartTime += oneDay;
        }
        // Symmetrically, an end before the trigger time of its last day means the last trigger was
        // the day before: an end of 11:00 on day 2 with trigger 12:00 moves to day 1. For trigger
        // hour 24 every end hour is below 24, so the end always moves back a day.
        if((EndTime.Hour < m_nTriggerHour) || (EndTime.Hour == m_nTriggerHour && EndTime.Minute < m_nTriggerMin))
        {
            EndTime -= oneDay;
        }
        // Dropping the time of day leaves only dates, so the check below compares calendar days.
        m_datetimeStart = new DateTime(StartTime.Year, StartTime.Month, StartTime.Day, 0, 0, 0);
        m_datetimeEnd = new DateTime(EndTime.Year, EndTime.Month, EndTime.Day, 0, 0, 0);
        // A window from day 1 13:00 to day 2 11:00 with trigger 12:00 gives start day 2 and end
        // day 1, so it is rejected. A window from day 1 10:00 to day 1 20:00 gives day 1 to day 1
        // and passes.
        if (m_datetimeStart > m_datetimeEnd)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Sorts by first trigger date, then last trigger date, then trigger hour and minute; returns 0
    /// only when all four are equal. Depends on the dates set by CheckDataValid.
    /// </summary>
    public static int Compare(HourlyOnlineItem x, HourlyOnlineItem y)
    {
        // The initial -1 is always overwritten by the first CompareTo.
        int res = -1;
        res = x.m_datetimeStart.CompareTo(y.m_datetimeStart);
        if (res == 0)
        {
            res = x.m_datetimeEnd.CompareTo(y.m_datetimeEnd);
            if (res == 0)
            {
                res = x.m_nTriggerHour.CompareTo(y.m_nTriggerHour);
                if (res == 0)
                {
                    res = x.m_nTriggerMin.CompareTo(y.m_nTriggerMin);
                }
            }
        }
        return res;
    }
}

/// <summary>
/// Hourly-online activity: header and texts, then trigger entries that are validated and sorted as
/// they are decoded.
/// </summary>
public class HourlyOnlineActivityInfo : CActivityCommonInfo
{
    public string m_strTitle = string.Empty;
    public string m_strContent = string.Empty;
    public List<HourlyOnlineItem> m_ListHourlyOnlineInfo = new List<HourlyOnlineItem>();

    public override void doDecode(NetReadBuffer DataIn)
    {
        base.doDecode(DataIn);
        if (CheckSelfActivityType())
        {
            m_strTitle = DataIn.GetPerfixString();
            m_strContent = DataIn.GetPerfixString();
            m_ListHourlyOnlineInfo.Clear();
            ushort RewardInfoCount = DataIn.GetUShort();
            for (int i = 0; i < RewardInfoCount; ++i)
            {
                HourlyOnlineItem oneItem = new HourlyOnlineItem();
                // Each entry is fully decoded before validation, so a rejected entry still
                // consumes its bytes and the entries after it stay aligned.
                oneItem.doDecode(DataIn);
                if (oneItem.CheckDataValid())
                {
                    m_ListHourlyOnlineInfo.Add(oneItem);
                }
                else
                {
                    // Invalid entries are dropped with a warning, so the list holds only entries
                    // whose dates were derived.
                    UnityEngine.Debug.LogWarning("HourlyOnlineItem is invalid.");
                }
            }
            // Sorting comes after filtering because Compare uses dates that only CheckDataValid
            // sets; List.Sort is not stable, so entries that compare equal may change places.
            m_ListHourlyOnlineInfo.Sort(HourlyOnlineItem.Compare);
        }
    }

    public override bool CheckSelfActivityType()
    {
        return m_ActivityType == (byte)(ENewActivity.ENAT_HourlyOnline);
    }
}

/// <summary>
/// Reward entry of a plain-text activity: an extra string first, then counted items and money.
/// </summary>
public class PlainTextInfo
{
    public List<RewardItemElem> m_listItem = new List<RewardItemElem>();
    public string m_ExtraStr = string.Empty;
    public int m_nMoney;

    public void doDecode(NetReadBuffer DataIn)
    {
        m_ExtraStr = DataIn.GetPerfixString();
        m_listItem.Clear();
        ushort count = DataIn.GetUShort();
        for (int i = 0; i < count; ++i)
        {
            RewardItemElem item = new RewardItemElem();
            item.doDecode(DataIn);
            m_listItem.Add(item);
        }
        m_nMoney = DataIn.GetInt();
    }
}

/// <summary>
/// Plain-text activity: header, title, content and a counted list of PlainTextInfo entries.
/// </summary>
public class PlainTextActivityInfo : CActivityCommonInfo
{
    public string m_Title = string.Empty;
    public string m_Content = string.Empty;
    public List<PlainTextInfo> m_ListRewardInfo = new List<PlainTextInfo>();

    public override void doDecode(NetReadBuffer DataIn)
    {
        base.doDecode(DataIn);
        if (CheckSelfActivityType())
        {
            m_Title = DataIn.GetPerfixString();
            m_Content = DataIn.GetPerfixString();
            m_ListRewardInfo.Clear();
            ushort RewardInfoCount = DataIn.GetUShort();
            for (int i = 0; i < RewardInfoCount; ++i)
            {
                PlainTextInfo oneItem = new PlainTextInfo();
                oneItem.doDecode(DataIn);
                m_ListRewardInfo.Add(oneItem);
            }
        }
    }

    public override bool CheckSelfActivityType()
    {
        return m_ActivityType == (byte)(ENewActivity.ENAT_PlainText);
    }
}

/// <summary>
/// CD-key activity carries only a title and content after the header.
/// </summary>
public class CDKeyActivityInfo : CActivityCommonInfo
{
    public string m_Title = string.Empty;
    public string m_Content = string.Empty;

    public override void doDecode(NetReadBuffer DataIn)
    {
        base.doDecode(DataIn);
        if (CheckSelfActivityType())
        {
            m_Title = DataIn.GetPerfixString();
            m_Content = DataIn.GetPerfixString();
        }
    }

    public override bool CheckSelfActivityType()
    {
        return m_ActivityType == (byte)(ENewActivity.ENAT_CDKey);
    }
}

/// <summary>
/// Blessing phrase: an index byte followed by its text.
/// </summary>
public class FestivalBlessWord
{
    public byte m_WordIndex;
    public string m_WordContent = string.Empty;

    public void doDecode(NetReadBuffer DataIn)
    {
        m_WordIndex = DataIn.GetByte();
        m_WordContent = DataIn.GetPerfixString();
    }
};

/// <summary>
/// One received blessing: the sender's role name followed by a word byte.
/// </summary>
public class FestivalBlessItem
{
    public string m_RoleName = string.Empty;
    public byte m_BlessWord;

    public void doDecode(NetReadBuffer DataIn)
    {
        m_RoleName = DataIn.GetPerfixString();
        m_BlessWord = DataIn.GetByte();
    }
};

/// <summary>
/// Blessing reward tier: index, blessed count, counted gift list, money and claimed flag.
/// </summary>
public class FestivalBlessGiftItem
{
    public byte m_Index;
    public int m_BeBlessed;
    public List<RewardItemElem> m_GiftList = new List<RewardItemElem>();
    public int m_Money;
    public bool m_AlreadyGet;

    public void doDecode(NetReadBuffer DataIn)
    {
        m_Index = DataIn.GetByte();
        m_BeBlessed = DataIn.GetInt();
        // The gift count is a ushort read directly after m_BeBlessed.
        ushort count = DataIn.GetUShort();
        for (int i = 0; i < count; ++i)
        {
            RewardItemElem item = new RewardItemElem();
            item.doDecode(DataIn);
            m_GiftList.Add(item);
        }
        m_Money = DataIn.GetInt();
        m_AlreadyGet = DataIn.GetBool();
    }
}

/// <summary>
/// One free gift: index and state, both read as raw bytes.
/// </summary>
public class FestivalFreeGift
{
    public byte m_Index;
    public byte m_State;

    public void doDecode(NetReadBuffer DataIn)
    {
        m_Index = DataIn.GetByte();
        m_State = DataIn.GetByte();
    }
}

/// <summary>
/// Free-gift state decoded on its own rather than through CActivityCommonInfo: a type byte, then
/// the gift list if the type matches, with no common header.
/// </summary>
public class FestivalFreeGiftInfo
{
    public bool m_HasSerialize = false;
    public byte m_ActivityType = 0;
    public bool m_ActivityOpen = false;
    public List<FestivalFreeGift> m_FreeGiftIndex = new List<FestivalFreeGift>();

    public void doDecode(NetReadBuffer DataIn)
    {
        m_ActivityType = DataIn.GetByte();
        if (CheckSelfActivityType())
        {
            m_ActivityOpen = true;
            ushort freegiftcount = DataIn.GetUShort();
            for (int i = 0; i < freegiftcount; ++i)
            {
                FestivalFreeGift newFreeGift = new FestivalFreeGift();
                newFreeGift.doDecode(DataIn);
                m_FreeGiftIndex.Add(newFreeGift);
            }
        }
        // Set whether or not the type matched, so it records that a decode ran rather than that
        // the activity is open; m_ActivityOpen carries that.
        m_HasSerialize = true;
    }

    public bool CheckSelfActivityType()
    {
        return m_ActivityType == (byte)(ENewActivity.ENAT_Festival_FreeGift);
    }
}

/// <summary>
/// Wish activity state: when the type matches, wish count, card count, counted items, money and a
/// mysterious-gift flag follow the type byte.
/// </summary>
public class FestivalWishInfo
{
    public bool m_HasSerialize = false;
    public byte m_ActivityType = 0;
    public bool m_ActivityOpen = false;
    public ushort m_WishCount;
    public ushort m_WishCard;
    public List<RewardItemElem> m_WishItemList = new List<RewardItemElem>();
    public int m_WishMoney;
    public bool m_MysteriousGift;

    public void doDecode(NetReadBuffer DataIn)
    {
        m_ActivityType = DataIn.GetByte();
        if (CheckSelfActivityType())
        {
            m_ActivityOpen = true;
            m_WishCount = DataIn.GetUShort();
            m_WishCard = DataIn.GetUShort();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_WishItemList.Add(item);
            }
            m_WishMoney = DataIn.GetInt();
            m_MysteriousGift = DataIn.GetBool();
        }
        // As in FestivalFreeGiftInfo, this marks that a decode ran, whatever the type check gave.
        m_HasSerialize = true;
    }

    public bool CheckSelfActivityType()
    {
        return m_ActivityType == (byte)(ENewActivity.ENAT_Festival_Wish);
    }
}

/// <summary>
/// Blessing activity state: after the type byte come a blessed count and three counted lists in
/// fixed order: received blessings, gift tiers, then words.
/// </summary>
public class FestivalBlessInfo
{
    public bool m_HasSerialize = false;
    public byte m_ActivityType = 0;
    public bool m_ActivityOpen = false;
    public int m_BeBlessed;
    public List<FestivalBlessItem> m_BlessItemList = new List<FestivalBlessItem>();
    public List<FestivalBlessGiftItem> m_BlessGiftItemList = new List<FestivalBlessGiftItem>();
    public List<FestivalBlessWord> m_BlessWordList = new List<FestivalBlessWord>();

    public void doDecode(NetReadBuffer DataIn)
    {
        m_ActivityType = DataIn.GetByte();
        if (CheckSelfActivityType())
        {
            m_ActivityOpen = true;
            m_BeBlessed = DataIn.GetInt();
            // One count variable is reused, and each count is read just before its own list, so
            // the three blocks must keep this order.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                FestivalBlessItem blessitem = new FestivalBlessItem();
                blessitem.doDecode(DataIn);
                m_BlessItemList.Add(blessitem);
            }
            count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                FestivalBlessGiftItem blessgiftitem = new FestivalBlessGiftItem();
                blessgiftitem.doDecode(DataIn);
                m_BlessGiftItemList.Add(blessgiftitem);
            }
            count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                FestivalBlessWord blessword = new FestivalBlessWord();
                blessword.doDecode(DataIn);
                m_BlessWordList.Add(blessword);
            }
        }
        // Set after any decode, as in the other Festival classes.
        m_HasSerialize = true;
    }

    public bool CheckSelfActivityType()
    {
        return m_ActivityType == (byte)(ENewActivity.ENAT_Festival_Bless);
    }
}

/// <summary>
/// One online-time tier: index, required time, counted items, money and claimed flag.
/// </summary>
public class OnLineTimeItem 
{
    public ushort m_nIndex;
    public uint m_nRequireTime;
    public List<RewardItemElem> m_listItem = new List<RewardItemElem>();
    public int m_nMoney;
    public bool m_bAlreadyGet;

    public void doDecode(NetReadBuffer DataIn)
    {
        m_nIndex = DataIn.GetUShort();
        m_nRequireTime = DataIn.GetUInt();
        m_listItem.Clear();
        ushort count = DataIn.GetUShort();
        for (int i = 0; i < count; ++i)
        {
            RewardItemElem item = new RewardItemElem();
            item.doDecode(DataIn);
            m_listItem.Add(item);
        }
        m_nMoney = DataIn.GetInt();
        m_bAlreadyGet = DataIn.GetBool();
    }
}

/// <summary>
/// Online-time activity: header, window, texts, current tier index and remaining time, then the
/// tier list.
/// </summary>
public class OnLineTimeRewardInfo : CActivityCommonInfo
{
    public uint m_nStartTime;
    public uint m_nEndTime;
    public string m_strTitle = string.Empty;
    public string m_strContent = string.Empty;
    public ushort m_CurIndex;
    public float m_CurTimeRemain;
    public List<OnLineTimeItem> m_OnLineTimeList = new List<OnLineTimeItem>();
    public override void doDecode(NetReadBuffer DataIn)
    {
        base.doDecode(DataIn);
        if (CheckSelfActivityType())
        {
            m_nStartTime = DataIn.GetUInt();
            m_nEndTime = DataIn.GetUInt();
            m_strTitle = DataIn.GetPerfixString();
            m_strContent = DataIn.GetPerfixString();
            m_CurIndex = DataIn.GetUShort();
            // Remaining time arrives as a whole uint and is stored as a float with no unit
            // conversion.
            uint CurRemainSec = DataIn.GetUInt();
            m_CurTimeRemain = CurRemainSec;
            m_OnLineTimeList.Clear();
            ushort CurInfoCount = DataIn.GetUShort();
            for (int i = 0; i < CurInfoCount; ++i)
            {
                OnLineTimeItem oneItem = new OnLineTimeItem();
                oneItem.doDecode(DataIn);
                m_OnLineTimeList.Add(oneItem);
            }
        }
    }

    public override bool CheckSelfActivityType()
    {
        return m_ActivityType == (byte)(ENewActivity.ENAT_OnLineTime);
    }
}

//热门活动
public class HotActivityInfo : ActivityBaseInfo
{
    /// <summary>
    /// Empty record: type 0, empty picture name, weight 0.
    /// </summary>
    public HotActivityInfo()
    {
        m_ActivityType = 0;
        m_PictureName = string.Empty;
        m_Weight = 0;
    }

    /// <summary>
    /// Takes the hot picture name as its picture, unlike AllActivityInfo, which takes the regular
    /// one; type and weight are copied unchanged.
    /// </summary>
    public HotActivityInfo(CActivityCommonInfo info)
    {
        m_ActivityType = info.m_ActivityType;
        m_PictureName = info.m_HotPicName;
        m_Weight = info.m_Weight;
    }
}

//所有活动
public class AllActivityInfo : ActivityBaseInfo
{
    public AllActivityInfo()
    {
        m_ActivityType = 0;
        m_PictureName = string.Empty;
        m_Weight = 0;
    }

    /// <summary>
    /// Copies the regular picture name along with type and weight.
    /// </summary>
    public AllActivityInfo(CActivityCommonInfo info)
    {
        m_ActivityType = info.m_ActivityType;
        m_PictureName = info.m_PictureName;
        m_Weight = info.m_Weight;
    }
};

/// <summary>
/// Invite-code binding activity: after the header come texts, then the reward items, and money
/// comes last on the wire even though its field is declared before the list.
/// </summary>
public class BindInvCodeActivityInfo : CActivityCommonInfo
{
    public string m_Title = string.Empty;
    public string m_Content = string.Empty;
    public int m_nMoney;
    public List<RewardItemElem> m_ListRewardInfo = new List<RewardItemElem>();


    public override void doDecode(NetReadBuffer DataIn)
    {
        base.doDecode(DataIn);
        if (CheckSelfActivityType())
        {
            m_Title = DataIn.GetPerfixString();
            m_Content = DataIn.GetPerfixString();
            m_ListRewardInfo.Clear();
            ushort RewardInfoCount = DataIn.GetUShort();
            for (int i = 0; i < RewardInfoCount; ++i)
            {
                RewardItemElem oneItem = new RewardItemElem();
                oneItem.doDecode(DataIn);
                m_ListRewardInfo.Add(oneItem);
            }

            // Money follows the item list in this message; moving this read would misalign every
            // field read after it.
            m_nMoney = DataIn.GetInt();
        }
    }

    public override bool CheckSelfActivityType()
    {
        return m_ActivityType == (byte)(ENewActivity.ENAT_BindInvCode);
    }
}

/// <summary>
/// One invite-code reward level; its read order puts flag, level, cumulation and money before the
/// item list.
/// </summary>
public class BindInvCodeRewardInfo
{
    public byte m_nLevel;
    public int m_nCumulation;
    public List<RewardItemElem> m_listItem = new List<RewardItemElem>();
    public int m_nMoney;
    /// <summary>
    /// Holds 2 until a decode replaces it with the first byte of the entry.
    /// </summary>
    public byte m_nReceivedFlag = 2;

    public void doDecode(NetReadBuffer DataIn)
    {
        m_nReceivedFlag = DataIn.GetByte();
        m_nLevel = DataIn.GetByte();
        m_nCumulation = DataIn.GetInt();
        m_nMoney = DataIn.GetInt();
        m_listItem.Clear();
        ushort count = DataIn.GetUShort();
        for (int i = 0; i < count; ++i)
        {
            RewardItemElem item = new RewardItemElem();
            item.doDecode(DataIn);
            m_listItem.Add(item);
        }
    }
}
