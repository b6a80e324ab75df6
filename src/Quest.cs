/*
 * Keeps a static client-side store of accepted quests keyed by quest ID, plus indexes from
 * completion conditions (cloth, function, location, friend count, dance group) to quest IDs. When
 * a quest is first added, QuestIDClassify reads its definition, files it in each matching index
 * and registers a Messenger listener once per event kind. Those listeners send
 * GameMsg_C2S_ClientCompleteQuest to the server when a matching event fires. Server messages drive
 * AddQuest, SetQuestState and UpdateQuestTarget. GetQuests returns the quests sorted by
 * QuestItem's comparison, and a counter of quests in state 4 drives the "QuestUpdateTips"
 * broadcast.
 */
using System;
using System.Collections.Generic;
using QuestEditor.LogicScripts;
using QuestEditor.LogicScripts.CalvatiaWorld;
using UnityEngine;

public class QuestData
{
    /// <summary>
    /// Quest ID to the client's copy of that quest; state 5 removes an entry.
    /// </summary>
    private static Dictionary<ushort, QuestItem> m_QuestDic = new Dictionary<ushort, QuestItem>();
    /// <summary>
    /// Item ID to quest IDs; filled by QuestIDClassify, but no event listener is registered for it.
    /// </summary>
    private static Dictionary<ushort, List<ushort>> m_UseItemQuestDic = new Dictionary<ushort, List<ushort>>();
    private static Dictionary<ushort, List<ushort>> m_UseClothQuestDic = new Dictionary<ushort, List<ushort>>();
    /// <summary>
    /// Keys are function values other than 0; OnUseFunctionCall casts its ushort tag to this key
    /// type.
    /// </summary>
    private static Dictionary<CompleteUseFunction, List<ushort>> m_FunctionQuestDic = new Dictionary<CompleteUseFunction, List<ushort>>();
    /// <summary>
    /// Location (component) ID to quest IDs; 0 is never used as a key.
    /// </summary>
    private static Dictionary<ushort, List<ushort>> m_LocaltionQuestDic = new Dictionary<ushort, List<ushort>>();
    private static List<ushort> m_FriendQuestList = new List<ushort>();
    private static List<ushort> m_AddDanceGroupQuestList = new List<ushort>();
    /// <summary>
    /// Event ID to the callback registered for it; used to avoid registering the same event twice.
    /// </summary>
    private static Dictionary<string, object> m_EventList = new Dictionary<string, object>();
    /// <summary>
    /// Overwritten rather than added to by UpdateNewQuestCount; HasUnQuestReward tests it against
    /// 0.
    /// </summary>
    private static ushort m_nNewQuestCount = 0;

    /// <summary>
    /// Only the first registration for an event ID takes effect, so a later call with a different
    /// callback for the same ID is ignored.
    /// </summary>
    private static void RegQuestEvent<T>(string eventID, Callback<T> onCall)
    {
        if (!m_EventList.ContainsKey(eventID))
        {
            Messenger<T>.AddListener(eventID, onCall);
            m_EventList.Add(eventID, onCall);
        }
    }

    /// <summary>
    /// A listener is removed only when the index for its event is empty. Event IDs outside the
    /// switch are never removed.
    /// </summary>
    private static void RemoveQuestEvent<T>(string eventID, Callback<T> onCall)
    {
        if (m_EventList.ContainsKey(eventID))
        {
            bool bRemove = false;
            switch (eventID)
            {
                case "ChangeCloth":
                    bRemove = m_UseClothQuestDic.Count == 0;
                    break;
                case "ChangeLocaltion":
                    bRemove = m_LocaltionQuestDic.Count == 0;
                    break;
                case "QuestFunction":
                    bRemove = m_FunctionQuestDic.Count == 0;
                    break;
                case "QuestFriend":
                    bRemove = m_FriendQuestList.Count == 0;
                    break;
                case "QuestAddDanceGroup":
                    bRemove = m_AddDanceGroupQuestList.Count == 0;
                    break;
                default:
                    break;
            }
            if (bRemove)
            {
                Messenger<T>.RemoveListener(eventID, onCall);
                m_EventList.Remove(eventID);
            }
        }
    }

    //根据不同的任务条件，加入此任务的监听事件
    private static void QuestIDClassify(ushort nQuestID)
    {
        // Every condition found in the quest's definition adds the quest to the matching index.
        // Only the friend and dance-group lists check for duplicates, so classifying one ID twice
        // would list it twice in the dictionaries.
        CQuestDocNew pDoc = StaticData.QuestNewMgr.GetQuestByID(nQuestID);
        if (pDoc != null)
        {
            //使用道具
            List<ushort> useItemList = pDoc.GetCompleteUseItems();
            foreach (ushort item in useItemList)
            {
                if (!m_UseItemQuestDic.ContainsKey(item))
                {
                    m_UseItemQuestDic[item] = new List<ushort>();
                }
                m_UseItemQuestDic[item].Add(nQuestID);
            }

            //更换服装
            List<ushort> useClothList = pDoc.GetCompleteUseCloths();
            foreach (ushort item in useClothList)
            {
                if (!m_UseClothQuestDic.ContainsKey(item))
                {
                    m_UseClothQuestDic[item] = new List<ushort>();
                }
                m_UseClothQuestDic[item].Add(nQuestID);
                // Called once per cloth item, but RegQuestEvent ignores every call after the
                // first.
                RegQuestEvent<ushort>("ChangeCloth", OnClothChangedCall);
            }

            //使用功能
            CompleteUseFunction func = pDoc.GetCompleteFunction();
            // 0 means the quest has no function condition.
            if (func != 0)
            {
                if (!m_FunctionQuestDic.ContainsKey(func))
                {
                    m_FunctionQuestDic[func] = new List<ushort>();
                }
                m_FunctionQuestDic[func].Add(nQuestID);
                RegQuestEvent<ushort>("QuestFunction", OnUseFunctionCall);
            }

            //切换场景
            ushort location = pDoc.GetCompleteLocation();
            if (location != 0)
            {
                if (!m_LocaltionQuestDic.ContainsKey(location))
                {
                    m_LocaltionQuestDic[location] = new List<ushort>();
                }
                m_LocaltionQuestDic[location].Add(nQuestID);
                RegQuestEvent<ushort>("ChangeLocaltion", OnLocaltionChangedCall);
            }

            //添加好友个数
            IQuestComplete complete = pDoc.GetComplete(Quest_Complete_Type.Quest_Complete_FriendCount);
            if (complete != null)
            {
                if (!m_FriendQuestList.Contains(nQuestID))
                {
                    m_FriendQuestList.Add(nQuestID);
                    RegQuestEvent<ushort>("QuestFriend", OnAddFriendCountCall);
                }
            }

            //添加舞团
            complete = pDoc.GetComplete(Quest_Complete_Type.Quest_Complete_HasDanceGroup);
            if (complete != null)
            {
                if (!m_AddDanceGroupQuestList.Contains(nQuestID))
                {
                    m_AddDanceGroupQuestList.Add(nQuestID);
                    RegQuestEvent<ushort>("QuestAddDanceGroup", OnAddDanceGroupCall);
                }
            }
        }
        else
        {
            Debug.LogError("Invalid quest id " + nQuestID);
        }
    }

    //添加舞团触发
    private static void OnAddDanceGroupCall(ushort nTag)
    {
        // Sends a completion message for every dance-group quest without checking the tag, which
        // is passed on as Param1.
        foreach (ushort qId in m_AddDanceGroupQuestList)
        {
            CQuestDocNew pDoc = StaticData.QuestNewMgr.GetQuestByID(qId);
            if (pDoc != null)
            {
                IQuestComplete complete = pDoc.GetComplete(Quest_Complete_Type.Quest_Complete_HasDanceGroup);
                if (complete != null)
                {
                    if (complete is QuestCompleteHasDanceGroup)
                    {
                        GameMsg_C2S_ClientCompleteQuest msg = new GameMsg_C2S_ClientCompleteQuest();
                        msg.m_QuestID = qId;
                        msg.m_Param1 = nTag;
                        msg.m_QuestType = Quest_Complete_Type.Quest_Complete_HasDanceGroup;
                        msg.m_Param2 = 0;
                        MainLogic.SendMsg(msg);
                    }
                    else
                    {
                        Debug.LogError("Invalid Complete : completetype = " + complete.CompleteType);
                    }
                }
            }
            else
            {
                Debug.LogError("Invalid quest id : id = " + qId);
            }
        }
    }

    //添加好友触发
    private static void OnAddFriendCountCall(ushort nTag)
    {
        foreach (ushort qId in m_FriendQuestList)
        {
            CQuestDocNew pDoc = StaticData.QuestNewMgr.GetQuestByID(qId);
            if (pDoc != null)
            {
                IQuestComplete complete = pDoc.GetComplete(Quest_Complete_Type.Quest_Complete_FriendCount);
                if (complete != null)
                {
                    if (complete is QuestCompleteFriendCount)
                    {
                        QuestCompleteFriendCount pQuest = complete as QuestCompleteFriendCount;
                        // Sends only once the reported count reaches the requirement, e.g. a
                        // requirement of 5 sends for a tag of 6 but not for a tag of 4.
                        if (pQuest.FriendCount <= nTag)
                        {
                            GameMsg_C2S_ClientCompleteQuest msg = new GameMsg_C2S_ClientCompleteQuest();
                            msg.m_QuestID = qId;
                            msg.m_Param1 = nTag;
                            msg.m_QuestType = Quest_Complete_Type.Quest_Complete_FriendCount;
                            msg.m_Param2 = 0;
                            MainLogic.SendMsg(msg);
                        }
                    }
                    else
                    {
                        Debug.LogError("Invalid Complete : completetype = " + complete.CompleteType);
                    }
                }
            }
            else
            {
                Debug.LogError("Invalid quest id : id = " + qId);
            }
        }
    }

    //使用场景触发
    private static void OnLocaltionChangedCall(ushort nTag)
    {
        // Only quests indexed under this exact location are sent, with type OpenComponent and the
        // location as Param1.
        if (m_LocaltionQuestDic.ContainsKey(nTag))
        {
            List<ushort> questlist = m_LocaltionQuestDic[nTag];
            foreach (ushort id in questlist)
            {
                GameMsg_C2S_ClientCompleteQuest msg = new GameMsg_C2S_ClientCompleteQuest();
                msg.m_QuestID = id;
                msg.m_Param1 = nTag;
                msg.m_QuestType = Quest_Complete_Type.Quest_Complete_OpenComponent;
                msg.m_Param2 = 0;
                MainLogic.SendMsg(msg);
            }
        }
    }

    //更换服装触发
    private static void OnClothChangedCall(ushort nTag)
    {
        // The tag is the cloth item ID; every quest indexed under it is sent.
        if (m_UseClothQuestDic.ContainsKey(nTag))
        {
            List<ushort> questlist = m_UseClothQuestDic[nTag];
            foreach (ushort id in questlist)
            {
                GameMsg_C2S_ClientCompleteQuest msg = new GameMsg_C2S_ClientCompleteQuest();
                msg.m_QuestID = id;
                msg.m_Param1 = nTag;
                msg.m_QuestType = Quest_Complete_Type.Quest_Complete_UseCloth;
                msg.m_Param2 = 0;
                MainLogic.SendMsg(msg);
            }
        }
    }

    //使用功能触发
    private static void OnUseFunctionCall(ushort nTag)
    {
        CompleteUseFunction func = (CompleteUseFunction)nTag;
        if (m_FunctionQuestDic.ContainsKey(func))
        {
            List<ushort> questlist = m_FunctionQuestDic[func];
            foreach (ushort id in questlist)
            {
                GameMsg_C2S_ClientCompleteQuest msg = new GameMsg_C2S_ClientCompleteQuest();
                msg.m_QuestID = id;
                msg.m_Param1 = nTag;
                msg.m_QuestType = Quest_Complete_Type.Quest_Complete_UseFunction;
                msg.m_Param2 = 0;
                MainLogic.SendMsg(msg);
            }
        }
    }

    //清空任务数据
    private static void ClearListData()
    {
        // The friend and dance-group lists are not cleared here, so RemoveQuestEvent leaves their
        // listeners registered.
        m_QuestDic.Clear();
        m_UseItemQuestDic.Clear();
        m_UseClothQuestDic.Clear();
        m_FunctionQuestDic.Clear();
        m_LocaltionQuestDic.Clear();

        // The indexes are cleared before these calls, so each of the three listeners finds its
        // index empty and is removed.
        RemoveQuestEvent<ushort>("ChangeCloth", OnClothChangedCall);
        RemoveQuestEvent<ushort>("QuestFunction", OnUseFunctionCall);
        RemoveQuestEvent<ushort>("ChangeLocaltion", OnLocaltionChangedCall);
        m_EventList.Clear();
    }

    //////////解析接口

    //从列表解析
    public static void AddQuest(GameMsg_S2C_GetQuestList msgList)
    {
        // Rebuilds everything from the full list and sets the counter to the number of quests in
        // state 4, e.g. 2 of 5 quests in state 4 gives 2.
        ClearListData();
        ushort nCount = 0;
        // Only the first m_nCount entries of m_questList are read.
        for (int i = 0; i < msgList.m_nCount; i++)
        {
            QuestInfo pInfo = msgList.m_questList[i];
            AddQuest(pInfo);
            if (pInfo.m_nState == 4)
            {
                nCount++;
            }
        }
        UpdateNewQuestCount(nCount);
    }

    /// <summary>
    /// Copies only the ID, state and targets; name, description and rewards keep their defaults.
    /// </summary>
    public static void AddQuest(GameMsg_S2C_AcceptQuestResult msg)
    {
        QuestItem questItem = new QuestItem();
        questItem.m_nQuestID = msg.m_nQuestID;
        questItem.m_nState = msg.m_nState;
        for (int i = 0; i < msg.m_listTarget.Count; i++)
        {
            QuestTargetSend pTarget = msg.m_listTarget[i];
            // Null targets are skipped; the others are copied so the message's objects are not
            // shared.
            if (pTarget != null)
            {
                QuestTargetSend info = new QuestTargetSend();
                info.m_ntype = pTarget.m_ntype;
                info.m_nItem = pTarget.m_nItem;
                info.m_nRequireCount = pTarget.m_nRequireCount;
                info.m_nCompleteCount = pTarget.m_nCompleteCount;
                questItem.m_listTarget.Add(info);
            }
        }

        // A known ID is replaced without being classified again, which keeps its index entries
        // from being added twice.
        if (m_QuestDic.ContainsKey(questItem.m_nQuestID))
        {
            m_QuestDic[questItem.m_nQuestID] = questItem;
        }
        else
        {
            m_QuestDic.Add(questItem.m_nQuestID, questItem);
            QuestIDClassify(questItem.m_nQuestID);
        }
        // Sets the counter to 1 whatever the quest's state.
        UpdateNewQuestCount(1);
    }

    //从任务信息解析
    public static void AddQuest(QuestInfo orgQuestInfo)
    {
        // Reads exactly m_nTargetCount targets from m_listTarget.
        QuestItem questItem = new QuestItem();
        questItem.m_nQuestID = orgQuestInfo.m_nQuestID;
        questItem.m_nType = orgQuestInfo.m_nType;
        questItem.m_strName = orgQuestInfo.m_strName;

        questItem.m_nState = orgQuestInfo.m_nState;
        questItem.m_strDes = orgQuestInfo.m_strDes;

        for(int i=0;i<orgQuestInfo.m_nTargetCount;i++)
        {
            QuestTargetSend orgTarget = orgQuestInfo.m_listTarget[i];
            if (orgTarget != null)
            {
                QuestTargetSend info = new QuestTargetSend();
                info.m_ntype = orgTarget.m_ntype;
                info.m_nItem = orgTarget.m_nItem;
                info.m_nRequireCount = orgTarget.m_nRequireCount;
                info.m_nCompleteCount = orgTarget.m_nCompleteCount;
                questItem.m_listTarget.Add(info);
            }
        }
        questItem.m_nMoney = orgQuestInfo.m_nMoney;
        questItem.m_nExp = orgQuestInfo.m_nExp;

        // Dictionary.Add throws if the ID is already stored, so this path expects an absent ID, as
        // after ClearListData in the list overload.
        m_QuestDic.Add(questItem.m_nQuestID, questItem);
        QuestIDClassify(questItem.m_nQuestID);
    }

    //拍照类的任务
    public static Dictionary<CompleteUseFunction, ushort> GetPhotoGraphQuest()
    {
        // Only quests in state 3 are considered; when two quests use the same photograph function
        // the later one is kept.
        Dictionary<CompleteUseFunction, ushort> dic = new Dictionary<CompleteUseFunction, ushort>();
        foreach (KeyValuePair<ushort, QuestItem> pItem in m_QuestDic)
        {
            if (pItem.Value.m_nState != 3)
            {
                continue;
            }
            // Only a UseFunction condition whose function is one of the four photograph values is
            // recorded; other functions fall to the default case.
            CQuestDocNew pDoc = StaticData.QuestNewMgr.GetQuestByID(pItem.Value.m_nQuestID);
            if (pDoc != null)
            {
                IQuestComplete complete = pDoc.GetComplete(Quest_Complete_Type.Quest_Complete_UseFunction);
                if (complete != null)
                {
                    QuestCompleteUseFunction func = complete as QuestCompleteUseFunction;
                    switch (func.Function)
                    {
                        case CompleteUseFunction.UF_PhotographLover:
                            dic[CompleteUseFunction.UF_PhotographLover] = pItem.Key;
                            break;
                        case CompleteUseFunction.UF_PhotographMuti:
                            dic[CompleteUseFunction.UF_PhotographMuti] = pItem.Key;
                            break;
                        case CompleteUseFunction.UF_PhotographSingle:
                            dic[CompleteUseFunction.UF_PhotographSingle] = pItem.Key;
                            break;
                        case CompleteUseFunction.UF_PhotographSuccess:
                            dic[CompleteUseFunction.UF_PhotographSuccess] = pItem.Key;
                            break;
                        default:
                            break;
                    }
                }
            }
            else
            {
                Debug.LogError("GetPhotoGraphQuest::qDoc == null");
            }
        }
        return dic;
    }

    //Openui with id
    public static List<ushort> GetOpenUIQuest(ushort nLocaltion)
    {
        // Collects quests in state 3 whose OpenComponent condition names this component; returns
        // an empty list when none match.
        List<ushort> mResult = new List<ushort>();
        foreach (KeyValuePair<ushort, QuestItem> pItem in m_QuestDic)
        {
            if (pItem.Value.m_nState != 3)
            {
                continue;
            }
            CQuestDocNew pDoc = StaticData.QuestNewMgr.GetQuestByID(pItem.Key);
            if (pDoc != null)
            {
                IQuestComplete complete = pDoc.GetComplete(Quest_Complete_Type.Quest_Complete_OpenComponent);
                if (complete != null)
                {
                    QuestCompleteOpenComponent component = complete as QuestCompleteOpenComponent;
                    if (component.ComponentID == nLocaltion)
                    {
                        mResult.Add(pItem.Key);
                    }
                }
            }
            else
            {
                Debug.LogError("GetOpenUIQuest::qDoc == null");
            }
        }
        return mResult;
    }

    //UseCloth with id
    public static List<ushort> GetUseClothQuest(ushort nItemType)
    {
        // Returns the index's own list, so changes made by the caller alter the index; null when
        // no quest uses this cloth.
        if (m_UseClothQuestDic.ContainsKey(nItemType))
        {
            return m_UseClothQuestDic[nItemType];
        }
        return null;
    }

    //取得任务
    public static QuestItem GetQuestByID(ushort nID)
    {
        if (m_QuestDic.ContainsKey(nID))
        {
            return m_QuestDic[nID];
        }
        return null;
    }

    //设置任务状态
    public static void SetQuestState(ushort nID, byte nState, List<QuestTargetSend> targetList)
    {
        // The state is set first, so state 5 removes the quest and the target updates that follow
        // find nothing and are dropped.
        SetQuestState(nID, nState);

        foreach(QuestTargetSend target in targetList)
        {
            UpdateQuestTarget(target, nID);
        }
    }

    public static void SetQuestState(ushort nID, byte nState)
    {
        if (m_QuestDic.ContainsKey(nID))
        {
            QuestItem pQuestItem = m_QuestDic[nID];
            pQuestItem.m_nState = nState;
            // The removed ID stays in the condition indexes, because only m_QuestDic is changed.
            if (nState == 5)
            {
                m_QuestDic.Remove(nID);
            }
            if (nState == 4)
            {
                // Sets the counter to 1 rather than adding one.
                UpdateNewQuestCount(1);
            }
        }
        else
        {
            Debug.LogError("SetQuestState , Invalid quest id : " + nID + " , state : " + nState);
        }
    }

    //更新任务进度
    public static void UpdateQuestTarget(QuestTargetSend pMsgTargetSend, ushort nQuestID)
    {
        // Unknown quest IDs are ignored without a log.
        if (m_QuestDic.ContainsKey(nQuestID))
        {
            QuestItem pQuestItem = m_QuestDic[nQuestID];
            if (pQuestItem != null)
            {
                bool exits = false;
                foreach (QuestTargetSend target in pQuestItem.m_listTarget)
                {
                    // A target matches on both type and item, and only its completion count is
                    // updated.
                    if ((target != null) && (target.m_ntype == pMsgTargetSend.m_ntype) && (target.m_nItem == pMsgTargetSend.m_nItem))
                    {
                        target.m_nCompleteCount = pMsgTargetSend.m_nCompleteCount;
                        exits = true;
                        break;
                    }
                }
                if (!exits)
                {
                    // An unmatched target is stored as the caller's object itself, not a copy.
                    pQuestItem.m_listTarget.Add(pMsgTargetSend);
                }
            }
        }
    }

    //检查任务是否已存在
    public static bool ExitQuest(ushort questId)
    {
        bool isOk = m_QuestDic.ContainsKey(questId);
        return isOk;
    }

    //取得所有的任务
    public static List<QuestItem> GetQuests()
    {
        return OrderQuestList();
    }

    //任务排序
    private static List<QuestItem> OrderQuestList()
    {
        // The list holds the same QuestItem objects as the dictionary, so the state rewrites below
        // change the stored quests too.
        QuestItem[] itemArray = new QuestItem[m_QuestDic.Count];
        m_QuestDic.Values.CopyTo(itemArray, 0);
        List<QuestItem> result = new List<QuestItem>(itemArray);
        foreach (QuestItem item in result)
        {
            CQuestDocNew quest = StaticData.QuestNewMgr.GetQuestByID(item.m_nQuestID);
            // Recharge quests get their state from the current recharge check: 4 when enough,
            // otherwise 3. This runs on every call before sorting.
            if ((quest != null) && quest.IsRechargeQuest())
            {
                if (quest.IsRechargeItemEnough())
                {
                    item.m_nState = 4;
                }
                else
                {
                    item.m_nState = 3;
                }
            }
        }
        // Uses QuestItem's IComparable ordering.
        result.Sort();
        return result;
    }

    /// <summary>
    /// Returns the values in ascending key order.
    /// </summary>
    private static List<QuestItem> OrderQuestList(Dictionary<ushort, QuestItem> dic)
    {
        List<QuestItem> list = new List<QuestItem>();
        List<ushort> orderList = new List<ushort>();

        foreach (ushort k in dic.Keys)
        {
            orderList.Add(k);
        }
        orderList.Sort();
        foreach (ushort s in orderList)
        {
            list.Add(dic[s]);
        }
        return list;
    }

    public static void ClearQuestCache()
    {
        // Only the quest store is cleared; the condition indexes and listeners stay.
        m_QuestDic.Clear();
    }

    //////////红点接口
    public static void UpdateNewQuestCount(ushort questCount)
    {
        m_nNewQuestCount = questCount;
        // DONT_REQUIRE_LISTENER lets the broadcast go out even when nothing is listening.
        Messenger.Broadcast("QuestUpdateTips", MessengerMode.DONT_REQUIRE_LISTENER);
    }

    //是否可领取任务奖励
    public static bool HasUnQuestReward()
    {
        return m_nNewQuestCount > 0;
    }
}


/// <summary>
/// Client copy of one quest; CompareTo orders quests for display.
/// </summary>
public class QuestItem : IComparable
{
    public ushort m_nQuestID;
    public byte m_nType;
    public string m_strName;
    //具体见服务器的任务状态
    public byte m_nState;
    public string m_strDes;
    public List<QuestTargetSend> m_listTarget = new List<QuestTargetSend>();
    public uint m_nMoney;
    public uint m_nExp;

    /// <summary>
    /// Higher state sorts first, e.g. state 4 before state 3. Equal states then sort by type rank,
    /// with lower ranks first: Daily (4) against Guide (0) gives 4 - 0 = 4, so Guide comes first. A
    /// missing definition logs and compares equal.
    /// </summary>
    int IComparable.CompareTo(object obj)
    {
        QuestItem a = this;
        QuestItem b = obj as QuestItem;
        if ((b == null) || (a == b))
        {
            return 0;
        }

        CQuestDocNew docA = StaticData.QuestNewMgr.GetQuestByID(a.m_nQuestID);
        CQuestDocNew docB = StaticData.QuestNewMgr.GetQuestByID(b.m_nQuestID);
        if (docA == null || docB == null)
        {
            Debug.LogError("QuestItem Invalid ItemType!xid = " + a.m_nQuestID + " , yid = " + b.m_nQuestID);
            return 0;
        }

        if (a.m_nState > b.m_nState)
        {
            return -1;
        }
        else if (a.m_nState < b.m_nState)
        {
            return 1;
        }

        int valueA = GetQuestTypeSortValue(docA.BaseInfo.QuestType);
        int valueB = GetQuestTypeSortValue(docB.BaseInfo.QuestType);
        return valueA - valueB;
    }

    /// <summary>
    /// Matches on item ID alone, whatever the target type, and returns the first match's count; 0
    /// when none match.
    /// </summary>
    public uint GetTargetTimes(ushort id)
    {
        foreach (QuestTargetSend info in this.m_listTarget)
        {
            if (info.m_nItem == id)
            {
                return info.m_nCompleteCount;
            }
        }
        return 0;
    }

    /// <summary>
    /// Rank used by CompareTo: Guide 0, Grow 1, Activity 2, Custom 3, Daily 4, and any other type
    /// 100, so unknown types sort last.
    /// </summary>
    private static int GetQuestTypeSortValue(byte questType)
    {
        eQuestTypeNew type = (eQuestTypeNew)questType;
        switch (type)
        {
            case eQuestTypeNew.eQuestTypeNew_Guide:
                return 0;
            case eQuestTypeNew.eQuestTypeNew_Grow:
                return 1;
            case eQuestTypeNew.eQuestTypeNew_Activity:
                return 2;
            case eQuestTypeNew.eQuestTypeNew_Custom:
                return 3;
            case eQuestTypeNew.eQuestTypeNew_Daily:
                return 4;
            default:
                return 100;
        }
    }
}
