/*
 * Defines quest completion conditions for items, equipped clothing, web links, in-game functions,
 * components and music play. Each class overrides members of IQuestComplete or
 * QuestCompleteItemBase: it reports its type, reads and writes its fields through XQFileStream,
 * and builds a display string from CompleteString templates. In each class, Load must read fields
 * in the same order that Save writes them. Item-based conditions read current counts from the main
 * player's inventory, while function, item and music conditions read progress from the QuestItem
 * through GetTargetTimes. Music conditions nest: QuestCompleteMusic holds CompleteMusicInfo
 * records keyed by music ID, and each record holds at most one Music_Complete_* condition per
 * type.
 */
using System;
using System.Collections.Generic;

namespace QuestEditor.LogicScripts.CalvatiaWorld
{
    /// <summary>
    /// Builds its text from live equipment state rather than quest progress, so an entry counts
    /// toward the requirement only while the matching item is equipped.
    /// </summary>
    class QuestCompleteUseCloth : QuestCompleteItemBase
    {
        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_UseCloth; }
        }
        public override string GetCompleteString(QuestItem quest)
        {
            // Without a main player and an inventory there is nothing to count, so the method logs
            // an error and returns an empty string rather than a partial text.
            if(NewPlayer.MainPlayer == null || NewPlayer.MainPlayer.RoleItem == null)
            {
                UnityEngine.Debug.LogError("GetCompleteString NewPlayer.MainPlayer == null || NewPlayer.MainPlayer.RoleItem == null");
                return string.Empty;
            }

            string str = CompleteString.Instance.cs_UseCloth;
            // Walks the entries held by the base class and skips every entry of another completion
            // type, so only item requirements appear in the text.
            foreach (IQuestComplete item in Items)
            {
                if (item.CompleteType != Quest_Complete_Type.Quest_Complete_Item)
                    continue;
                // The cast relies on Quest_Complete_Item entries being QuestCompleteItem
                // instances, because the as operator yields null for any other class.
                QuestCompleteItem cq = item as QuestCompleteItem;
                int nValue = 0;
                // Looks up the player's item by the required item ID; a missing item leaves the
                // count at 0.
                CItemBase itemBase = NewPlayer.MainPlayer.RoleItem.GetItemByType(cq.Item.ItemID);
                if(itemBase != null && itemBase.IsEquip())
                {
                    CEquipItem equip = (CEquipItem)itemBase;
                    // An equippable item counts with its full stack count only while IsEquiped is
                    // set. An unequipped item, or one that is not equippable, reports 0. Example:
                    // holding 2 and wearing them gives 2; holding 2 unequipped gives 0.
                    nValue = equip.IsEquiped ? itemBase.Count : 0;
                }
                // Each entry is followed by cs_End, so the last entry leaves a trailing separator
                // that the return statement strips.
                str += cq.GetCompleteString(quest, nValue) + CompleteString.Instance.cs_End;
            }
            // TrimEnd treats the characters of cs_End as a set and removes the whole trailing run
            // of any of them, not just one copy of the separator. With no item entries, the result
            // is cs_UseCloth trimmed the same way.
            return str.TrimEnd(CompleteString.Instance.cs_End.ToCharArray());
        }
    }

    class QuestCompleteUseItem : QuestCompleteItemBase
    {
        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_UseItem; }
        }

        public override string GetCompleteString(QuestItem quest)
        {
            // Prepends the use-item label to whatever text QuestCompleteItemBase builds for its
            // entries; this class adds no inventory check of its own.
            return CompleteString.Instance.cs_UseItem + base.GetCompleteString(quest);
        }
    }

    class QuestCompleteObtainItem : QuestCompleteItemBase
    {
        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_ObtainItem; }
        }

        public override string GetCompleteString(QuestItem quest)
        {
            if (NewPlayer.MainPlayer == null || NewPlayer.MainPlayer.RoleItem == null)
            {
                UnityEngine.Debug.LogError("GetCompleteString NewPlayer.MainPlayer == null || NewPlayer.MainPlayer.RoleItem == null");
                return string.Empty;
            }

            // Follows the same steps as QuestCompleteUseCloth, except that a held item counts with
            // its full stack whether or not it is equipped. Example: holding 4 of a required item
            // reports 4.
            string str = CompleteString.Instance.cs_ObtainItem;
            foreach (IQuestComplete item in Items)
            {
                if (item.CompleteType != Quest_Complete_Type.Quest_Complete_Item)
                    continue;
                QuestCompleteItem cq = item as QuestCompleteItem;
                int nValue = 0;
                // A null result means the player holds none of the item, so the count stays 0.
                CItemBase itemBase = NewPlayer.MainPlayer.RoleItem.GetItemByType(cq.Item.ItemID);
                if (itemBase != null)
                {
                    nValue = itemBase.Count;
                }
                str += cq.GetCompleteString(quest, nValue) + CompleteString.Instance.cs_End;
            }
            return str.TrimEnd(CompleteString.Instance.cs_End.ToCharArray());
        }
    }

    /// <summary>
    /// Link To Web
    /// </summary>
    class QuestCompleteOpenWeb : IQuestComplete
    {
        /// <summary>
        /// Holds the link text. It starts empty so that GetCompleteString and Save work before
        /// anything is loaded or assigned.
        /// </summary>
        private string m_strWeb = string.Empty;

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_OpenWeb; }
        }

        public override void Load(XQFileStream xFs)
        {
            // The link is the only field stored for this condition.
            m_strWeb = xFs.ReadString();
        }
        public override void Save(XQFileStream xFs)
        {
            xFs.WriteString2(m_strWeb);
        }

        public string Web
        {
            get { return m_strWeb; }
            set { m_strWeb = value; }
        }
        public override object Value
        {
            get
            {
                return m_strWeb;
            }
            set
            {
                // Any object is accepted and stored through ToString, so a non-string value is
                // kept as its text form.
                m_strWeb = value.ToString();
            }
        }
        public override string GetCompleteString(QuestItem quest)
        {
            // The link fills the first placeholder of cs_OpenWeb.
            return string.Format(CompleteString.Instance.cs_OpenWeb, m_strWeb);
        }
    }
    class QuestCompleteUseFunction : IQuestComplete
    {
        /// <summary>
        /// The action the player must perform. It is stored on disk as a single byte, so the enum
        /// values written must fit in 0 to 255.
        /// </summary>
        private CompleteUseFunction m_Function;
        /// <summary>
        /// The required number of uses, shown as the target in the display text.
        /// </summary>
        private ushort m_Times;
        /// <summary>
        /// An extra argument saved with the condition; GetCompleteString does not use it.
        /// </summary>
        private int m_Param;

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_UseFunction; }
        }

        public override void Load(XQFileStream xFs)
        {
            // The function is read into a byte and then cast, because the stream stores it at byte
            // width. The read order byte, ushort, int must match Save.
            byte fc = 0;
            xFs.ReadByte(ref fc);
            m_Function = (CompleteUseFunction)fc;
            xFs.ReadUShort(ref m_Times);
            xFs.ReadInt(ref m_Param);
        }
        public override void Save(XQFileStream xFs)
        {
            xFs.WriteByte((byte)m_Function);
            xFs.WriteUShort(m_Times);
            xFs.WriteInt(m_Param);
        }

        public CompleteUseFunction Function
        {
            get { return m_Function; }
            set { m_Function = value; }
        }
        public ushort Times
        {
            get { return m_Times; }
            set { m_Times = value; }
        }
        public int Param
        {
            get { return m_Param; }
            set { m_Param = value; }
        }

        /// <summary>
        /// A lazily created holder of the localized function names. Each field is fetched from
        /// SystemTips when the instance is constructed.
        /// </summary>
        class ConstString
        {
            public string cs_ChangeName = SystemTips.GetTipsContent("Quest_cs_ChangeName");
            public string cs_ChangeDescribe = SystemTips.GetTipsContent("Quest_cs_ChangeDescribe");
            public string cs_ChangeTitle = SystemTips.GetTipsContent("Quest_cs_ChangeTitle");
            public string cs_ChangeSpecialTitle = SystemTips.GetTipsContent("Quest_cs_ChangeSpecialTitle");
            public string cs_BuyItem = SystemTips.GetTipsContent("Quest_cs_BuyItem");
            public string cs_UseLucky = SystemTips.GetTipsContent("Quest_cs_UseLucky");
            public string cs_ChargeTurntable = SystemTips.GetTipsContent("Quest_cs_ChargeTurntable");
            public string cs_TenLucky = SystemTips.GetTipsContent("Quest_cs_TenLucky");
            public string cs_SaveImage = SystemTips.GetTipsContent("Quest_cs_SaveImage");
            public string cs_ReceiveVIP = SystemTips.GetTipsContent("Quest_cs_ReceiveVIP");
            public string cs_CreateRoom = SystemTips.GetTipsContent("Quest_cs_CreateRoom");
            public string cs_PhotographSingle = SystemTips.GetTipsContent("Quest_cs_PhotographSingle");
            public string cs_PhotographLover = SystemTips.GetTipsContent("Quest_cs_PhotographLover");
            public string cs_PhotographMuti = SystemTips.GetTipsContent("Quest_cs_PhotographMuti");
            public string cs_SharePhoto = SystemTips.GetTipsContent("Quest_cs_SharePhoto");
            public string cs_PhotographSuccess = SystemTips.GetTipsContent("Quest_cs_PhotographSuccess");
            public string cs_UploadPhotograph = SystemTips.GetTipsContent("Quest_cs_UploadPhotograph");
            public string cs_SendDanceRequire = SystemTips.GetTipsContent("Quest_cs_SendDanceRequire");
            public string cs_RewardSevenDay = SystemTips.GetTipsContent("Quest_cs_RewardSevenDay");
            public string cs_RewardCheckIn = SystemTips.GetTipsContent("Quest_cs_RewardCheckIn");
            public string cs_RewardReCheckIn = SystemTips.GetTipsContent("Quest_cs_RewardReCheckIn");

            private static ConstString mInstance = null;
            public static ConstString Instance
            {
                get
                {
                    // The first access creates the instance and later accesses return the same
                    // one, so the twenty-one lookups run only once.
                    if (null == mInstance)
                    {
                        mInstance = new ConstString();
                    }
                    return mInstance;
                }
            }
        }
        private string GetFunctionName()
        {
            // Maps each listed function to its localized name. Any value without a case, including
            // an unrecognized byte read from a file, yields an empty name.
            switch (m_Function)
            {
                case CompleteUseFunction.UF_ChangeName: return ConstString.Instance.cs_ChangeName;
                case CompleteUseFunction.UF_ChangeDescribe: return ConstString.Instance.cs_ChangeDescribe;
                case CompleteUseFunction.UF_ChangeTitle: return ConstString.Instance.cs_ChangeTitle;
                case CompleteUseFunction.UF_ChangeSpecialTitle: return ConstString.Instance.cs_ChangeSpecialTitle;
                case CompleteUseFunction.UF_BuyItem: return ConstString.Instance.cs_BuyItem;
                case CompleteUseFunction.UF_UseLucky: return ConstString.Instance.cs_UseLucky;
                case CompleteUseFunction.UF_ChargeTurntable: return ConstString.Instance.cs_ChargeTurntable;
                case CompleteUseFunction.UF_TenLucky: return ConstString.Instance.cs_TenLucky;
                case CompleteUseFunction.UF_SaveImage: return ConstString.Instance.cs_SaveImage;
                case CompleteUseFunction.UF_ReceiveVIP: return ConstString.Instance.cs_ReceiveVIP;
                case CompleteUseFunction.UF_CreateRoom: return ConstString.Instance.cs_CreateRoom;
                case CompleteUseFunction.UF_PhotographSingle: return ConstString.Instance.cs_PhotographSingle;
                case CompleteUseFunction.UF_PhotographLover: return ConstString.Instance.cs_PhotographLover;
                case CompleteUseFunction.UF_PhotographMuti: return ConstString.Instance.cs_PhotographMuti;
                case CompleteUseFunction.UF_SharePhoto: return ConstString.Instance.cs_SharePhoto;
                case CompleteUseFunction.UF_PhotographSuccess: return ConstString.Instance.cs_PhotographSuccess;
                case CompleteUseFunction.UF_UploadPhotograph: return ConstString.Instance.cs_UploadPhotograph;
                case CompleteUseFunction.UF_SendDanceRequire: return ConstString.Instance.cs_SendDanceRequire;
                case CompleteUseFunction.UF_RewardSevenDay: return ConstString.Instance.cs_RewardSevenDay;
                case CompleteUseFunction.UF_RewardCheckIn: return ConstString.Instance.cs_RewardCheckIn;
                case CompleteUseFunction.UF_RewardReCheckIn: return ConstString.Instance.cs_RewardReCheckIn;

            }
            return string.Empty;
        }
        public override string GetCompleteString(QuestItem quest)
        {
            // The arguments are the function name, the current progress taken from the quest and
            // keyed by the function's numeric value, and the required count. Example: UF_BuyItem
            // with m_Times 3 and progress 1 fills the template with the buy-item name, 1 and 3.
            return string.Format(CompleteString.Instance.cs_UseFunction, GetFunctionName(), quest.GetTargetTimes((ushort)Function), m_Times);
        }
    }

    /// <summary>
    /// Item
    /// </summary>
    class QuestCompleteItem : IQuestComplete
    {
        /// <summary>
        /// Starts with a fresh CQuestItem so that Load can fill its fields in place and the getters
        /// return an object unless Item is set to null.
        /// </summary>
        private CQuestItem m_Item = new CQuestItem();

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_Item; }
        }

        public override void Load(XQFileStream xFs)
        {
            // Record layout: item ID and required quantity as ushort, then the valid time as int.
            // Save writes the same three fields in the same order.
            m_Item.ItemID = xFs.ReadUShort();
            m_Item.QuantityRequired = xFs.ReadUShort();
            m_Item.ValidTime = xFs.ReadInt();
        }
        public override void Save(XQFileStream xFs)
        {
            xFs.WriteUShort(m_Item.ItemID);
            xFs.WriteUShort(m_Item.QuantityRequired);
            xFs.WriteInt(m_Item.ValidTime);
        }

        public override object Value
        {
            get
            {
                return m_Item;
            }
            set
            {
                // Values that are not CQuestItem are ignored and the current item is kept. The
                // Item setter differs: it stores whatever it is given, null included.
                CQuestItem cq = value as CQuestItem;
                if (cq != null)
                {
                    m_Item = cq;
                }
            }
        }
        public CQuestItem Item
        {
            get { return m_Item; }
            set { m_Item = value; }
        }

        public override string GetCompleteString(QuestItem quest)
        {
            // Uses the quest's own progress for this item ID as the current count.
            // QuestCompleteUseCloth and QuestCompleteObtainItem call the overload below with
            // inventory counts instead.
            return GetCompleteString(quest, (int)quest.GetTargetTimes(m_Item.ItemID));
        }
        public string GetCompleteString(QuestItem quest, int nTargetID)
        {
            // The second argument goes into the template as the current count beside the required
            // quantity. Example: progress 2 of a required 5 fills cs_Item with the item name, 2
            // and 5.
            CItemInfo pInfo = StaticData.ItemDataMgr.GetByID(m_Item.ItemID);
            if (pInfo != null)
            {
                return string.Format(CompleteString.Instance.cs_Item, pInfo.m_strName, nTargetID, m_Item.QuantityRequired);
            }
            // An item ID missing from the static item table yields an empty string, which the
            // inventory-based callers still follow with cs_End.
            return string.Empty;
        }
    }

    /// <summary>
    /// One music requirement: a music ID, the number of completions needed, and extra conditions
    /// keyed by completion type, so each Music_Complete_* type can occur at most once.
    /// </summary>
    class CompleteMusicInfo
    {
        private ushort m_MusicID;
        private ushort m_Count;
        Dictionary<Quest_Complete_Type, IQuestComplete> m_MusicQuest = new Dictionary<Quest_Complete_Type, IQuestComplete>();

        public CompleteMusicInfo() { }
        public CompleteMusicInfo(ushort musicID, ushort count)
        {
            m_MusicID = musicID;
            m_Count = count;
        }
        /// <summary>
        /// Converts an editor music record into conditions, adding one entry for each field that is
        /// set, meaning numbers above zero and flags that are true. A record with only a music ID
        /// and quantity yields an empty condition map.
        /// </summary>
        public CompleteMusicInfo(CQuestMusic mu)
        {
            MusicID = mu.MusicID;
            CompleteCount = mu.QuantityRequired;
            if (mu.SceneID > 0)
            {
                // Create builds the class for the type and the Value setter stores the field. The
                // map key comes from the created object's CompleteType, and each block here uses a
                // different type, so Add cannot collide on a new instance.
                IQuestComplete complete = IQuestComplete.Create(Quest_Complete_Type.Music_Complete_Scene);
                complete.Value = mu.SceneID;
                m_MusicQuest.Add(complete.CompleteType, complete);
            }
            if (mu.Difficulty > 0)
            {
                IQuestComplete complete = IQuestComplete.Create(Quest_Complete_Type.Music_Complete_Diff);
                complete.Value = mu.Difficulty;
                m_MusicQuest.Add(complete.CompleteType, complete);
            }
            if (mu.MinPlayerNum > 0)
            {
                IQuestComplete complete = IQuestComplete.Create(Quest_Complete_Type.Music_Complete_SceneHuman);
                complete.Value = mu.MinPlayerNum;
                m_MusicQuest.Add(complete.CompleteType, complete);
            }
            if (mu.SceneFriendCount > 0)
            {
                IQuestComplete complete = IQuestComplete.Create(Quest_Complete_Type.Music_Complete_SceneFriend);
                complete.Value = mu.SceneFriendCount;
                m_MusicQuest.Add(complete.CompleteType, complete);
            }
            if (mu.SceneLover)
            {
                IQuestComplete complete = IQuestComplete.Create(Quest_Complete_Type.Music_Complete_HasLover);
                // Flag conditions store true, because the entry exists only when the flag is set.
                complete.Value = true;
                m_MusicQuest.Add(complete.CompleteType, complete);
            }
            if (mu.SceneDanceGroup > 0)
            {
                IQuestComplete complete = IQuestComplete.Create(Quest_Complete_Type.Music_Complete_DanceGroup);
                complete.Value = mu.SceneDanceGroup;
                m_MusicQuest.Add(complete.CompleteType, complete);
            }
            if (mu.MinRank > 0)
            {
                IQuestComplete complete = IQuestComplete.Create(Quest_Complete_Type.Music_Complete_Rank);
                complete.Value = mu.MinRank;
                m_MusicQuest.Add(complete.CompleteType, complete);
            }
            if (mu.EvalLevel > 0)
            {
                IQuestComplete complete = IQuestComplete.Create(Quest_Complete_Type.Music_Complete_EvalLevel);
                complete.Value = mu.EvalLevel;
                m_MusicQuest.Add(complete.CompleteType, complete);
            }
            if (mu.FreeBattle)
            {
                IQuestComplete complete = IQuestComplete.Create(Quest_Complete_Type.Music_Complete_Free);
                complete.Value = true;
                m_MusicQuest.Add(complete.CompleteType, complete);
            }
            if (mu.TeamBattle)
            {
                IQuestComplete complete = IQuestComplete.Create(Quest_Complete_Type.Music_Complete_Team);
                complete.Value = true;
                m_MusicQuest.Add(complete.CompleteType, complete);
            }
            if (mu.MinScore > 0)
            {
                IQuestComplete complete = IQuestComplete.Create(Quest_Complete_Type.Music_Complete_Score);
                complete.Value = mu.MinScore;
                m_MusicQuest.Add(complete.CompleteType, complete);
            }
            if (mu.MinPerfect > 0)
            {
                IQuestComplete complete = IQuestComplete.Create(Quest_Complete_Type.Music_Complete_Perfect);
                complete.Value = mu.MinPerfect;
                m_MusicQuest.Add(complete.CompleteType, complete);
            }
            if (mu.MinConPerfect > 0)
            {
                IQuestComplete complete = IQuestComplete.Create(Quest_Complete_Type.Music_Complete_ConPerfect);
                complete.Value = mu.MinConPerfect;
                m_MusicQuest.Add(complete.CompleteType, complete);
            }
            if (mu.MinCombo > 0)
            {
                IQuestComplete complete = IQuestComplete.Create(Quest_Complete_Type.Music_Complete_Combo);
                complete.Value = mu.MinCombo;
                m_MusicQuest.Add(complete.CompleteType, complete);
            }
            if (mu.MaxFail > 0)
            {
                IQuestComplete complete = IQuestComplete.Create(Quest_Complete_Type.Music_Complete_MissMax);
                complete.Value = mu.MaxFail;
                m_MusicQuest.Add(complete.CompleteType, complete);
            }
            if (mu.ModelID > 0)
            {
                IQuestComplete complete = IQuestComplete.Create(Quest_Complete_Type.Music_Complete_Model);
                complete.Value = mu.ModelID;
                m_MusicQuest.Add(complete.CompleteType, complete);
            }
        }
        public Dictionary<Quest_Complete_Type, IQuestComplete> MusicQuest 
        {
            // Returns the live map, so changes made through it alter what Save writes and what
            // GetCompleteString shows.
            get { return m_MusicQuest; }
        }
        public ushort MusicID
        {
            get { return m_MusicID; }
            set { m_MusicID = value; }
        }
        public ushort CompleteCount
        {
            get { return m_Count; }
            set { m_Count = value; }
        }

        public IQuestComplete GetComplete(Quest_Complete_Type type)
        {
            IQuestComplete complete = null;
            m_MusicQuest.TryGetValue(type, out complete);
            return complete;
        }
        /// <summary>
        /// Returns the existing condition of this type, or creates, stores and returns a new one,
        /// so later edits through the result change the stored entry.
        /// </summary>
        public IQuestComplete GetOrCreateComplete(Quest_Complete_Type type)
        {
            IQuestComplete complete = GetComplete(type);
            if (complete == null)
            {
                complete = IQuestComplete.Create(type);
                m_MusicQuest.Add(type, complete);
            }
            return complete;
        }
        /// <summary>
        /// The value goes to the condition's own Value setter, which may unbox it. A class holding
        /// a ushort, such as MusicCompleteScene, throws InvalidCastException when given a boxed
        /// int.
        /// </summary>
        public void SetComplete(Quest_Complete_Type type, object Value)
        {
            IQuestComplete complete = GetOrCreateComplete(type);
            complete.Value = Value;
        }
        public void RemoveComplete(Quest_Complete_Type type)
        {
            // Removing a type that is not present does nothing.
            m_MusicQuest.Remove(type);
        }

        public void Load(XQFileStream xFs)
        {
            // Layout: music ID, required count, number of conditions, then for each condition its
            // type as ushort followed by that condition's own fields.
            m_MusicID = xFs.ReadUShort();
            m_Count = xFs.ReadUShort();

            ushort num = xFs.ReadUShort();
            for (int i = 0; i < num; i++)
            {
                // The type is read before the payload so that Create can pick the class whose Load
                // knows the payload layout.
                Quest_Complete_Type type = (Quest_Complete_Type)xFs.ReadUShort();
                IQuestComplete complete = IQuestComplete.Create(type);
                complete.Load(xFs);
                // Entries are added to the existing map, so Dictionary.Add throws if a type
                // repeats in the stream or is already present from earlier use.
                m_MusicQuest.Add(type, complete);
            }
        }
        public void Save(XQFileStream xFs)
        {
            xFs.WriteUShort(m_MusicID);
            xFs.WriteUShort(m_Count);

            // The condition count is written as ushort, matching the read in Load.
            xFs.WriteUShort((ushort)m_MusicQuest.Count);
            foreach (KeyValuePair<Quest_Complete_Type, IQuestComplete> item in m_MusicQuest)
            {
                // The key goes ahead of each payload because Load needs it to choose the class
                // before reading.
                xFs.WriteUShort((ushort)item.Key);
                item.Value.Save(xFs);
            }
        }
        /// <summary>
        /// Falls back to the any-music text when the ID has no entry in the music table.
        /// </summary>
        private string GetMusicName()
        {
            CMusicInfo pInfo = StaticData.MusicDataMgr.GetMusicByID(m_MusicID);
            if (pInfo == null)
            {
                return CompleteString.Instance.cs_MusicAny;
            }
            return pInfo.m_strMusicName;
        }
        public string GetCompleteString(QuestItem quest)
        {
            // Each condition's text is followed by cs_End. The trailing separator characters are
            // trimmed before the music part is appended, so the music name always comes last.
            string str = CompleteString.Instance.cs_MusicPre;
            foreach (KeyValuePair<Quest_Complete_Type, IQuestComplete> item in m_MusicQuest)
            {
                str += item.Value.GetCompleteString(quest) + CompleteString.Instance.cs_End;
            }
            str = str.TrimEnd(CompleteString.Instance.cs_End.ToCharArray());

            // Appends the music name, the quest's progress keyed by music ID, and the required
            // count. Example: progress 1 of CompleteCount 3 fills cs_MusicName with the name, 1
            // and 3.
            str += string.Format(CompleteString.Instance.cs_MusicName, GetMusicName(), quest.GetTargetTimes(m_MusicID), CompleteCount);
            return str;
        }
    }

    /// <summary>
    /// Music
    /// </summary>
    class QuestCompleteMusic : IQuestComplete
    {
        /// <summary>
        /// Music requirements keyed by music ID, so one quest condition holds at most one record
        /// per music.
        /// </summary>
        private Dictionary<ushort, CompleteMusicInfo> m_MusicList = new Dictionary<ushort, CompleteMusicInfo>();

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_UseMusic; }
        }

        public override void Load(XQFileStream xFs)
        {
            // Reads a count and then that many CompleteMusicInfo records. Each record carries its
            // own music ID, so no separate key is stored, and a repeated ID makes Add throw.
            ushort num = xFs.ReadUShort();
            for (int i = 0; i < num; i++)
            {
                CompleteMusicInfo cq = new CompleteMusicInfo();
                cq.Load(xFs);
                m_MusicList.Add(cq.MusicID, cq);
            }
        }
        public override void Save(XQFileStream xFs)
        {
            // The record count is written as ushort, matching the read in Load.
            xFs.WriteUShort((ushort)m_MusicList.Count);
            foreach (KeyValuePair<ushort, CompleteMusicInfo> item in m_MusicList)
            {
                item.Value.Save(xFs);
            }
        }

        public Dictionary<ushort, CompleteMusicInfo> MusicList
        {
            get { return m_MusicList; }
        }
        /// <summary>
        /// For a music already listed, only CompleteCount is copied; the existing record keeps its
        /// extra conditions and the passed object is not stored. A new music ID stores the passed
        /// object itself.
        /// </summary>
        public void SetMusic(CompleteMusicInfo music)
        {
            if (MusicList.ContainsKey(music.MusicID))
            {
                MusicList[music.MusicID].CompleteCount = music.CompleteCount;
            }
            else
            {
                MusicList.Add(music.MusicID, music);
            }
        }
        public void RemoveMusic(CompleteMusicInfo music)
        {
            // Only the music ID of the argument matters; an unknown ID is ignored.
            MusicList.Remove(music.MusicID);
        }

        public override string GetCompleteString(QuestItem quest)
        {
            string str = CompleteString.Instance.cs_UseMusic;
            // Numbers each music requirement from 1 in the dictionary's enumeration order, so two
            // entries give text of the form (1)...cs_EndAll(2)...cs_EndAll, and the final
            // separator characters are then trimmed.
            int at = 1;
            foreach (KeyValuePair<ushort, CompleteMusicInfo> item in m_MusicList)
            {
                str += "(" + at++ + ")" + item.Value.GetCompleteString(quest) + CompleteString.Instance.cs_EndAll;
            }
            return str.TrimEnd(CompleteString.Instance.cs_EndAll.ToCharArray());
        }
    }

    /// <summary>
    /// OpenComponent
    /// </summary>
    class QuestCompleteOpenComponent : IQuestComplete
    {
        private ushort m_ComponentID;

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Quest_Complete_OpenComponent; }
        }

        public override void Load(XQFileStream xFs)
        {
            // The component ID is the only stored field, read and written as ushort.
            m_ComponentID = xFs.ReadUShort();
        }
        public override void Save(XQFileStream xFs)
        {
            xFs.WriteUShort(m_ComponentID);
        }
        public override object Value
        {
            get
            {
                return m_ComponentID;
            }
            set
            {
                // The value must be a boxed ushort; unboxing a boxed int or any other type throws
                // InvalidCastException.
                m_ComponentID = (ushort)value;
            }
        }
        public ushort ComponentID
        {
            get { return m_ComponentID; }
            set { m_ComponentID = value; }
        }

        private string GetComponentString()
        {
            return string.Empty;
        }
        public override string GetCompleteString(QuestItem quest)
        {
            return string.Format(CompleteString.Instance.cs_OpenComponent, GetComponentString());
        }
    }





    /// <summary>
    /// Music Scene
    /// </summary>
    class MusicCompleteScene : IQuestComplete
    {
        private ushort m_SceneID;

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_Scene; }
        }

        public override void Load(XQFileStream xFs)
        {
            // The scene ID is the only stored field, as one ushort.
            xFs.ReadUShort(ref m_SceneID);
        }
        public override void Save(XQFileStream xFs)
        {
            xFs.WriteUShort(m_SceneID);
        }
        public ushort SceneID
        {
            get { return m_SceneID; }
            set { m_SceneID = value; }
        }
        public override object Value
        {
            get
            {
                return m_SceneID;
            }
            set
            {
                m_SceneID = (ushort)value;
            }
        }

        private string GetSceneName()
        {
            string str = string.Empty;
            // The scene table is looked up by byte, so only the low 8 bits of the stored ushort
            // are used; scene ID 300 looks up 44. A missing scene leaves the name empty.
            CSceneInfo pInfo = StaticData.SceneDataMgr.GetSceneByID((byte)m_SceneID);
            if (pInfo != null)
            {
                str = pInfo.m_strSceneName;
            }
            return str;
        }
        public override string GetCompleteString(QuestItem quest)
        {
            return string.Format(CompleteString.Instance.cs_MusicScene, GetSceneName());
        }
    }
    /// <summary>
    /// 难度
    /// </summary>
    class MusicCompleteDiff : IQuestComplete
    {
        private ushort m_Diff;

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_Diff; }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadUShort(ref m_Diff);
        }
        public override void Save(XQFileStream xFs)
        {
            xFs.WriteUShort(m_Diff);
        }
        public ushort Diff
        {
            get { return m_Diff; }
            set { m_Diff = value; }
        }
        public override object Value
        {
            get
            {
                return m_Diff;
            }
            set
            {
                m_Diff = (ushort)value;
            }
        }

        private string GetDiffString()
        {
            // Difficulty codes 1, 2 and 3 map to easy, normal and hard; 0 or any other value puts
            // an empty string into the template.
            switch (m_Diff)
            {
                case 1: return CompleteString.Instance.cs_LevelEasy;
                case 2: return CompleteString.Instance.cs_LevelNormal;
                case 3: return CompleteString.Instance.cs_LevelHard;
            }
            return string.Empty;
        }
        public override string GetCompleteString(QuestItem quest)
        {
            return string.Format(CompleteString.Instance.cs_MusicDiff, GetDiffString());
        }
    }
    /// <summary>
    /// 场上人数
    /// </summary>
    class MusicCompleteSceneHuman : IQuestComplete
    {
        private ushort m_Count;

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_SceneHuman; }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadUShort(ref m_Count);
        }
        public override void Save(XQFileStream xFs)
        {
            xFs.WriteUShort(m_Count);
        }
        public ushort Count
        {
            get { return m_Count; }
            set { m_Count = value; }
        }
        public override object Value
        {
            get
            {
                return m_Count;
            }
            set
            {
                m_Count = (ushort)value;
            }
        }

        public override string GetCompleteString(QuestItem quest)
        {
            // Shows the stored player count; the quest's progress is not consulted for this
            // condition.
            return string.Format(CompleteString.Instance.cs_MusicPlayerCount, m_Count);
        }
    }
    /// <summary>
    /// 场上友人
    /// </summary>
    class MusicCompleteSceneFriend : IQuestComplete
    {
        private ushort m_Count;

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_SceneFriend; }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadUShort(ref m_Count);
        }
        public override void Save(XQFileStream xFs)
        {
            xFs.WriteUShort(m_Count);
        }
        public ushort Count
        {
            get { return m_Count; }
            set { m_Count = value; }
        }
        public override object Value
        {
            get
            {
                return m_Count;
            }
            set
            {
                m_Count = (ushort)value;
            }
        }

        public override string GetCompleteString(QuestItem quest)
        {
            // Fills the friend-count template with the stored number; the quest argument is
            // unused.
            return string.Format(CompleteString.Instance.cs_MusicFriendCount, m_Count);
        }
    }
    /// <summary>
    /// 恋人组队
    /// </summary>
    class MusicCompleteHasLover : IQuestComplete
    {
        private bool m_bHasLover;

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_HasLover; }
        }

        public override void Load(XQFileStream xFs)
        {
            // The flag is saved and loaded, but the display text below ignores it and shows the
            // same lover requirement either way.
            xFs.ReadBool(ref m_bHasLover);
        }
        public override void Save(XQFileStream xFs)
        {
            xFs.WriteBool(m_bHasLover);
        }
        public bool HasLover
        {
            get { return m_bHasLover; }
            set { m_bHasLover = value; }
        }
        public override object Value
        {
            get
            {
                return m_bHasLover;
            }
            set
            {
                m_bHasLover = (bool)value;
            }
        }

        public override string GetCompleteString(QuestItem quest)
        {
            // string.Format with no arguments still parses the template, so a literal brace in
            // cs_MusicHasLover must be doubled or a FormatException is thrown.
            return string.Format(CompleteString.Instance.cs_MusicHasLover);
        }
    }
    /// <summary>
    /// 小组队伍
    /// </summary>
    class MusicCompleteDanceGroup : IQuestComplete
    {
        private ushort m_Count;

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_DanceGroup; }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadUShort(ref m_Count);
        }
        public override void Save(XQFileStream xFs)
        {
            xFs.WriteUShort(m_Count);
        }
        public ushort Count
        {
            get { return m_Count; }
            set { m_Count = value; }
        }
        public override object Value
        {
            get
            {
                return m_Count;
            }
            set
            {
                m_Count = (ushort)value;
            }
        }

        public override string GetCompleteString(QuestItem quest)
        {
            // Fills the group template with the stored count; the quest argument is unused.
            return string.Format(CompleteString.Instance.cs_MusicGroupCount, m_Count);
        }
    }
    /// <summary>
    /// 结束排名
    /// </summary>
    class MusicCompleteRank : IQuestComplete
    {
        /// <summary>
        /// The rank is stored and saved as a single byte, so it ranges from 0 to 255 and Value must
        /// receive a boxed byte.
        /// </summary>
        private byte m_Rank;

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_Rank; }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadByte(ref m_Rank);
        }
        public override void Save(XQFileStream xFs)
        {
            xFs.WriteByte(m_Rank);
        }
        public byte Rank
        {
            get { return m_Rank; }
            set { m_Rank = value; }
        }
        public override object Value
        {
            get
            {
                return m_Rank;
            }
            set
            {
                m_Rank = (byte)value;
            }
        }

        public override string GetCompleteString(QuestItem quest)
        {
            // Fills the rank template with the stored rank number.
            return string.Format(CompleteString.Instance.cs_MusicRank, m_Rank);
        }
    }
    /// <summary>
    /// 等级/词曲评估
    /// </summary>
    class MusicCompleteEvalLevel : IQuestComplete
    {
        private ushort m_Level;

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_EvalLevel; }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadUShort(ref m_Level);
        }
        public override void Save(XQFileStream xFs)
        {
            xFs.WriteUShort(m_Level);
        }
        public ushort Level
        {
            get { return m_Level; }
            set { m_Level = value; }
        }
        public override object Value
        {
            get
            {
                return m_Level;
            }
            set
            {
                // The value must be a boxed ushort, as in the other ushort-backed conditions.
                m_Level = (ushort)value;
            }
        }

        public override string GetCompleteString(QuestItem quest)
        {
            // Shows the stored evaluation level; the quest argument is unused.
            return string.Format(CompleteString.Instance.cs_MusicEvalLevel, m_Level);
        }
    }
    /// <summary>
    /// 自由对战
    /// </summary>
    class MusicCompleteFree : IQuestComplete
    {
        private bool m_bFree;

        public override Quest_Complete_Type CompleteType
        {
            get { return Quest_Complete_Type.Music_Complete_Free; }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadBool(ref m_bFree);
        }
        public override void Save(XQFileStream xFs)
        {
            xFs.WriteBool(m_bFree);
        }
        public bool Free
        {
            get { return m_bFree; }
            set { m_bFree = value; }
        }
        public override object Value
        {
            get
            {
                return m_bFree;
            }
            set
            {
                m_bFree = (bool)value;
            }
        }

        public override string GetCompleteString(QuestItem quest)
        {
            // Returns the free-battle text as is, whatever m_bFree holds.
            return CompleteString.Instance.cs_MusicFree;
        }
    }
}
