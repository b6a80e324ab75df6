/*
 * Holds one quest from the older quest files and moves it to and from an XQFileStream. ReadDoc
 * replaces every field from the stream, including both item tables and the music goals. WriteDoc
 * emits the same sequence: ids, description, rewards, each item table as a ushort count followed
 * by its items, then a ushort count and the music goals. Items are keyed by item id and music
 * goals by their position, which WriteDoc uses to write the goals back in order.
 */
using System.Collections;

namespace QuestEditor.LogicScripts
{
    /// <summary>
    /// A quest in the older quest files: its ids, description, money and experience rewards, the
    /// item rewards (the Plus table is the boys', Choices everyone else's) and the music goals.
    /// ReadDoc and WriteDoc share one layout.
    /// </summary>
    public class CQuestDoc
    {
        private ushort m_nQuestID;
        private ushort m_nGroupID;
        private string m_strDesccription = string.Empty;
        private uint m_nRewardExp;
        private uint m_nRewardMoney;
        private Hashtable m_RewardItemChoices = new Hashtable();
        private Hashtable m_RewardItemPlus = new Hashtable();
        private Hashtable m_Musics = new Hashtable();

        public ushort QuestID
        {
            get { return m_nQuestID; }
            set { m_nQuestID = value; }
        }

        public ushort GroupID
        {
            get { return m_nGroupID; }
            set { m_nGroupID = value; }
        }

        public string Desccription
        {
            get { return m_strDesccription; }
            set { m_strDesccription = value; }
        }

        public uint RewardExp
        {
            get { return m_nRewardExp; }
            set { m_nRewardExp = value; }
        }

        public uint RewardMoney
        {
            get { return m_nRewardMoney; }
            set { m_nRewardMoney = value; }
        }

        /// <summary>
        /// Item id to CQuestItem.
        /// </summary>
        public Hashtable RewardItemChoices
        {
            get { return m_RewardItemChoices; }
        }

        public Hashtable RewardItemPlus
        {
            get { return m_RewardItemPlus; }
        }

        /// <summary>
        /// Goal index to CQuestMusic.
        /// </summary>
        public Hashtable Musics
        {
            get { return m_Musics; }
        }

        public void ReadDoc(ref XQFileStream pfs)
        {
            pfs.ReadUShort(ref m_nQuestID);
            pfs.ReadUShort(ref m_nGroupID);
            m_strDesccription = pfs.ReadString();
            pfs.ReadUInt(ref m_nRewardExp);
            pfs.ReadUInt(ref m_nRewardMoney);
            ReadItems(ref pfs, m_RewardItemChoices);
            ReadItems(ref pfs, m_RewardItemPlus);
            // Cleared first so that reading into a used object leaves no goals from before;
            // ReadItems clears the item tables the same way.
            m_Musics.Clear();
            ushort count = pfs.ReadUShort();
            for (ushort i = 0; i < count; i++)
            {
                CQuestMusic music = new CQuestMusic();
                music.ReadDoc(ref pfs);
                // Keys are boxed ushorts 0 to count-1, and WriteDoc looks them up with a ushort
                // index; a Hashtable key of another type, such as a boxed int 0, would not match.
                m_Musics.Add(i, music);
            }
        }

        public void WriteDoc(ref XQFileStream pfs)
        {
            pfs.WriteUShort(m_nQuestID);
            pfs.WriteUShort(m_nGroupID);
            pfs.WriteString2(m_strDesccription);
            pfs.WriteUInt(m_nRewardExp);
            pfs.WriteUInt(m_nRewardMoney);
            WriteItems(ref pfs, m_RewardItemChoices);
            WriteItems(ref pfs, m_RewardItemPlus);
            pfs.WriteUShort((ushort)m_Musics.Count);
            // Needs the table to hold exactly the ushort keys 0 to Count-1; a missing key yields
            // null, and the WriteDoc call on it fails.
            for (ushort i = 0; i < m_Musics.Count; i++)
            {
                ((CQuestMusic)m_Musics[i]).WriteDoc(ref pfs);
            }
        }

        private static void ReadItems(ref XQFileStream pfs, Hashtable items)
        {
            items.Clear();
            ushort count = pfs.ReadUShort();
            for (int i = 0; i < count; i++)
            {
                CQuestItem item = new CQuestItem();
                item.ReadDoc(ref pfs);
                // A second item with the same ItemID replaces the first, so reading three items
                // where two share an id leaves two, and the next write saves a count of 2.
                items[item.ItemID] = item;
            }
        }

        private static void WriteItems(ref XQFileStream pfs, Hashtable items)
        {
            pfs.WriteUShort((ushort)items.Count);
            // Items come out in the Hashtable's enumeration order, not the order they were read
            // in.
            foreach (CQuestItem item in items.Values)
            {
                item.WriteDoc(ref pfs);
            }
        }
    }
}
