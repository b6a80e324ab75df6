/*
 * Defines the entry conditions a quest can demand, each as a small class over IQuestCondition.
 * Every class pairs a fixed ConditionType with one field, which Load reads and Save writes at that
 * field's width. Levels, quest ids and item ids are ushort; Sex and XingZuo are byte; Intimacy and
 * DanceGroupContribution are uint; the flags are bool. Value boxes the field for generic editing,
 * and its setter unboxes with a cast that needs exactly the field's type. A width change on either
 * side of Load and Save misreads everything after it in the stream.
 */
namespace QuestEditor.LogicScripts.CalvatiaWorld
{
    // Entry conditions of a quest: each holds one value, read and written after its type id.

    class QuestConditionLevelMin : IQuestCondition
    {
        private ushort m_Level;

        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.Quest_Condition_LevelMin; }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadUShort(ref m_Level);
        }

        public override void Save(XQFileStream xFs)
        {
            xFs.WriteUShort(m_Level);
        }

        public override object Value
        {
            get { return m_Level; }
            // Value = (ushort)30 works, but Value = 30 passes a boxed int and throws
            // InvalidCastException. The setters below follow the same rule for their own types.
            set { m_Level = (ushort)value; }
        }
    }

    /// <summary>
    /// One byte, read as it is with no range check; what each value means is not decided here.
    /// </summary>
    class QuestConditionSex : IQuestCondition
    {
        private byte m_Sex;

        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.Quest_Condition_Sex; }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadByte(ref m_Sex);
        }

        public override void Save(XQFileStream xFs)
        {
            xFs.WriteByte(m_Sex);
        }

        public override object Value
        {
            get { return m_Sex; }
            // Needs a boxed byte; a boxed int 1 throws.
            set { m_Sex = (byte)value; }
        }
    }

    /// <summary>
    /// A VIP level as a ushort, like PlayerAttr.VIPLevel.
    /// </summary>
    class QuestConditionVipLevel : IQuestCondition
    {
        private ushort m_VipLevel;

        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.Quest_Condition_VipLevel; }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadUShort(ref m_VipLevel);
        }

        public override void Save(XQFileStream xFs)
        {
            xFs.WriteUShort(m_VipLevel);
        }

        public override object Value
        {
            get { return m_VipLevel; }
            set { m_VipLevel = (ushort)value; }
        }
    }

    /// <summary>
    /// One byte, the same width as PlayerAttr.Constellation.
    /// </summary>
    class QuestConditionXingZuo : IQuestCondition
    {
        private byte m_XingZuo;

        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.Quest_Condition_XingZuo; }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadByte(ref m_XingZuo);
        }

        public override void Save(XQFileStream xFs)
        {
            xFs.WriteByte(m_XingZuo);
        }

        public override object Value
        {
            get { return m_XingZuo; }
            set { m_XingZuo = (byte)value; }
        }
    }

    /// <summary>
    /// A single flag; Value must be set with a boxed bool.
    /// </summary>
    class QuestConditionHasLover : IQuestCondition
    {
        private bool m_HasLover;

        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.Quest_Condition_HasLover; }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadBool(ref m_HasLover);
        }

        public override void Save(XQFileStream xFs)
        {
            xFs.WriteBool(m_HasLover);
        }

        public override object Value
        {
            get { return m_HasLover; }
            set { m_HasLover = (bool)value; }
        }
    }

    /// <summary>
    /// Same bool payload as QuestConditionHasLover; only ConditionType tells the two apart in the
    /// file.
    /// </summary>
    class QuestConditionHasMarried : IQuestCondition
    {
        private bool m_HasMarried;

        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.Quest_Condition_HasMarried; }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadBool(ref m_HasMarried);
        }

        public override void Save(XQFileStream xFs)
        {
            xFs.WriteBool(m_HasMarried);
        }

        public override object Value
        {
            get { return m_HasMarried; }
            set { m_HasMarried = (bool)value; }
        }
    }

    /// <summary>
    /// A four-byte uint payload; its setter needs a boxed uint, so a boxed int 100 throws.
    /// </summary>
    class QuestConditionIntimacy : IQuestCondition
    {
        private uint m_Intimacy;

        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.Quest_Condition_Intimacy; }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadUInt(ref m_Intimacy);
        }

        public override void Save(XQFileStream xFs)
        {
            xFs.WriteUInt(m_Intimacy);
        }

        public override object Value
        {
            get { return m_Intimacy; }
            set { m_Intimacy = (uint)value; }
        }
    }

    /// <summary>
    /// A quest id as a ushort, the same width as CQuestDocNewBaseInfo.ID.
    /// </summary>
    class QuestConditionPreQuest : IQuestCondition
    {
        private ushort m_QuestID;

        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.Quest_Condition_PreQuest; }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadUShort(ref m_QuestID);
        }

        public override void Save(XQFileStream xFs)
        {
            xFs.WriteUShort(m_QuestID);
        }

        public override object Value
        {
            get { return m_QuestID; }
            // Boxed ushort both ways, so a caller reading Value gets a ushort, not an int.
            set { m_QuestID = (ushort)value; }
        }
    }

    /// <summary>
    /// An item id as a ushort.
    /// </summary>
    class QuestConditionObtainItem : IQuestCondition
    {
        private ushort m_ItemID;

        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.Quest_Condition_ObtainItem; }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadUShort(ref m_ItemID);
        }

        public override void Save(XQFileStream xFs)
        {
            xFs.WriteUShort(m_ItemID);
        }

        public override object Value
        {
            get { return m_ItemID; }
            set { m_ItemID = (ushort)value; }
        }
    }

    /// <summary>
    /// Same layout as QuestConditionObtainItem; the ConditionType written ahead of the payload is
    /// the only thing that tells them apart.
    /// </summary>
    class QuestConditionUseItem : IQuestCondition
    {
        private ushort m_ItemID;

        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.Quest_Condition_UseItem; }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadUShort(ref m_ItemID);
        }

        public override void Save(XQFileStream xFs)
        {
            xFs.WriteUShort(m_ItemID);
        }

        public override object Value
        {
            get { return m_ItemID; }
            set { m_ItemID = (ushort)value; }
        }
    }

    /// <summary>
    /// A bool payload, like the completion goal of the same name, but built from
    /// Quest_Condition_Type.
    /// </summary>
    class QuestConditionHasDanceGroup : IQuestCondition
    {
        private bool m_HasDanceGroup;

        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.Quest_Condition_HasDanceGroup; }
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
            set { m_HasDanceGroup = (bool)value; }
        }
    }

    /// <summary>
    /// A uint payload, the only four-byte condition besides Intimacy.
    /// </summary>
    class QuestConditionDanceGroupContribution : IQuestCondition
    {
        private uint m_Contribution;

        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.Quest_Condition_DanceGroupContribution; }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadUInt(ref m_Contribution);
        }

        public override void Save(XQFileStream xFs)
        {
            xFs.WriteUInt(m_Contribution);
        }

        public override object Value
        {
            get { return m_Contribution; }
            // Unboxing needs a uint, so a boxed int or ulong throws even when the number fits.
            set { m_Contribution = (uint)value; }
        }
    }

    /// <summary>
    /// A dance group level as a ushort.
    /// </summary>
    class QuestConditionDanceGroupLevel : IQuestCondition
    {
        private ushort m_Level;

        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.Quest_Condition_DanceGroupLevel; }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadUShort(ref m_Level);
        }

        public override void Save(XQFileStream xFs)
        {
            xFs.WriteUShort(m_Level);
        }

        public override object Value
        {
            get { return m_Level; }
            set { m_Level = (ushort)value; }
        }
    }

    /// <summary>
    /// A third condition with a ushort item id payload, laid out like ObtainItem and UseItem.
    /// </summary>
    class QuestConditionItem : IQuestCondition
    {
        private ushort m_ItemID;

        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.Quest_Condition_Item; }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadUShort(ref m_ItemID);
        }

        public override void Save(XQFileStream xFs)
        {
            xFs.WriteUShort(m_ItemID);
        }

        public override object Value
        {
            get { return m_ItemID; }
            set { m_ItemID = (ushort)value; }
        }
    }

    /// <summary>
    /// A bool payload; Load takes whatever flag the file holds.
    /// </summary>
    class QuestConditionChargeVersion : IQuestCondition
    {
        private bool m_ChargeVersion;

        public override Quest_Condition_Type ConditionType
        {
            get { return Quest_Condition_Type.Quest_Condition_ChargeVersion; }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadBool(ref m_ChargeVersion);
        }

        public override void Save(XQFileStream xFs)
        {
            xFs.WriteBool(m_ChargeVersion);
        }

        public override object Value
        {
            get { return m_ChargeVersion; }
            set { m_ChargeVersion = (bool)value; }
        }
    }
}
