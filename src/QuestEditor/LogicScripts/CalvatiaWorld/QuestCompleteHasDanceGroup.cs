/*
 * A dance group goal whose payload is one bool, read and written as it is; its display text is a
 * fixed string from CompleteString.
 */
namespace QuestEditor.LogicScripts.CalvatiaWorld
{
    /// <summary>
    /// Belong to a dance group; the saved flag only keeps the record's width.
    /// </summary>
    class QuestCompleteHasDanceGroup : IQuestComplete
    {
        private bool m_HasDanceGroup;

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_HasDanceGroup; }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadBool(ref m_HasDanceGroup);
        }

        public override void Save(XQFileStream xFs)
        {
            xFs.WriteBool(m_HasDanceGroup);
        }

        public override object Value
        {
            get { return m_HasDanceGroup; }
            // Needs a boxed bool; any other boxed type throws InvalidCastException.
            set { m_HasDanceGroup = (bool)value; }
        }

        public override string GetCompleteString(QuestItem quest)
        {
            // Gives the same text whatever the flag holds.
            return CompleteString.Instance.cs_HasDanceGroup;
        }
    }
}
