/*
 * Keeps the client's cached activity state in static fields. SerializeAllActivity replaces each
 * activity info from a server message and rebuilds two lists of open activities: one of all of
 * them and one of those marked hot. The festival gift, wish and bless infos are replaced by their
 * own Serialize calls. The remaining methods patch fields in place when the server confirms a
 * claim, a new blessing or a changed count. They act on whatever objects the last Serialize call
 * stored, so they only touch current data once that call has run.
 */
using System.Collections.Generic;



public class AllActivityData
{
    public static ChargeRewardActivityInfo m_ChargeRewardInfo = new ChargeRewardActivityInfo();
    public static ItemRewardActivityInfo m_ItemRewardInfo = new ItemRewardActivityInfo();
    public static HourlyOnlineActivityInfo m_HourlyOnlineInfo = new HourlyOnlineActivityInfo();
    public static PlainTextActivityInfo m_PlainTextInfo = new PlainTextActivityInfo();
    public static CDKeyActivityInfo m_CDKeyInfo = new CDKeyActivityInfo();
    public static FestivalFreeGiftInfo m_FreeGiftInfo = new FestivalFreeGiftInfo();
    public static FestivalWishInfo m_WishInfo = new FestivalWishInfo();
    public static FestivalBlessInfo m_BlessInfo = new FestivalBlessInfo();
    public static OnLineTimeRewardInfo m_OnLineTimeInfo = new OnLineTimeRewardInfo();
    public static BindInvCodeActivityInfo m_BindInvCodeInfo = new BindInvCodeActivityInfo();

    public static List<HotActivityInfo> m_HotActList = new List<HotActivityInfo>();
    public static List<AllActivityInfo> m_AllActList = new List<AllActivityInfo>();

    //菜鸟奖励
    public static FresherRewardData m_FresherRewardDataInfo = new FresherRewardData();
    public static CMallShareActivityInfo m_MallShareActivitiInfo = new CMallShareActivityInfo();

    public static void SerializeAllActivity( GameMsg_S2C_GetAllActivitiesInfoSuc msg )
    {
        // Both lists are cleared first, so each call rebuilds them from scratch instead of
        // appending to the previous message's entries.
        m_AllActList.Clear();
        m_HotActList.Clear();

        m_ChargeRewardInfo = msg.m_ChargeReward;
        AddAllAndHotActivityInfo( m_ChargeRewardInfo );

        m_ItemRewardInfo = msg.m_ItemReward;
        AddAllAndHotActivityInfo( m_ItemRewardInfo );

        m_HourlyOnlineInfo = msg.m_HourlyOnline;
        AddAllAndHotActivityInfo( m_HourlyOnlineInfo );

        m_PlainTextInfo = msg.m_PlainText;
        AddAllAndHotActivityInfo( m_PlainTextInfo );

        m_CDKeyInfo = msg.m_CDKey;
        AddAllAndHotActivityInfo( m_CDKeyInfo );

        m_OnLineTimeInfo = msg.m_OnLineTime;
        AddAllAndHotActivityInfo( m_OnLineTimeInfo );

        m_BindInvCodeInfo = msg.m_BindInvitationCode;
        AddAllAndHotActivityInfo( m_BindInvCodeInfo );

        // Weight descending: an entry with weight 10 sorts ahead of one with weight 3.
        m_AllActList.Sort( SortAllActivity );
        m_HotActList.Sort( SortHotActivity );

        //菜鸟奖励
        m_FresherRewardDataInfo = msg.m_FresherRewardDataInfo;

        m_MallShareActivitiInfo = msg.m_MallShareActivityInfo;
        AddAllAndHotActivityInfo(m_MallShareActivitiInfo);
    }

    public static void SerializeFestivalFreeGift( GameMsg_S2C_GetFestivalFreeGiftInfoSuc msg )
    {
        m_FreeGiftInfo = msg.m_FreeGift;
    }

    public static void SerializeFestivalWish( GameMsg_S2C_GetFestivalWishInfoSuc msg )
    {
        m_WishInfo = msg.m_Wish;
    }

    public static void SerializeFestivalBless( GameMsg_S2C_GetFestivalBlessInfoSuc msg )
    {
        m_BlessInfo = msg.m_Bless;
    }

    public static void GetFestivalFreeGift( byte index )
    {
        // Every entry whose index matches gets state 1; the loop does not stop at the first match,
        // so duplicate indexes are all updated.
        for ( int i = 0; i < m_FreeGiftInfo.m_FreeGiftIndex.Count; i++ )
        {
            if ( m_FreeGiftInfo.m_FreeGiftIndex[i].m_Index == index )
            {
                m_FreeGiftInfo.m_FreeGiftIndex[i].m_State = 1;
            }
        }
    }

    public static void SetNextWishReward( List<RewardItemElem> rewardList, int rewardMoney, bool mysterious, ushort count, ushort card )
    {
        // The previous wish items are discarded and replaced by rewardList's items in order.
        m_WishInfo.m_WishItemList.Clear();

        foreach ( RewardItemElem item in rewardList )
        {
            m_WishInfo.m_WishItemList.Add( item );
        }

        m_WishInfo.m_WishMoney = rewardMoney;
        m_WishInfo.m_MysteriousGift = mysterious;

        m_WishInfo.m_WishCount = count;
        m_WishInfo.m_WishCard = card;
    }

    public static void GetBlessReward( byte index )
    {
        // Only the first gift with the matching index is marked; an unmatched index leaves the
        // list unchanged.
        foreach ( FestivalBlessGiftItem item in m_BlessInfo.m_BlessGiftItemList )
        {
            if ( item.m_Index == index )
            {
                item.m_AlreadyGet = true;
                break;
            }
        }
    }

    public static void GetNewBless( string friendName, byte bless )
    {
        FestivalBlessItem item = new FestivalBlessItem();
        item.m_RoleName = friendName;
        item.m_BlessWord = bless;
        // New blessings go to the front, so the list reads newest first. The blessed count is set
        // to the list length rather than incremented.
        m_BlessInfo.m_BlessItemList.Insert( 0, item );
        m_BlessInfo.m_BeBlessed = m_BlessInfo.m_BlessItemList.Count;
    }

    public static void GetChargeRewardSuc( byte index )
    {
        foreach ( ChargeRewardInfo info in m_ChargeRewardInfo.m_ListRewardInfo )
        {
            if ( info.m_nIndex == index )
            {
                info.m_bAlreadyGet = true;
                break;
            }
        }
    }

    public static void ChangeChargeGroundTotal( int total )
    {
        m_ChargeRewardInfo.m_nChargeGrandTotal = total;
    }

    public static void ChangeCoinCountByIndex( byte index )
    {
        foreach ( ItemRewardInfo info in m_ItemRewardInfo.m_ListRewardInfo )
        {
            if ( info.m_nIndex == index )
            {
                // Subtracts the matching entry's target from the coin count: 50 coins and a target
                // of 30 leave 20. With no match the count is unchanged.
                m_ItemRewardInfo.m_CoinCount -= info.m_nTarget;
                break;
            }
        }
    }

    public static string GetBlessWordByIndex( byte index )
    {
        string word = string.Empty;

        // The loop does not break, so if several words share the index the last one wins; no match
        // returns an empty string.
        foreach ( FestivalBlessWord item in m_BlessInfo.m_BlessWordList )
        {
            if ( item.m_WordIndex == index )
            {
                word = item.m_WordContent;
            }
        }

        return word;
    }

    public static void SetOlTimeInfo( OnLineRewardInfo info )
    {
        // A positive index opens the activity, but an index of zero or less does not close it; the
        // current index and remaining time are copied either way.
        if (info.m_nIndex > 0)
        {
            m_OnLineTimeInfo.m_ActivityOpen = true;
        }
        
        m_OnLineTimeInfo.m_CurIndex = info.m_nIndex;
        m_OnLineTimeInfo.m_CurTimeRemain = info.m_nRemainTime;
    }

    public static void GetOlTimeSuc( OnLineRewardInfo info, ushort index )
    {
        // Updates the current index and time first, then marks only the first item whose index
        // matches as claimed.
        SetOlTimeInfo( info );

        foreach ( OnLineTimeItem item in m_OnLineTimeInfo.m_OnLineTimeList )
        {
            if ( item.m_nIndex == index )
            {
                item.m_bAlreadyGet = true;
                break;
            }
        }
    }

    //------------------------------ sort function -------------------------------//
    static int SortAllActivity( AllActivityInfo x, AllActivityInfo y )
    {
        return -( x.m_Weight - y.m_Weight );
    }

    static int SortHotActivity( HotActivityInfo x, HotActivityInfo y )
    {
        return -( x.m_Weight - y.m_Weight );
    }

    /// <summary>
    /// Closed activities are skipped entirely. An open one always goes into the all list, and also
    /// into the hot list when flagged hot, each wrapped in a new info object.
    /// </summary>
    static void AddAllAndHotActivityInfo( CActivityCommonInfo commonInfo )
    {
        if ( commonInfo.m_ActivityOpen )
        {
            m_AllActList.Add( new AllActivityInfo( commonInfo ) );

            if ( commonInfo.m_IsHot )
            {
                m_HotActList.Add( new HotActivityInfo( commonInfo ) );
            }
        }
    }
}
