namespace QuestEditor.LogicScripts
{
    /// <summary>
    /// A quest group of the older quest files; only its id is stored.
    /// </summary>
    public class CQuestGroup
    {
        private ushort m_nGroupID;

        public ushort GroupID
        {
            get { return m_nGroupID; }
            set { m_nGroupID = value; }
        }

        public void ReadDoc(ref XQFileStream pfs)
        {
            pfs.ReadUShort(ref m_nGroupID);
        }

        public void WriteDoc(ref XQFileStream pfs)
        {
            pfs.WriteUShort(m_nGroupID);
        }
    }
}
