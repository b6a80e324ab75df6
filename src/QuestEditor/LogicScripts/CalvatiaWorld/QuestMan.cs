/*
 * Loads a quest set from a stream into a dictionary of new-format quest documents keyed by ID,
 * plus a header that holds ID bases and named quest groups. LoadQuest reads the header first
 * (quest base, group base, group count and groups), then a quest count and that many quest
 * documents. After loading, the manager's own ID generator is set to the highest quest ID and
 * highest group ID present, separately from the bases kept in the header. Lookups and removals
 * then work on the quest dictionary and on the header's group table.
 */
using System;
using System.Collections.Generic;


namespace QuestEditor.LogicScripts.CalvatiaWorld
{
    public class QuestMan
    {
        public QuestMan()
        {
        }

        private char[] m_szQuestBinData = new char[QuestMan.C_MAX_QUEST_DATA_SIZE];
        private const Int32 C_MAX_QUEST_DATA_SIZE = 64000;
        private List<int> QuestBinData = new List<int>(); // 用来放置二进制数据

        private Dictionary<ushort, CQuestDoc> mapQuestDoc = new Dictionary<ushort, CQuestDoc>();

        private Dictionary<ushort, CQuestDocNew> mapQuestDocNew = new Dictionary<ushort, CQuestDocNew>();

        // 所有类别索引
        private Dictionary<byte, Dictionary<ushort, CQuestDoc>> mapQusetDocTypeMap = new Dictionary<byte, Dictionary<ushort, CQuestDoc>>();

        private QuestHeader questHeader = new QuestHeader();

        /// <summary>
        /// This is a separate object from Header.IDGenerator. LoadQuest sets this one from the
        /// highest IDs found, while the header's generator keeps the values read from the stream.
        /// </summary>
        private CQuestIDGenerator			m_IDGenerator = new CQuestIDGenerator();
        public CQuestIDGenerator IDGenerator
        {
            get
            {
                return this.m_IDGenerator;
            }
            set
            {
                this.m_IDGenerator = value;
            }
        }

        public QuestHeader Header
        {
            get { return this.questHeader; }
        }

        public Dictionary<ushort, CQuestDoc> QuestDoc
        {
            get { return this.mapQuestDoc; }
        }

        public Dictionary<ushort, CQuestDocNew> QuestDocNew
        {
            get { return this.mapQuestDocNew; }
        }

        public Boolean LoadQuestBinaryData(string pszFileName)
        {
            return false;
        }

        /// <summary>
        /// Removes the group only from the header's table, and an absent ID has no effect.
        /// </summary>
        public void RemoveGroup(ushort groupID)
        {
            this.Header.Group.Remove(groupID);
        }

        public void RemoveQuest(ushort questID)
        {
            this.mapQuestDocNew.Remove(questID);
        }

        /// <summary>
        /// Clears the quest map before reading, so a load replaces the earlier set instead of
        /// merging with it. A quest ID that appears twice in the stream makes Dictionary.Add throw.
        /// It returns true whenever it completes.
        /// </summary>
        public Boolean LoadQuest(XQFileStream xFs)
        {
            mapQuestDocNew.Clear();
            this.questHeader.LoadHeader(xFs);

            ushort numberOfQuest = 0;
            xFs.ReadUShort(ref numberOfQuest);
            for (int i = 0; i != numberOfQuest; ++i)
            {
                CQuestDocNew newQuest = new CQuestDocNew();
                newQuest.Load(xFs);
                this.mapQuestDocNew.Add(newQuest.BaseInfo.ID, newQuest);
            }

            // For example, quests with IDs 3, 7 and 5 leave QuestIDBase at 7. With no quests, or
            // no groups, the matching base becomes 0.
            this.IDGenerator.QuestIDBase = GetMaxQuestID();
            this.IDGenerator.GroupIDBase = GetMaxGroupID();

            return true;
        }

        /// <summary>
        /// Scans the BaseInfo.ID of each document rather than the dictionary keys. Starting from 0
        /// means an empty map yields 0.
        /// </summary>
        private ushort GetMaxQuestID()
        {
            ushort maxID = 0;
            foreach (var item in this.mapQuestDocNew)
            {
                if (item.Value.BaseInfo.ID > maxID)
                {
                    maxID = item.Value.BaseInfo.ID;
                }
            }
            return maxID;
        }

        /// <summary>
        /// Scans the group IDs stored in the header's group records, which LoadHeader also uses as
        /// their keys.
        /// </summary>
        private ushort GetMaxGroupID()
        {
            ushort maxID = 0;
            foreach (var item in this.Header.Group)
            {
                if (item.Value.nGroupID > maxID)
                {
                    maxID = item.Value.nGroupID;
                }
            }
            return maxID;
        }


        public Boolean SaveQuest(string pszFileName)
        {
            return true;
        }

        // 目标用新结构代替
        public Boolean Add(CQuestDoc quest)
        {
            return false;
        }

        public CQuestDocNew GetQuestByID(ushort id)
        {
            CQuestDocNew quest = null;
            this.mapQuestDocNew.TryGetValue(id, out quest);

            return quest;
        }

        public Dictionary<ushort, CQuestDoc> GetQuestListByType(byte nType)
        {
            return null;
        }
    }

    /// <summary>
    /// A group record in the stream is its ushort ID followed by its name string.
    /// </summary>
    public class QuestGroup
    {
        public ushort nGroupID;
        public String strGroupName;

        public QuestGroup()
        {

        }

        public void ReadDoc(XQFileStream pFs)
        {
            pFs.ReadUShort(ref this.nGroupID);
            this.strGroupName = pFs.ReadString();
        }

        public void WriteDoc(XQFileStream pFs)
        {
            pFs.WriteUShort(this.nGroupID);
            pFs.WriteString2(this.strGroupName);
        }
    }

    public class QuestIDGenerator
    {
        private ushort groupIDBase;
        public ushort GroupIDBase
        {
            get
            {
                return this.groupIDBase;
            }
            set
            {
                this.groupIDBase = value;
            }
        }

        private ushort questIDBase;
        public ushort QuestIDBase
        {
            get
            {
                return this.questIDBase;
            }
            set
            {
                this.questIDBase = value;
            }
        }
    }

    public class QuestHeader
    {
        private QuestIDGenerator questIDGenerator = new QuestIDGenerator();
        private Dictionary<ushort, QuestGroup> questGroup = new Dictionary<ushort, QuestGroup>();

        public Dictionary<ushort, QuestGroup> Group
        {
            get { return this.questGroup; }
        }

        public QuestIDGenerator IDGenerator
        {
            get { return this.questIDGenerator; }
        }

        /// <summary>
        /// Reads the quest base before the group base, the opposite of the order CQuestMan uses.
        /// Groups are stored through the indexer, so a repeated group ID overwrites the earlier one
        /// instead of throwing. It always returns true.
        /// </summary>
        public Boolean LoadHeader(XQFileStream xFs)
        {
            ushort idBase = 0;
            xFs.ReadUShort(ref idBase);
            this.questIDGenerator.QuestIDBase = idBase;
            xFs.ReadUShort(ref idBase);
            this.questIDGenerator.GroupIDBase = idBase;

            ushort nGroup = 0;
            xFs.ReadUShort(ref nGroup);
            this.questGroup.Clear();
            for (ushort i = 0; i < nGroup; ++i)
            {
                QuestGroup group = new QuestGroup();
                group.ReadDoc(xFs);
                this.questGroup[group.nGroupID] = group;
            }

            return true;
        }

        /// <summary>
        /// Writes in the order LoadHeader reads: quest base, group base, group count, then groups
        /// in dictionary enumeration order. It always returns true.
        /// </summary>
        public Boolean SaveHeader(XQFileStream xFs)
        {
            xFs.WriteUShort(this.questIDGenerator.QuestIDBase);
            xFs.WriteUShort(this.questIDGenerator.GroupIDBase);
            xFs.WriteUShort((ushort)this.questGroup.Count);
            foreach (KeyValuePair<ushort, QuestGroup> pair in this.questGroup)
            {
                pair.Value.WriteDoc(xFs);
            }

            return true;
        }
    }
}
