using System.Collections.Generic;

namespace QuestEditor.LogicScripts.CalvatiaWorld
{
    /// <summary>
    /// A goal made of a list of item entries: a ushort count, then for each entry its type as a
    /// ushort followed by that entry's own payload.
    /// </summary>
    abstract class QuestCompleteItemBase : IQuestComplete
    {
        private List<IQuestComplete> m_Items = new List<IQuestComplete>();

        public List<IQuestComplete> Items
        {
            get { return m_Items; }
        }

        public override void Load(XQFileStream xFs)
        {
            m_Items.Clear();
            ushort num = xFs.ReadUShort();
            for (int i = 0; i < num; i++)
            {
                Quest_Complete_Type type = (Quest_Complete_Type)xFs.ReadUShort();
                IQuestComplete item = IQuestComplete.Create(type);
                item.Load(xFs);
                m_Items.Add(item);
            }
        }

        public override void Save(XQFileStream xFs)
        {
            xFs.WriteUShort((ushort)m_Items.Count);
            foreach (IQuestComplete item in m_Items)
            {
                xFs.WriteUShort((ushort)item.CompleteType);
                item.Save(xFs);
            }
        }

        public override object Value
        {
            get { return m_Items; }
            set
            {
                List<IQuestComplete> items = value as List<IQuestComplete>;
                if (items != null)
                {
                    m_Items = items;
                }
            }
        }

        /// <summary>
        /// The entries' texts joined by cs_End.
        /// </summary>
        public override string GetCompleteString(QuestItem quest)
        {
            string str = string.Empty;
            foreach (IQuestComplete item in m_Items)
            {
                str += item.GetCompleteString(quest) + CompleteString.Instance.cs_End;
            }
            return str.TrimEnd(CompleteString.Instance.cs_End.ToCharArray());
        }
    }
}
