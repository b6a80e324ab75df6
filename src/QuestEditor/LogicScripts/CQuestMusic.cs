/*
 * Holds one music goal of an old-format quest and moves it to and from an XQFileStream. ReadDoc
 * fills nineteen scalar fields in a fixed order, then reads the cloth table as a ushort count
 * followed by its items. WriteDoc writes the same sequence, so the two must change together. The
 * scalar properties are read-only, so these values change only through ReadDoc, while Cloth hands
 * out the live table.
 */
using System.Collections;

namespace QuestEditor.LogicScripts
{
    /// <summary>
    /// A music goal of a quest: the song and the room it must be danced in, the marks it must reach,
    /// and the clothes (item id to CQuestItem) it must be danced in. ReadDoc and WriteDoc share one
    /// layout.
    /// </summary>
    public class CQuestMusic
    {
        private ushort m_nMusicID;
        private ushort m_nSceneID;
        private ushort m_nDifficulty;
        private ushort m_nModelID;
        private ushort m_nMinPlayerNum;
        private ushort m_nSceneFriendCount;
        private bool m_bSceneLover;
        private ushort m_nSceneDanceGroup;
        /// <summary>
        /// A single byte in the file, unlike the ushort fields around it; changing its type changes
        /// the record width and shifts every later field.
        /// </summary>
        private byte m_nMinRank;
        private ushort m_nEvalLevel;
        private bool m_bFreeBattle;
        private bool m_bTeamBattle;
        /// <summary>
        /// This and m_nMinPerfect are the record's four-byte fields, the first unsigned and the
        /// second signed.
        /// </summary>
        private uint m_nMinScore;
        private int m_nMinPerfect;
        private ushort m_nMinConPerfect;
        private ushort m_nMinCombo;
        private ushort m_nMaxFail;
        private bool m_bConRequired;
        private ushort m_nQuantityRequired;
        private Hashtable m_Cloth = new Hashtable();

        public ushort MusicID
        {
            get { return m_nMusicID; }
        }

        public ushort SceneID
        {
            get { return m_nSceneID; }
        }

        public ushort Difficulty
        {
            get { return m_nDifficulty; }
        }

        public ushort ModelID
        {
            get { return m_nModelID; }
        }

        public ushort MinPlayerNum
        {
            get { return m_nMinPlayerNum; }
        }

        public ushort SceneFriendCount
        {
            get { return m_nSceneFriendCount; }
        }

        public bool SceneLover
        {
            get { return m_bSceneLover; }
        }

        public ushort SceneDanceGroup
        {
            get { return m_nSceneDanceGroup; }
        }

        public byte MinRank
        {
            get { return m_nMinRank; }
        }

        public ushort EvalLevel
        {
            get { return m_nEvalLevel; }
        }

        public bool FreeBattle
        {
            get { return m_bFreeBattle; }
        }

        public bool TeamBattle
        {
            get { return m_bTeamBattle; }
        }

        public uint MinScore
        {
            get { return m_nMinScore; }
        }

        public int MinPerfect
        {
            get { return m_nMinPerfect; }
        }

        public ushort MinConPerfect
        {
            get { return m_nMinConPerfect; }
        }

        public ushort MinCombo
        {
            get { return m_nMinCombo; }
        }

        public ushort MaxFail
        {
            get { return m_nMaxFail; }
        }

        public bool BConRequired
        {
            get { return m_bConRequired; }
        }

        public ushort QuantityRequired
        {
            get { return m_nQuantityRequired; }
        }

        /// <summary>
        /// Returns the table itself: entries a caller adds or removes are saved by the next
        /// WriteDoc and thrown away by the next ReadDoc.
        /// </summary>
        public Hashtable Cloth
        {
            get { return m_Cloth; }
        }

        public void ReadDoc(ref XQFileStream pfs)
        {
            // Reads must run in this order, which is the order WriteDoc writes in; one moved line
            // misplaces every field after it.
            pfs.ReadUShort(ref m_nMusicID);
            pfs.ReadUShort(ref m_nSceneID);
            pfs.ReadUShort(ref m_nDifficulty);
            pfs.ReadUShort(ref m_nModelID);
            pfs.ReadUShort(ref m_nMinPlayerNum);
            pfs.ReadUShort(ref m_nSceneFriendCount);
            pfs.ReadBool(ref m_bSceneLover);
            pfs.ReadUShort(ref m_nSceneDanceGroup);
            pfs.ReadByte(ref m_nMinRank);
            pfs.ReadUShort(ref m_nEvalLevel);
            pfs.ReadBool(ref m_bFreeBattle);
            pfs.ReadBool(ref m_bTeamBattle);
            pfs.ReadUInt(ref m_nMinScore);
            pfs.ReadInt(ref m_nMinPerfect);
            pfs.ReadUShort(ref m_nMinConPerfect);
            pfs.ReadUShort(ref m_nMinCombo);
            pfs.ReadUShort(ref m_nMaxFail);
            pfs.ReadBool(ref m_bConRequired);
            pfs.ReadUShort(ref m_nQuantityRequired);
            // Cleared so that a reused object doesn't merge clothes from an earlier read.
            m_Cloth.Clear();
            ushort count = pfs.ReadUShort();
            for (int i = 0; i < count; i++)
            {
                CQuestItem item = new CQuestItem();
                item.ReadDoc(ref pfs);
                // A repeated ItemID overwrites the earlier entry, so the table can end with fewer
                // entries than count.
                m_Cloth[item.ItemID] = item;
            }
        }

        /// <summary>
        /// Writes each field with the same width ReadDoc reads it with; a type change on either
        /// side breaks the pairing.
        /// </summary>
        public void WriteDoc(ref XQFileStream pfs)
        {
            pfs.WriteUShort(m_nMusicID);
            pfs.WriteUShort(m_nSceneID);
            pfs.WriteUShort(m_nDifficulty);
            pfs.WriteUShort(m_nModelID);
            pfs.WriteUShort(m_nMinPlayerNum);
            pfs.WriteUShort(m_nSceneFriendCount);
            pfs.WriteBool(m_bSceneLover);
            pfs.WriteUShort(m_nSceneDanceGroup);
            pfs.WriteByte(m_nMinRank);
            pfs.WriteUShort(m_nEvalLevel);
            pfs.WriteBool(m_bFreeBattle);
            pfs.WriteBool(m_bTeamBattle);
            pfs.WriteUInt(m_nMinScore);
            pfs.WriteInt(m_nMinPerfect);
            pfs.WriteUShort(m_nMinConPerfect);
            pfs.WriteUShort(m_nMinCombo);
            pfs.WriteUShort(m_nMaxFail);
            pfs.WriteBool(m_bConRequired);
            pfs.WriteUShort(m_nQuantityRequired);
            // The count is cast to ushort, and items follow Hashtable enumeration order, so a read
            // followed by a write may reorder them.
            pfs.WriteUShort((ushort)m_Cloth.Count);
            foreach (CQuestItem item in m_Cloth.Values)
            {
                item.WriteDoc(ref pfs);
            }
        }
    }
}
