/*
 * Decodes and queries the beginner sign-in reward data from a NetReadBuffer. FresherRewardData
 * reads the header and then a counted list of FresherRewardInfo entries, each of which reads its
 * own ID, items, money and state. Entries with ID 0 are treated apart from the rest:
 * GetAllSignReward returns the ID 0 entry, while GetFresherReward and HasUnReceivedFresherReward
 * look only at entries whose ID is not 0.
 */
using System;
using System.Collections.Generic;

public class FresherRewardInfo
{
    public byte m_nID;
    public List<RewardItemElem> m_ListItem = new List<RewardItemElem>();
    public int mMoney;    
    public FresherRewardState m_bState;

    /// <summary>
    /// Field order must match the stream: ID byte, item count and items, money, then state byte.
    /// Items are appended without clearing, so decode into a fresh instance.
    /// </summary>
    public void doDecode(NetReadBuffer DataIn)
    {
        m_nID = DataIn.GetByte();
        UInt16 count = DataIn.GetUShort();
        for (int i = 0; i < count; i++)
        {
            RewardItemElem item = new RewardItemElem();
            item.doDecode(DataIn);
            m_ListItem.Add(item);
        }

        mMoney = DataIn.GetInt();
        m_bState = (FresherRewardState)DataIn.GetByte();
    }
}

public class FresherRewardData
{
    public bool m_bIsOpen;
    public byte m_CurrentDay;
    public string m_strTitle = "";
    public string m_strContent = "";
    public int m_nRecvAgainMoney;
    public List<FresherRewardInfo> mFresherRewardInfo = new List<FresherRewardInfo>();

    /// <summary>
    /// The list is cleared even when DataIn is null. When the open flag is false, the day, title,
    /// content and money fields keep whatever values they had before.
    /// </summary>
    public void doDecode(NetReadBuffer DataIn)
    {
        mFresherRewardInfo.Clear();
        if (DataIn != null)
        {
            m_bIsOpen = DataIn.GetBool();
            if (m_bIsOpen)
            {
                m_CurrentDay = DataIn.GetByte();
                m_strTitle = DataIn.GetPerfixString();
                m_strContent = DataIn.GetPerfixString();
                m_nRecvAgainMoney = DataIn.GetInt();
                UInt16 count = DataIn.GetUShort();
                if (count > 0)
                {
                    // The loop counts down from the count only to repeat that many times. Entries
                    // are still appended in stream order.
                    for (UInt16 i = count; i > 0; i--)
                    {
                        FresherRewardInfo info = new FresherRewardInfo();
                        if (info != null)
                        {
                            info.doDecode(DataIn);
                            mFresherRewardInfo.Add(info);
                        }
                    }
                }
            }
        }
    }

    public List<FresherRewardInfo> GetFresherReward()
    {
        List<FresherRewardInfo> fresherReward = new List<FresherRewardInfo>();
        for (int i = 0; i < mFresherRewardInfo.Count; ++i)
        {
            if (mFresherRewardInfo[i].m_nID > 0)
                fresherReward.Add(mFresherRewardInfo[i]);
        }
        return fresherReward;
    }

    public FresherRewardInfo GetAllSignReward()
    {
        for (int i = 0; i < mFresherRewardInfo.Count; ++i)
        {
            if (mFresherRewardInfo[i].m_nID == 0)
                return mFresherRewardInfo[i];
        }
        return null;
    }

    /// <summary>
    /// Marks the matching entry as Received. An unknown ID does nothing, and the state is the only
    /// field changed.
    /// </summary>
    public void UpdateInfo(int id)
    {
        FresherRewardInfo info = GetInfoByID(id);
        if (info != null)
        {
            info.m_bState = FresherRewardState.Received;
        }
    }
    FresherRewardInfo GetInfoByID(int id)
    {
        for (int i = 0; i < mFresherRewardInfo.Count; i++)
        {
            if (mFresherRewardInfo[i].m_nID == id)
            {
                return mFresherRewardInfo[i];
            }
        }
        return null;
    }

    /// <summary>
    /// An entry counts as pending if it is UnReceived or ReceiveAgain. The ID 0 entry is never
    /// considered.
    /// </summary>
    public bool HasUnReceivedFresherReward()
    {
        for (int i = 0; i < mFresherRewardInfo.Count; i++)
        {
            if (mFresherRewardInfo[i].m_nID != 0)
            {
                if (mFresherRewardInfo[i].m_bState == FresherRewardState.UnReceived
                || mFresherRewardInfo[i].m_bState == FresherRewardState.ReceiveAgain)
                {
                    return true;
                }
            }
        }

        return false;
    }
}
