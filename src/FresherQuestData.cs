/*
 * Keeps the client's copy of the beginner quest list and the quest documents that come with it,
 * all in static state shared by every caller. AddQuest replaces everything from one server
 * message: the open flag, error text and current quest ID are overwritten, each quest is copied
 * into a new QuestItem keyed by quest ID, and then the documents are rebuilt. SetQuestState and
 * UpdateQuest then edit those stored items in place, and only their first target. GetQuests,
 * GetQuestByID and HasUnReceivedQuestReward read the stored quests, and ClearFresherQuestData
 * empties both dictionaries.
 */
using System;
using System.Collections.Generic;

public class FresherQuestData
{
    public static bool m_bIsOpen = false;
    public static String m_strError = "";
    public static UInt16 m_CurrentQuest = 0;
    static Dictionary<UInt16, QuestItem> mFresherQuestInfo = new Dictionary<UInt16, QuestItem>();

    static Dictionary<UInt16, CFresherQuestDoc> mDicFresherDoc = new Dictionary<ushort, CFresherQuestDoc>();

    /// <summary>
    /// A null message changes nothing. Otherwise this is a full replacement, not a merge: quests
    /// missing from the message are dropped. Targets are copied into new QuestTargetSend objects,
    /// so later edits by SetQuestState or UpdateQuest never touch the received message.
    /// </summary>
    public static void AddQuest(GameMsg_S2C_SendFresherQuest msgList)
    {
        if (msgList != null)
        {
            mFresherQuestInfo.Clear();
            m_strError = "";
            m_bIsOpen = msgList.m_bIsOpen;
            m_strError = msgList.m_strError;
            m_CurrentQuest = msgList.m_bCurrentQuestID;
            for (int i = 0; i < msgList.m_questList.Count; i++)
            {
                QuestInfo reciveinfo = msgList.m_questList[i];
                QuestItem clientinfo = new QuestItem();
                clientinfo.m_nQuestID = reciveinfo.m_nQuestID;
                clientinfo.m_nType = reciveinfo.m_nType;
                clientinfo.m_strName = reciveinfo.m_strName;
                clientinfo.m_nState = reciveinfo.m_nState;
                clientinfo.m_strDes = reciveinfo.m_strDes;
                // The loop is bounded by the declared m_nTargetCount, not by the list's length.
                // Null entries are skipped, so the stored target list can end up shorter than that
                // count.
                for (int j = 0; j < reciveinfo.m_nTargetCount; j++)
                {
                    QuestTargetSend recivetarget = reciveinfo.m_listTarget[j];
                    if (recivetarget != null)
                    {
                        QuestTargetSend clienttarget = new QuestTargetSend();
                        clienttarget.m_ntype = recivetarget.m_ntype;
                        clienttarget.m_nItem = recivetarget.m_nItem;
                        clienttarget.m_nRequireCount = recivetarget.m_nRequireCount;
                        clienttarget.m_nCompleteCount = recivetarget.m_nCompleteCount;
                        clientinfo.m_listTarget.Add(clienttarget);
                    }
                }
                clientinfo.m_nMoney = reciveinfo.m_nMoney;
                clientinfo.m_nExp = reciveinfo.m_nExp;
                // If the message repeats a quest ID, the later entry replaces the earlier one.
                if (!mFresherQuestInfo.ContainsKey(clientinfo.m_nQuestID))
                {
                    mFresherQuestInfo.Add(clientinfo.m_nQuestID, clientinfo);
                }
                else
                {
                    mFresherQuestInfo[clientinfo.m_nQuestID] = clientinfo;
                }
            }

            // Documents are rebuilt only in this non-null branch, so they always come from the
            // same message as the quests.
            AddQuestDocData(msgList.mListQuestDoc);
        }

    }

    /// <summary>
    /// Clears the documents first and stores each one by reference under its m_QuestID. If an ID
    /// repeats, the last one wins.
    /// </summary>
    static void AddQuestDocData(List<CFresherQuestDoc> freshDoc)
    {
        mDicFresherDoc.Clear();
        for (int i = 0; i < freshDoc.Count; i++)
        {
            if (!mDicFresherDoc.ContainsKey(freshDoc[i].m_QuestID))
            {
                mDicFresherDoc.Add(freshDoc[i].m_QuestID, freshDoc[i]);
            }
            else
            {
                mDicFresherDoc[freshDoc[i].m_QuestID] = freshDoc[i];
            }
        }
    }

    public static CFresherQuestDoc GetQuestDocByID(UInt16 nID)
    {
        if (mDicFresherDoc.ContainsKey(nID))
        {
            return mDicFresherDoc[nID];
        }

        return null;
    }
    public static QuestItem GetQuestByID(UInt16 nID)
    {
        if (mFresherQuestInfo.ContainsKey(nID))
        {
            return mFresherQuestInfo[nID];
        }

        return null;
    }

    /// <summary>
    /// Besides setting the state, this forces the first target's complete count up to its required
    /// count. Quests with no targets only get the state change.
    /// </summary>
    public static void SetQuestState(UInt16 nID, Byte nState)
    {
        if (mFresherQuestInfo.ContainsKey(nID))
        {
            QuestItem info = mFresherQuestInfo[nID];
            info.m_nState = nState;
            if (info.m_listTarget.Count > 0)
            {
                info.m_listTarget[0].m_nCompleteCount = info.m_listTarget[0].m_nRequireCount;
            }
        }
    }
    /// <summary>
    /// Clamps the reported count to the first target. For example, with a requirement of 10, a
    /// count of 12 stores 10 and UnAward, while a count of 4 stores 4 and Doing. A quest with no
    /// targets is set to QuestState.None.
    /// </summary>
    public static void UpdateQuest(UInt16 nID, int CompleteCount)
    {
        if (mFresherQuestInfo.ContainsKey(nID))
        {
            QuestItem info = mFresherQuestInfo[nID];
            QuestState state = QuestState.None;
            if (info.m_listTarget.Count > 0)
            {
                if (CompleteCount >= info.m_listTarget[0].m_nRequireCount)
                {
                    info.m_listTarget[0].m_nCompleteCount = info.m_listTarget[0].m_nRequireCount;
                    state = QuestState.UnAward;
                }
                else
                {
                    info.m_listTarget[0].m_nCompleteCount = (UInt32)CompleteCount;
                    state = QuestState.Doing;
                }
            }
            info.m_nState = (byte)state;
        }
    }

    public static List<QuestItem> GetQuests()
    {
        List<QuestItem> listReturn = OrderQuestList(mFresherQuestInfo);
        return listReturn;
    }

    /// <summary>
    /// Returns a new list of the stored objects, not copies, ordered by ascending quest ID. For
    /// example, keys 5, 2 and 9 come out as 2, 5, 9.
    /// </summary>
    static List<QuestItem> OrderQuestList(Dictionary<UInt16, QuestItem> dic)
    {
        List<QuestItem> listReturn = new List<QuestItem>();
        List<UInt16> listKey = new List<UInt16>();
        foreach (var item in dic.Keys)
        {
            listKey.Add(item);
        }
        listKey.Sort();
        foreach (var item in listKey)
        {
            listReturn.Add(dic[item]);
        }
        return listReturn;
    }

    /// <summary>
    /// Resets only the open flag and both dictionaries. m_strError and m_CurrentQuest keep their
    /// last values.
    /// </summary>
    public static void ClearFresherQuestData()
    {
        m_bIsOpen = false;
        mFresherQuestInfo.Clear();
        mDicFresherDoc.Clear();
    }

    /// <summary>
    /// Returns true as soon as any stored quest is in the UnAward state.
    /// </summary>
    public static bool HasUnReceivedQuestReward()
    {
        foreach (var elem in mFresherQuestInfo.Values)
        {
            if (elem.m_nState == (byte)QuestState.UnAward)
            {
                return true;
            }
        }

        return false;
    }
}
