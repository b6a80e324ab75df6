/*
 * Reads and writes the head of a new-style quest entry: a ushort id, a one-byte type and two
 * strings, in that order both ways.
 */
namespace QuestEditor.LogicScripts
{
    /// <summary>
    /// Head of a quest file entry: id, quest type (eQuestTypeNew), name and description.
    /// </summary>
    public class CQuestDocNewBaseInfo
    {
        private ushort m_ID;
        /// <summary>
        /// Kept as a raw byte, so Load accepts any value and nothing here checks it against the
        /// quest types.
        /// </summary>
        private byte m_QuestType;
        private string m_Name = string.Empty;
        private string m_Description = string.Empty;

        public ushort ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        public byte QuestType
        {
            get { return m_QuestType; }
            set { m_QuestType = value; }
        }

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        public void Load(XQFileStream xFs)
        {
            // Load and Save must keep this same order, since the fields are read back by position
            // alone.
            xFs.ReadUShort(ref m_ID);
            xFs.ReadByte(ref m_QuestType);
            m_Name = xFs.ReadString();
            m_Description = xFs.ReadString();
        }

        public void Save(XQFileStream xFs)
        {
            xFs.WriteUShort(m_ID);
            xFs.WriteByte(m_QuestType);
            xFs.WriteString2(m_Name);
            xFs.WriteString2(m_Description);
        }
    }
}
