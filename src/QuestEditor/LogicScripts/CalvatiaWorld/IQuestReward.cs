/*
 * Builds and serializes quest rewards: Create maps each of seven Quest_Reward_Type values to a new
 * empty reward, which Load then fills from the stream. Any other value throws ArgumentException.
 * Value and GetRewardString have defaults that subclasses may replace.
 */
namespace QuestEditor.LogicScripts.CalvatiaWorld
{
    /// <summary>
    /// Base for one reward of a quest; each subclass reads and writes its own payload.
    /// </summary>
    public abstract class IQuestReward
    {
        protected IQuestReward()
        {
        }

        public abstract Quest_Reward_Type RewardType { get; }

        public abstract void Load(XQFileStream xFs);

        public abstract void Save(XQFileStream xFs);

        /// <summary>
        /// A virtual auto-property: a subclass that doesn't override it stores any object it is
        /// given, with no type check.
        /// </summary>
        public virtual object Value { get; set; }

        /// <summary>
        /// Item rewards are shown as items, not as text.
        /// </summary>
        public virtual string GetRewardString()
        {
            // Any reward class that doesn't override this yields empty text.
            return string.Empty;
        }

        public static IQuestReward Create(Quest_Reward_Type type)
        {
            switch (type)
            {
                case Quest_Reward_Type.Quest_Reward_Exp:
                    return new QuestRewardExp();
                case Quest_Reward_Type.Quest_Reward_Money:
                    return new QuestRewardMoney();
                case Quest_Reward_Type.Quest_Reward_Honor:
                    return new QuestRewardHonor();
                case Quest_Reward_Type.Quest_Reward_Contribution:
                    return new QuestRewardContribution();
                case Quest_Reward_Type.Quest_Reward_VipValue:
                    return new QuestRewardVipValue();
                case Quest_Reward_Type.Quest_Reward_Intimacy:
                    return new QuestRewardIntimacy();
                case Quest_Reward_Type.Quest_Reward_Item:
                    return new QuestRewardItem();
            }
            throw new System.ArgumentException("Invalid reward type " + type.ToString());
        }
    }
}
