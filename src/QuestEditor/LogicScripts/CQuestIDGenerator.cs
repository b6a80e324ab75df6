/*
 * Hands out sequential group and quest IDs by incrementing two ushort counters whose starting
 * values are set through the properties.
 */
using System;

namespace QuestEditor.LogicScripts
{
    public class CQuestIDGenerator // 组ID和任务ID生成器
    {
        #region member variables
        private UInt16 m_nGroupIDBase;
        private UInt16 m_nQuestIDBase;
        #endregion

        #region member properties
        public ushort GroupIDBase
        {
            get
            {
                return m_nGroupIDBase;
            }

            set
            {
                m_nGroupIDBase = value;
            }
        }

        public ushort QuestIDBase
        {
            get
            {
                return m_nQuestIDBase;
            }

            set
            {
                m_nQuestIDBase = value;
            }
        }
        #endregion

        #region member functions
        public UInt16 GenerateGroupID()
        {
            // Pre-increment returns the new value: with GroupIDBase at 10 the calls give 11, then
            // 12. At 65535 the next value wraps to 0 in an unchecked context.
            return ++m_nGroupIDBase;
        }

        /// <summary>
        /// Same scheme for quests, using a counter independent of the group one.
        /// </summary>
        public UInt16 GenerateQuestID()
        {
            return ++m_nQuestIDBase;
        }
        #endregion
    }
}
