/*
 * Stores a friend count goal as one ushort, which is its whole payload in the file, and formats
 * the count into its display text.
 */
namespace QuestEditor.LogicScripts.CalvatiaWorld
{
    /// <summary>
    /// Have at least FriendCount friends.
    /// </summary>
    class QuestCompleteFriendCount : IQuestComplete
    {
        private ushort m_FriendCount;

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_FriendCount; }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadUShort(ref m_FriendCount);
        }

        public override void Save(XQFileStream xFs)
        {
            xFs.WriteUShort(m_FriendCount);
        }

        public ushort FriendCount
        {
            get { return m_FriendCount; }
            set { m_FriendCount = value; }
        }

        public override object Value
        {
            get { return m_FriendCount; }
            // Needs a boxed ushort: a boxed int such as 5 throws InvalidCastException even though
            // the number fits.
            set { m_FriendCount = (ushort)value; }
        }

        public override string GetCompleteString(QuestItem quest)
        {
            // The count fills the first placeholder of the cs_FriendCount format string.
            return string.Format(CompleteString.Instance.cs_FriendCount, m_FriendCount);
        }
    }
}
