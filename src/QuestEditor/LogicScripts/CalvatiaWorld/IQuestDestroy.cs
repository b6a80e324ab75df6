/*
 * Builds and serializes the rules that remove a quest, the same way completion goals are handled:
 * Create turns a Quest_Destroy_Type into an empty rule, then Load and Save handle its payload.
 * Only level, divorce and leaving a dance group have classes; any other type throws.
 */
namespace QuestEditor.LogicScripts.CalvatiaWorld
{
    /// <summary>
    /// Base for one rule that removes a quest; each subclass reads and writes its own payload.
    /// </summary>
    public abstract class IQuestDestroy
    {
        protected IQuestDestroy()
        {
        }

        public abstract Quest_Destroy_Type DestroyType { get; }

        public abstract void Load(XQFileStream xFs);

        public abstract void Save(XQFileStream xFs);

        /// <summary>
        /// Abstract, so every rule class must supply both a getter and a setter.
        /// </summary>
        public abstract object Value { get; set; }

        public static IQuestDestroy Create(Quest_Destroy_Type type)
        {
            switch (type)
            {
                case Quest_Destroy_Type.Quest_Destroy_Level:
                    return new QuestDestroyLevel();
                case Quest_Destroy_Type.Quest_Destroy_Divorce:
                    return new QuestDestroyDivorce();
                case Quest_Destroy_Type.Quest_Destroy_LeaveDanceGroup:
                    return new QuestDestroyLeaveDanceGroup();
            }
            throw new System.ArgumentException("Invalid destroy type " + type.ToString());
        }
    }
}
