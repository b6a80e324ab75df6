/*
 * Models a quest document as base info plus four keyed sections: entry conditions, completion
 * requirements, rewards and destroy rules. Each section maps a type enum to an object that loads
 * and saves its own payload. Conditions come from a factory that maps each condition type to a
 * concrete class and throws on any other type, and the other sections call matching Create
 * factories. Load and Save share one layout: base info, then for each section a ushort count
 * followed by pairs of a ushort type code and that entry's payload. The other methods fetch,
 * create on demand or remove entries, and derive reward text, reward items and the items, function
 * or component a completion step requires.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace QuestEditor.LogicScripts.CalvatiaWorld
{
    /// <summary>
    /// Base for quest conditions. Each subclass reports its type, reads and writes its own payload,
    /// and exposes its setting as an untyped object.
    /// </summary>
    internal abstract class IQuestCondition
    {
        protected IQuestCondition()
        {
        }

        public abstract Quest_Condition_Type ConditionType { get; }

        public abstract void Load(XQFileStream xFs);

        public abstract void Save(XQFileStream xFs);

        public abstract object Value { get; set; }

        /// <summary>
        /// Returns a fresh, unloaded instance for the type, which Load then fills. Any type outside
        /// the fifteen listed cases reaches the ArgumentException naming that type, so an unknown
        /// condition code in a stream aborts CQuestDocNew.Load.
        /// </summary>
        public static IQuestCondition Create(Quest_Condition_Type type)
        {
            switch (type)
            {
                case Quest_Condition_Type.Quest_Condition_LevelMin:
                    return new QuestConditionLevelMin();
                case Quest_Condition_Type.Quest_Condition_Sex:
                    return new QuestConditionSex();
                case Quest_Condition_Type.Quest_Condition_VipLevel:
                    return new QuestConditionVipLevel();
                case Quest_Condition_Type.Quest_Condition_XingZuo:
                    return new QuestConditionXingZuo();
                case Quest_Condition_Type.Quest_Condition_HasLover:
                    return new QuestConditionHasLover();
                case Quest_Condition_Type.Quest_Condition_HasMarried:
                    return new QuestConditionHasMarried();
                case Quest_Condition_Type.Quest_Condition_Intimacy:
                    return new QuestConditionIntimacy();
                case Quest_Condition_Type.Quest_Condition_PreQuest:
                    return new QuestConditionPreQuest();
                case Quest_Condition_Type.Quest_Condition_ObtainItem:
                    return new QuestConditionObtainItem();
                case Quest_Condition_Type.Quest_Condition_UseItem:
                    return new QuestConditionUseItem();
                case Quest_Condition_Type.Quest_Condition_HasDanceGroup:
                    return new QuestConditionHasDanceGroup();
                case Quest_Condition_Type.Quest_Condition_DanceGroupContribution:
                    return new QuestConditionDanceGroupContribution();
                case Quest_Condition_Type.Quest_Condition_DanceGroupLevel:
                    return new QuestConditionDanceGroupLevel();
                case Quest_Condition_Type.Quest_Condition_Item:
                    return new QuestConditionItem();
                case Quest_Condition_Type.Quest_Condition_ChargeVersion:
                    return new QuestConditionChargeVersion();
            }
            throw new System.ArgumentException("Invalid condition type " + type.ToString());
        }
    }
}
namespace QuestEditor.LogicScripts
{
    using CalvatiaWorld;

    #region  完成
    /// <summary>
    /// Each section can hold at most one entry per type, because its dictionary is keyed by that
    /// type.
    /// </summary>
    public class CQuestDocNew
    {
        private CQuestDocNewBaseInfo	m_BaseInfo = new CQuestDocNewBaseInfo();

        private Dictionary<Quest_Condition_Type, IQuestCondition> m_Condition = new Dictionary<Quest_Condition_Type, IQuestCondition>();
        private Dictionary<Quest_Complete_Type, IQuestComplete> m_Complete = new Dictionary<Quest_Complete_Type, IQuestComplete>();
        private Dictionary<Quest_Reward_Type, IQuestReward> m_Reward = new Dictionary<Quest_Reward_Type, IQuestReward>();
        private Dictionary<Quest_Destroy_Type, IQuestDestroy> m_Destroy = new Dictionary<Quest_Destroy_Type, IQuestDestroy>();

        public CQuestDocNew()
        {

        }

        public CQuestDocNewBaseInfo BaseInfo
        {
            get { return m_BaseInfo; }
            set { m_BaseInfo = value; }
        }

        /// <summary>
        /// Expects a freshly built instance. The dictionaries are not cleared, so a type code
        /// repeated within a section, or one already loaded by an earlier call, makes
        /// Dictionary.Add throw an ArgumentException.
        /// </summary>
        public void Load(XQFileStream xFs)
        {
            //基础数据
            m_BaseInfo.Load(xFs);

            // 条件
            ushort uConditionNum = 0;
            xFs.ReadUShort(ref uConditionNum);

            // A count of 0 reads no entries, and the section then contributes only its count to
            // the stream.
            for (int i = 0; i != uConditionNum; ++i)
            {
                ushort uConditionID = 0;
                xFs.ReadUShort(ref uConditionID);
                // The raw code is cast to the enum without any check of its own; Create is the
                // step that rejects codes it has no class for.
                Quest_Condition_Type condition_type = (Quest_Condition_Type)uConditionID;
                // Load is called right after Create because each entry's payload follows its type
                // code directly in the stream.
                IQuestCondition conditionData = IQuestCondition.Create(condition_type);
                conditionData.Load(xFs);
                m_Condition.Add(condition_type, conditionData);
            }

            // 完成
            uConditionNum = 0;
            xFs.ReadUShort(ref uConditionNum);

            // Same count-then-pairs pattern as the conditions, applied to completion requirements,
            // then rewards, then destroy rules, in that fixed order.
            for (int i = 0; i != uConditionNum; ++i)
            {
                ushort uConditionID = 0;
                xFs.ReadUShort(ref uConditionID);
                Quest_Complete_Type complete_type = (Quest_Complete_Type)uConditionID;
                IQuestComplete completeData = IQuestComplete.Create(complete_type);
                completeData.Load(xFs);
                m_Complete.Add(complete_type, completeData);
            }

            // 奖励
            uConditionNum = 0;
            xFs.ReadUShort(ref uConditionNum);

            for (int i = 0; i != uConditionNum; ++i)
            {
                ushort uConditionID = 0;
                xFs.ReadUShort(ref uConditionID);
                Quest_Reward_Type reward_type = (Quest_Reward_Type)uConditionID;
                IQuestReward rewardData = IQuestReward.Create(reward_type);
                rewardData.Load(xFs);
                m_Reward.Add(reward_type, rewardData);
            }

            // 销毁
            uConditionNum = 0;
            xFs.ReadUShort(ref uConditionNum);

            for (int i = 0; i != uConditionNum; ++i)
            {
                ushort uConditionID = 0;
                xFs.ReadUShort(ref uConditionID);
                Quest_Destroy_Type destroy_type = (Quest_Destroy_Type)uConditionID;
                IQuestDestroy destroyData = IQuestDestroy.Create(destroy_type);
                destroyData.Load(xFs);
                m_Destroy.Add(destroy_type, destroyData);
            }
        }

        /// <summary>
        /// Writes the layout Load reads: base info, then for each section its count and its
        /// type-code and payload pairs. Entries are written in dictionary enumeration order, and
        /// each count is cast to ushort.
        /// </summary>
        public void Save(XQFileStream xFs)
        {
            m_BaseInfo.Save(xFs);


            xFs.WriteUShort((ushort)m_Condition.Count);

            foreach (var item in m_Condition)
            {
                xFs.WriteUShort((ushort)item.Key);
                item.Value.Save(xFs);
            }

            xFs.WriteUShort((ushort)m_Complete.Count);

            foreach (var item in m_Complete)
            {
                xFs.WriteUShort((ushort)item.Key);
                item.Value.Save(xFs);
            }

            xFs.WriteUShort((ushort)m_Reward.Count);

            foreach (var item in m_Reward)
            {
                xFs.WriteUShort((ushort)item.Key);
                item.Value.Save(xFs);
            }

            xFs.WriteUShort((ushort)m_Destroy.Count);

            foreach (var item in m_Destroy)
            {
                xFs.WriteUShort((ushort)item.Key);
                item.Value.Save(xFs);
            }
        }


        /// <summary>
        /// Returns null when the quest has no condition of that type.
        /// </summary>
        internal IQuestCondition GetCondition(Quest_Condition_Type type)
        {
            IQuestCondition condition = null;
            if (m_Condition.TryGetValue(type, out condition))
            {
                return condition;
            }
            return null;
        }

        /// <summary>
        /// Returns the existing condition, or creates, registers and returns a default one, so an
        /// editing caller never gets null. For an unsupported type the factory throws before
        /// anything is added.
        /// </summary>
        internal IQuestCondition GetOrCreateCondition(Quest_Condition_Type type)
        {
            IQuestCondition condition = GetCondition(type);
            if (condition == null)
            {
                condition = IQuestCondition.Create(type);
                m_Condition.Add(type, condition);
            }
            return condition;
        }

        /// <summary>
        /// Removing a type that is not present has no effect.
        /// </summary>
        internal void RemoveCondition(Quest_Condition_Type type)
        {
            m_Condition.Remove(type);
        }

        /// <summary>
        /// TryGetValue leaves the local as null on a miss, so an absent type returns null.
        /// </summary>
        internal IQuestComplete GetComplete(Quest_Complete_Type type)
        {
            IQuestComplete condition = null;
            m_Complete.TryGetValue(type, out condition);

            return condition;
        }

        /// <summary>
        /// Same get-or-create pattern as conditions: a new entry from IQuestComplete.Create is
        /// added only when none exists.
        /// </summary>
        internal IQuestComplete GetOrCreateComplete(Quest_Complete_Type type)
        {
            IQuestComplete condition = GetComplete(type);
            if (condition == null)
            {
                condition = IQuestComplete.Create(type);
                m_Complete.Add(type, condition);
            }
            return condition;
        }

        /// <summary>
        /// A quest counts as a recharge quest exactly when it has an obtain-item completion entry,
        /// whatever that entry contains.
        /// </summary>
        internal bool IsRechargeQuest()
        {
            return GetComplete(Quest_Complete_Type.Quest_Complete_ObtainItem) != null;
        }

        /// <summary>
        /// Returns true without checking anything when the quest is not a recharge quest, or when
        /// there is no main player or item store. Otherwise every required item must be held in at
        /// least its required quantity. For example, needing 3 of an item while holding 2 returns
        /// false, and so does an item the player lacks entirely.
        /// </summary>
        internal bool IsRechargeItemEnough()
        {
            if (IsRechargeQuest() && NewPlayer.MainPlayer != null && NewPlayer.MainPlayer.RoleItem != null)
            {
                var Comp = GetComplete(Quest_Complete_Type.Quest_Complete_ObtainItem) as QuestCompleteObtainItem;
                if (Comp != null)
                {
                    // An entry that lists no items passes, because the loop never reaches a false
                    // return.
                    foreach (QuestCompleteItem item in Comp.Items)
                    {
                        var roleItem = NewPlayer.MainPlayer.RoleItem.GetItemByType(item.Item.ItemID);
                        if (roleItem == null || roleItem.Count < item.Item.QuantityRequired)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // The entry exists but is not a QuestCompleteObtainItem, so after logging it
                    // is treated as not enough.
                    Debug.LogError("Quest Error ! IsRechargeItemEnough QuestCompleteObtainItem = null!");
                    return false;
                }

            }
            return true;

        }

        internal void RemoveComplete(Quest_Complete_Type type)
        {
            m_Complete.Remove(type);
        }

        internal IQuestReward GetReward(Quest_Reward_Type type)
        {
            IQuestReward condition = null;
            m_Reward.TryGetValue(type, out condition);

            return condition;
        }

        internal IQuestReward GetOrCreateReward(Quest_Reward_Type type)
        {
            IQuestReward condition = GetReward(type);
            if (condition == null)
            {
                condition = IQuestReward.Create(type);
                m_Reward.Add(type, condition);
            }
            return condition;
        }

        /// <summary>
        /// Like the other Remove methods, an absent type is ignored.
        /// </summary>
        internal void RemoveReward(Quest_Reward_Type type)
        {
            m_Reward.Remove(type);
        }


        internal IQuestDestroy GetDestroy(Quest_Destroy_Type type)
        {
            IQuestDestroy condition = null;
            m_Destroy.TryGetValue(type, out condition);

            return condition;
        }

        internal IQuestDestroy GetOrCreateDestroy(Quest_Destroy_Type type)
        {
            IQuestDestroy condition = GetDestroy(type);
            if (condition == null)
            {
                condition = IQuestDestroy.Create(type);
                m_Destroy.Add(type, condition);
            }
            return condition;
        }

        internal void RemoveDestroy(Quest_Destroy_Type type)
        {
            m_Destroy.Remove(type);
        }

        /// <summary>
        /// Joins the text of every reward except None and Item rewards, adding the end separator
        /// after each one. Trim then strips any of the separator's characters from both ends, which
        /// drops the trailing separator; for example, rewards "A" and "B" with separator "," build
        /// "A,B," and return "A,B". With no eligible rewards the result is empty.
        /// </summary>
        public string GetRewardString()
        {
            string rewardString = string.Empty;
            foreach (var item in m_Reward)
            {
                // The filter uses each entry's own RewardType, not its dictionary key.
                if (item.Value.RewardType != Quest_Reward_Type.Quest_Reward_None && item.Value.RewardType != Quest_Reward_Type.Quest_Reward_Item)
                {
                    rewardString += item.Value.GetRewardString()+ CompleteString.Instance.cs_End;
                }

            }

            // Trim works on single characters, so the separator's characters are also removed from
            // the start of the first reward's text if it begins with them.
            return rewardString.Trim(CompleteString.Instance.cs_End.ToCharArray());
        }

        /// <summary>
        /// Returns null when there is no item reward or the entry is not a QuestRewardItem.
        /// Otherwise it returns the male or the female item dictionary, chosen by bIsBoy.
        /// </summary>
        public Dictionary<ushort,CQuestItem> GetRewardItems(bool bIsBoy)
        {
            IQuestReward reward = GetReward(Quest_Reward_Type.Quest_Reward_Item);
            if (reward == null)
            {
                return null;
            }
            QuestRewardItem rewardItem = reward as QuestRewardItem;
            if (rewardItem == null)
            {
                return null;
            }
            else
            {
                if (bIsBoy)
                {
                    return rewardItem.MaleItem;
                }
                else
                {
                    return rewardItem.FemaleItem;
                }
            }
        }
        /// <summary>
        /// Collects the item ID of each item in the given completion entry, in the entry's own
        /// order. A missing entry gives an empty list, not null. The entry is treated as a
        /// QuestCompleteItemBase, and each of its items as a QuestCompleteItem.
        /// </summary>
        private List<ushort> GetCompleteItems(Quest_Complete_Type type)
        {
            List<ushort> items = new List<ushort>();
            IQuestComplete comp = GetComplete(type);
            if (comp != null)
            {
                QuestCompleteItemBase compItems = comp as QuestCompleteItemBase;
                foreach (IQuestComplete item in compItems.Items)
                {
                    QuestCompleteItem compItem = item as QuestCompleteItem;
                    items.Add(compItem.Item.ItemID);
                }
            }
            return items;
        }

        public List<ushort> GetCompleteUseItems()
        {
            return GetCompleteItems(Quest_Complete_Type.Quest_Complete_UseItem);
        }

        /// <summary>
        /// 0 means no item, both when the use-item entry is missing and when it lists no items.
        /// </summary>
        public ushort GetFirstCompleteUseItem()
        {
            List<ushort> items = GetCompleteUseItems();
            if (items.Count > 0)
            {
                return items[0];
            }
            return 0;
        }

        public List<ushort> GetCompleteUseCloths()
        {
            return GetCompleteItems(Quest_Complete_Type.Quest_Complete_UseCloth);
        }

        /// <summary>
        /// Same 0-for-none rule as the use-item version, applied to the use-cloth entry.
        /// </summary>
        public ushort GetFirstCompleteUseCloth()
        {
            List<ushort> items = GetCompleteUseCloths();
            if (items.Count > 0)
            {
                return items[0];
            }
            return 0;
        }

        public List<ushort> GetCompleteObtainItems()
        {
            return GetCompleteItems(Quest_Complete_Type.Quest_Complete_ObtainItem);
        }

        /// <summary>
        /// Same 0-for-none rule, applied to the obtain-item entry that IsRechargeQuest also checks.
        /// </summary>
        public ushort GetFirstCompleteObtainItem()
        {
            List<ushort> items = GetCompleteObtainItems();
            if (items.Count > 0)
            {
                return items[0];
            }
            return 0;
        }

        /// <summary>
        /// Falls back to UF_None when there is no use-function entry. If an entry under that key is
        /// some other class, it logs an error and also returns UF_None.
        /// </summary>
        public CompleteUseFunction GetCompleteFunction()
        {
            IQuestComplete comp = GetComplete(Quest_Complete_Type.Quest_Complete_UseFunction);
            if (comp != null)
            {
                if (comp is QuestCompleteUseFunction)
                {
                    QuestCompleteUseFunction compFunc = comp as QuestCompleteUseFunction;
                    return compFunc.Function;
                }
                else
                {
                    UnityEngine.Debug.LogError("GetCompleteFunction comp ivlalid! " + comp.CompleteType);
                }
            }
            return CompleteUseFunction.UF_None;
        }

        /// <summary>
        /// Returns the component ID of the open-component completion. It returns 0 when that entry
        /// is absent, and also when the entry is another class, after logging an error.
        /// </summary>
        public ushort GetCompleteLocation()
        {
            IQuestComplete comp = GetComplete(Quest_Complete_Type.Quest_Complete_OpenComponent);
            if (comp != null)
            {
                if (comp is QuestCompleteOpenComponent)
                {
                    QuestCompleteOpenComponent compLoc = comp as QuestCompleteOpenComponent;
                    return compLoc.ComponentID;
                }
                else
                {
                    UnityEngine.Debug.LogError("GetCompleteLocation comp ivlalid! " + comp.CompleteType);
                }
            }
            return 0;
        }
    }
    #endregion
}
