/*
 * Describes one required item of a quest (item ID, quantity and a time value) and reads and writes
 * it through an XQFileStream.
 */
using System;

namespace QuestEditor.LogicScripts
{
    public class CQuestItem
    {
        #region member variables
        private UInt16 m_nItemID;
        private UInt16 m_nQuantityRequired;
        private Int32 m_nValidTime;
        #endregion

        #region member properties
        public ushort ItemID
        {
            get
            {
                return m_nItemID;
            }

            set
            {
                m_nItemID = value;
            }
        }

        public ushort QuantityRequired
        {
            get
            {
                return m_nQuantityRequired;
            }

            set
            {
                m_nQuantityRequired = value;
            }
        }

        public int ValidTime
        {
            get
            {
                return m_nValidTime;
            }

            set
            {
                m_nValidTime = value;
            }
        }
        #endregion

        #region member functions
        /// <summary>
        /// Reads ushort, ushort, then int in that order. WriteDoc writes the same sequence, so the
        /// two must change together or saved data will no longer read back into the right fields.
        /// </summary>
        public void ReadDoc(ref XQFileStream pfs)
        {
            pfs.ReadUShort(ref m_nItemID);
            pfs.ReadUShort(ref m_nQuantityRequired);
            pfs.ReadInt(ref m_nValidTime);
        }
        /// <summary>
        /// Writes the same three fields in the same order and widths that ReadDoc expects.
        /// </summary>
        public void WriteDoc(ref XQFileStream pfs)
        {
            pfs.WriteUShort(m_nItemID);
            pfs.WriteUShort(m_nQuantityRequired);
            pfs.WriteInt(m_nValidTime);
        }
        #endregion
    }
}
