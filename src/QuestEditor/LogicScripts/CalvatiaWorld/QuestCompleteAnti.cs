/*
 * Defines the quest conditions, rewards and removal rules for the quest editor: each class wraps
 * one value, reports a fixed enum tag, and saves and loads that value through an XQFileStream.
 * Save and Load in each class must use the same read/write pair, because every later field in the
 * stream is read right after this one. The Value property gives the same field as a boxed object.
 * Condition and reward classes build their display text by formatting a template from the shared
 * CompleteString instance. CompleteString fetches every template from SystemTips once, when its
 * single instance is first requested.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuestEditor.LogicScripts.CalvatiaWorld
{
    //任务内容------完成类
    
    //跳舞

    class MusicCompleteTeam : IQuestComplete//组队跳舞　不分自身是否加入房间
    {
        /// <summary>
        /// The one persisted value of this condition, written and read as a bool.
        /// </summary>
        private bool m_bTeam;

        public MusicCompleteTeam()
        {
        }
        /// <summary>
        /// Each subclass returns a fixed enum member here, so the concrete kind can be told apart
        /// through the base reference.
        /// </summary>
        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Music_Complete_Team;
            }
        }

        /// <summary>
        /// Reads one bool. It must stay paired with WriteBool in Save, or the data that follows in
        /// the stream is read from the wrong position.
        /// </summary>
        public override void Load(XQFileStream xFs)
        {
            xFs.ReadBool(ref m_bTeam);
        }

        public override void Save(XQFileStream xFs)
        {
            xFs.WriteBool(m_bTeam);
        }
        public bool Team
        {
            get { return m_bTeam; }
            set { m_bTeam = value; }
        }

        /// <summary>
        /// Gives the field as a boxed object. The setter unboxes with a cast, and in C# that
        /// succeeds only when the object holds exactly a bool; anything else throws
        /// InvalidCastException.
        /// </summary>
        override public object Value
        {
            get { return m_bTeam;}
            set { m_bTeam = (bool)value; }
        }

        /// <summary>
        /// The quest argument is not used. The fixed template is returned as is, because the team
        /// flag is not put into the text.
        /// </summary>
        override public string GetCompleteString(QuestItem quest)
        {
            return CompleteString.Instance.cs_MusicTeam;
        }
    };

    /// <summary>
    /// Condition on the score reached in a song, stored as an unsigned 32-bit value.
    /// </summary>
    class MusicCompleteScore : IQuestComplete
    {
        private uint m_nScore; //完成计分

        public MusicCompleteScore()
        {
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Music_Complete_Score;
            }
        }

        /// <summary>
        /// Reads with ReadUInt, matching WriteUInt in Save. Changing the field's type means
        /// changing both calls together.
        /// </summary>
        public override void Load(XQFileStream xFs)
        {
            xFs.ReadUInt(ref m_nScore);
        }

        public override void Save(XQFileStream xFs)
        {
            xFs.WriteUInt(m_nScore);
        }

        public uint Score
        {
            get { return m_nScore; }
            set { m_nScore = value;}
        }

        override public object Value
        {
            get { return m_nScore; }
            // Unboxing needs the exact type. Value = 1000u works, but Value = 1000 boxes an int
            // and the cast to uint throws InvalidCastException.
            set { m_nScore = (uint)value; }
        }

        override public string GetCompleteString(QuestItem quest)
        {
            // String.Format puts m_nScore into the template's {0} placeholder. If the template has
            // no placeholder the number is dropped, and if it refers to {1} or higher, Format
            // throws FormatException because only one argument is given.
            return System.String.Format(CompleteString.Instance.cs_MusicScore, m_nScore);
        }
    };

    /// <summary>
    /// Condition on a Perfect count, stored as a signed int and saved with the ReadInt/WriteInt
    /// pair.
    /// </summary>
    class MusicCompletePerfect : IQuestComplete
    {
        private int m_Perfect;

        public MusicCompletePerfect()
        {     
        }
        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Music_Complete_Perfect;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadInt(ref m_Perfect);
        }

        public override void Save(XQFileStream xFs)
        {
            xFs.WriteInt(m_Perfect);
        }

        public int Perfect
        {
            get { return m_Perfect; }
            set { m_Perfect = value;}
        }

        override public object Value
        {
            // The getter boxes an int, and the setter accepts only a boxed int.
            get { return m_Perfect; }
            set { m_Perfect = (int)value; }
        }

        override public string GetCompleteString(QuestItem quest)
        {
            return System.String.Format(CompleteString.Instance.cs_MusicPerfect, m_Perfect);
        }
    }

    /// <summary>
    /// Condition on consecutive Perfects. It is a ushort, so the value can range from 0 to 65535.
    /// </summary>
    class MusicCompleteConPerfect : IQuestComplete
    {
        private ushort m_ConPerfect; //连续Perfect

        public MusicCompleteConPerfect()
        {

        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Music_Complete_ConPerfect;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadUShort(ref m_ConPerfect);
        }

        public override void Save(XQFileStream xFs)
        {
            xFs.WriteUShort(m_ConPerfect);
        }

        public ushort ConPerfect
        {
            get { return m_ConPerfect; }
            set { m_ConPerfect = value; }
        }

        override public object Value
        {
            get { return m_ConPerfect; }
            // Passing a boxed int such as 10 throws here; the caller must pass (ushort)10.
            set { m_ConPerfect = (ushort)value; }
        }

        override public string GetCompleteString(QuestItem quest)
        {
            return System.String.Format(CompleteString.Instance.cs_MusicConPerfect, m_ConPerfect);
        }
    }



    /// <summary>
    /// Condition on a combo count, stored and persisted as a ushort like the other ushort
    /// conditions in this file.
    /// </summary>
    class MusicCompleteCombo : IQuestComplete
    {
        private ushort m_nCombo; //完成连击

        public MusicCompleteCombo()
        {

        }
        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Music_Complete_Combo;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadUShort(ref m_nCombo);
        }

        public override void Save(XQFileStream xFs)
        {
            xFs.WriteUShort(m_nCombo);
        }

        public ushort Combo
        {
            get { return m_nCombo; }
            set { m_nCombo = value; }
        }
        
        override public object Value
        {
            get { return m_nCombo; }
            set { m_nCombo = (ushort)value; }
        }

        override public string GetCompleteString(QuestItem quest)
        {
            return System.String.Format(CompleteString.Instance.cs_MusicCombo, m_nCombo);
        }
    }

    /// <summary>
    /// Holds a Miss count as a ushort. This class only stores, saves and describes the value; how
    /// it is compared against play results is not decided here.
    /// </summary>
    class MusicCompleteMissMax : IQuestComplete
    {
        private ushort m_MissMax; //最多Miss数

        public MusicCompleteMissMax()
        {

        }
        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Music_Complete_MissMax;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadUShort(ref m_MissMax);
        }

        public override void Save(XQFileStream xFs)
        {
            xFs.WriteUShort(m_MissMax);
        }

        public ushort MissMax
        {
            get { return m_MissMax; }
            set { m_MissMax = value; }
        }

        override public object Value
        {
            get { return m_MissMax; }
            set { m_MissMax = (ushort)value; }
        }

        override public string GetCompleteString(QuestItem quest)
        {
            return System.String.Format(CompleteString.Instance.cs_MusicMissMax, m_MissMax);
        }
    }


    /// <summary>
    /// Holds a song mode as a ushort. GetModelString reads it as a SongMode value.
    /// </summary>
    class MusicCompleteModel : IQuestComplete
    {
        private ushort m_Model;

        public MusicCompleteModel()
        {
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Music_Complete_Model;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            // Uses the returning form of ReadUShort instead of the ref form the other classes use.
            // It still pairs with WriteUShort in Save.
            m_Model = xFs.ReadUShort();
        }

        public override void Save(XQFileStream xFs)
        {
            xFs.WriteUShort(m_Model);
        }

        public override object Value
        {
            get { return m_Model; }
            set { m_Model = (ushort)value; }
        }

        public ushort Model
        {
            get { return m_Model; }
            set { m_Model = value;}
        }

        /// <summary>
        /// Casts the stored number to SongMode and maps five members to their localized names from
        /// CompleteString. Any other value, for example 99, falls to default and returns an empty
        /// string, so the formatted condition text shows no mode name.
        /// </summary>
        private string GetModelString()
        {
            switch ((SongMode)m_Model)
            {
                case SongMode.Taiko:
                    return CompleteString.Instance.cs_TaikoMode;
                case SongMode.Tradition:
                    return CompleteString.Instance.cs_TraditionMode;
                case SongMode.Osu:
                    return CompleteString.Instance.cs_OsuMode;
                case SongMode.HeartBeat:
                    return CompleteString.Instance.cs_HeartBeatMode;
                case SongMode.Rhythm:
                    return CompleteString.Instance.cs_RhythmMode;

                default:
                    break;
            }
            return string.Empty;
        }

        override public string GetCompleteString(QuestItem quest)
        {
            // The template's placeholder receives the mode name, not the raw number.
            return System.String.Format(CompleteString.Instance.cs_MusicModel, GetModelString());
        }
    };

    //-------------任务内容------奖励类
    class QuestRewardExp : IQuestReward
    {
        /// <summary>
        /// The experience amount this reward grants, saved with the ReadUInt/WriteUInt pair.
        /// </summary>
        private uint m_Exp;

        public QuestRewardExp()
        {
        }

        /// <summary>
        /// A fixed tag that tells reward kinds apart through the IQuestReward base.
        /// </summary>
        public override Quest_Reward_Type RewardType
        {
            get
            {
                return Quest_Reward_Type.Quest_Reward_Exp;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadUInt(ref m_Exp);
        }

        public override void Save(XQFileStream xFs)
        {
            xFs.WriteUInt(m_Exp);
        }

        public uint Exp
        {
            get { return m_Exp; }
            set { m_Exp = value; }
        }

        override public object Value
        {
            get { return m_Exp; }
            set { m_Exp = (uint)value; }
        }

        /// <summary>
        /// Formats the amount into the single placeholder of the localized experience template.
        /// </summary>
        override public string GetRewardString()
        {
            return System.String.Format(CompleteString.Instance.cs_RewardExp, m_Exp);
        }



    };

    /// <summary>
    /// Money reward. Its layout matches QuestRewardExp: one unsigned value, persisted and formatted
    /// the same way.
    /// </summary>
    class QuestRewardMoney : IQuestReward
    {
        private uint m_Money;

        public QuestRewardMoney()
        {
        }

        public override Quest_Reward_Type RewardType
        {
            get
            {
                return Quest_Reward_Type.Quest_Reward_Money;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadUInt(ref m_Money);
        }

        public override void Save(XQFileStream xFs)
        {
            xFs.WriteUInt(m_Money);
        }

        public uint Money
        {
            get { return m_Money; }
            set { m_Money = value; }
        }


        override public object Value
        {
            get { return m_Money; }
            set { m_Money = (uint)value; }
        }

        override public string GetRewardString()
        {
            return System.String.Format(CompleteString.Instance.cs_RewardMoney, m_Money);
        }
    };

    /// <summary>
    /// Honor reward, held as a signed int. A negative value is stored and shown as is, since
    /// nothing here checks the range.
    /// </summary>
    class QuestRewardHonor : IQuestReward
    {
        private int m_Honor;

        public QuestRewardHonor()
        {
        }

        public override Quest_Reward_Type RewardType
        {
            get
            {
                return Quest_Reward_Type.Quest_Reward_Honor;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadInt(ref m_Honor);
        }

        public override void Save(XQFileStream xFs)
        {
            xFs.WriteInt(m_Honor);
        }

        public int Honor
        {
            get { return m_Honor; }
            set { m_Honor = value; }
        }

        override public object Value
        {
            get { return m_Honor; }
            set { m_Honor = (int)value; }
        }

        override public string GetRewardString()
        {
            return System.String.Format(CompleteString.Instance.cs_RewardHonor, m_Honor);
        }

    };

    /// <summary>
    /// Contribution reward, held as a signed int and persisted with ReadInt/WriteInt.
    /// </summary>
    class QuestRewardContribution : IQuestReward
    {
        private int m_Contribution;

        public QuestRewardContribution()
        {
        }

        public override Quest_Reward_Type RewardType
        {
            get
            {
                return Quest_Reward_Type.Quest_Reward_Contribution;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadInt(ref m_Contribution);
        }

        public override void Save(XQFileStream xFs)
        {
            xFs.WriteInt(m_Contribution);
        }

        public int Contribution
        {
            get { return m_Contribution; }
            set { m_Contribution = value; }
        }

        override public object Value
        {
            get { return m_Contribution; }
            set { m_Contribution = (int)value; }
        }

        override public string GetRewardString()
        {
            return System.String.Format(CompleteString.Instance.cs_RewardContribution, m_Contribution);
        }
    };

    /// <summary>
    /// VIP value reward. Its text uses the cs_RewardVip template.
    /// </summary>
    class QuestRewardVipValue : IQuestReward
    {
        private int m_VipValue;

        public QuestRewardVipValue()
        {
        }

        public override Quest_Reward_Type RewardType
        {
            get
            {
                return Quest_Reward_Type.Quest_Reward_VipValue;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadInt(ref m_VipValue);
        }

        public override void Save(XQFileStream xFs)
        {
            xFs.WriteInt(m_VipValue);
        }

        public int VipValue
        {
            get { return m_VipValue; }
            set { m_VipValue = value; }
        }

        override public object Value
        {
            get { return m_VipValue; }
            set { m_VipValue = (int)value; }
        }

        override public string GetRewardString()
        {
            return System.String.Format(CompleteString.Instance.cs_RewardVip, m_VipValue);
        }
    };

    /// <summary>
    /// Intimacy reward, held as a signed int and formatted with cs_RewardIntimacy.
    /// </summary>
    class QuestRewardIntimacy : IQuestReward
    {
        private int m_Intimacy;

        public QuestRewardIntimacy()
        {
        }

        public override Quest_Reward_Type RewardType
        {
            get
            {
                return Quest_Reward_Type.Quest_Reward_Intimacy;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadInt(ref m_Intimacy);
        }

        public override void Save(XQFileStream xFs)
        {
            xFs.WriteInt(m_Intimacy);
        }

        public int Intimacy
        {
            get { return m_Intimacy; }
            set { m_Intimacy = value; }
        }

        override public object Value
        {
            get { return m_Intimacy; }
            set { m_Intimacy = (int)value; }
        }

        override public string GetRewardString()
        {
            return System.String.Format(CompleteString.Instance.cs_RewardIntimacy, m_Intimacy);
        }

    };
    /// <summary>
    /// Item reward with separate male and female lists, each keyed by item id. There is no Value or
    /// GetRewardString override here, so this class supplies only saving and loading.
    /// </summary>
    class QuestRewardItem : IQuestReward
    {
        //奖励道具
        private System.Collections.Generic.Dictionary<ushort, CQuestItem> m_MaleItem = new Dictionary<ushort, CQuestItem>();
        private System.Collections.Generic.Dictionary<ushort, CQuestItem> m_FemaleItem = new Dictionary<ushort, CQuestItem>();

        public QuestRewardItem()
        {
        }

        public override Quest_Reward_Type RewardType
        {
            get
            {
                return Quest_Reward_Type.Quest_Reward_Item;
            }
        }

        /// <summary>
        /// Reads the male block first, then the female block. Each block is a ushort count followed
        /// by that many CQuestItem records, in the same order Save writes them. Dictionary.Add
        /// throws ArgumentException if two items in one list share an ItemID, which stops the load
        /// partway.
        /// </summary>
        public override void Load(XQFileStream xFs)
        {
            //男
            ushort count = 0;
            xFs.ReadUShort(ref count);
            for (ushort i = 0; i < count; ++i)
            {
                CQuestItem item = new CQuestItem();
                item.ReadDoc(ref xFs);
                MaleItem.Add(item.ItemID, item);
            }

            //女
            count = 0;
            xFs.ReadUShort(ref count);
            for (ushort i = 0; i < count; ++i)
            {
                CQuestItem item = new CQuestItem();
                item.ReadDoc(ref xFs);
                FemaleItem.Add(item.ItemID, item);
            }
        }

        /// <summary>
        /// Writes each list as a 16-bit count followed by each item's own document. The dictionary
        /// key is not written separately, because Load rebuilds it from each item's ItemID. For
        /// example, two male items and no female items produce 2, two item records, then 0.
        /// </summary>
        public override void Save(XQFileStream xFs)
        {
            //男
            xFs.WriteUShort((ushort)MaleItem.Count);
            foreach (KeyValuePair<ushort, CQuestItem> qItem in MaleItem)
            {
                qItem.Value.WriteDoc(ref xFs);
            }
    
            //女
            xFs.WriteUShort((ushort)FemaleItem.Count);
            foreach (KeyValuePair<ushort, CQuestItem> qItem in FemaleItem)
            {
                qItem.Value.WriteDoc(ref xFs);
            }
        }

        /// <summary>
        /// Returns the live dictionary, not a copy. Callers change the reward by editing its
        /// contents, and Save writes whatever it holds at that moment.
        /// </summary>
        public System.Collections.Generic.Dictionary<ushort, CQuestItem> MaleItem
        {
            get { return m_MaleItem; }
        }

        public System.Collections.Generic.Dictionary<ushort, CQuestItem> FemaleItem
        {
            get { return m_FemaleItem; }
        }
    };

    /// <summary>
    /// Level-based removal rule for a quest, holding one ushort that is persisted and exposed
    /// through Value.
    /// </summary>
    class QuestDestroyLevel : IQuestDestroy
    {
        private ushort m_DestroyLevel;

        public QuestDestroyLevel()
        {
        }
        public override Quest_Destroy_Type DestroyType
        {
            get
            {
                return Quest_Destroy_Type.Quest_Destroy_Level;
            }
        }

         public override void Load(XQFileStream xFs)
         {
             xFs.ReadUShort(ref m_DestroyLevel);
         }

         public override void Save(XQFileStream xFs)
         {
             xFs.WriteUShort(m_DestroyLevel);
         }

         override public object Value
         {
             get { return m_DestroyLevel; }
             set { m_DestroyLevel = (ushort)value; }
         }

         public ushort DestroyLevel
         {
             get { return m_DestroyLevel; }
             set { m_DestroyLevel = value; }
         }
    };

    /// <summary>
    /// Removal rule tied to divorce, holding one bool that is persisted with ReadBool/WriteBool.
    /// </summary>
    class QuestDestroyDivorce : IQuestDestroy
    {
        private bool m_Divorce;

        public QuestDestroyDivorce()
        {
        }
        public override Quest_Destroy_Type DestroyType
        {
            get
            {
                return Quest_Destroy_Type.Quest_Destroy_Divorce;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadBool(ref m_Divorce);
        }

        public override void Save(XQFileStream xFs)
        {
            xFs.WriteBool(m_Divorce);
        }

        override public object Value
        {
            get { return m_Divorce; }
            set { m_Divorce = (bool)value; }
        }

        public bool Divorce
        {
            get { return m_Divorce; }
            set { m_Divorce = value; }
        }
    };

    /// <summary>
    /// Removal rule tied to leaving a dance group. It follows the same single-bool pattern as
    /// QuestDestroyDivorce.
    /// </summary>
    class QuestDestroyLeaveDanceGroup : IQuestDestroy
    {
        private bool m_LeaveDanceGroup;

        public QuestDestroyLeaveDanceGroup()
        {
        }
        public override Quest_Destroy_Type DestroyType
        {
            get
            {
                return Quest_Destroy_Type.Quest_Destroy_LeaveDanceGroup;
            }
        }

         public override void Load(XQFileStream xFs)
         {
             xFs.ReadBool(ref m_LeaveDanceGroup);
         }

         public override void Save(XQFileStream xFs)
         {
             xFs.WriteBool(m_LeaveDanceGroup);
         }

         override public object Value
         {
             get { return m_LeaveDanceGroup; }
             set { m_LeaveDanceGroup = (bool)value; }
         }

         public bool LeaveDanceGroup
         {
            get { return m_LeaveDanceGroup; }
             set { m_LeaveDanceGroup = value; }
         }
    };

    #region 与任务完成条件有关的信息
    //格式 比如 完成等级
    public class CompleteString
    {
        /// <summary>
        /// Every template field is fetched from SystemTips by key when the object is built. Because
        /// Instance builds the object only once, later reads return the text captured at that time.
        /// </summary>
        public string cs_MinLevel = SystemTips.GetTipsContent("Quest_cs_MinLevel");   //等级
        public string cs_VipLevel = SystemTips.GetTipsContent("Quest_cs_VipLevel");   //VIP限定X级的玩家
        public string cs_FriendCount = SystemTips.GetTipsContent("Quest_cs_FriendCount");   //好友个数不小于X
        public string cs_Intimacy = SystemTips.GetTipsContent("Quest_cs_Intimacy");   //亲密度达到X
        public string cs_HasDanceGroup = SystemTips.GetTipsContent("Quest_cs_HasDanceGroup");   //舞会
        public string cs_Contribution = SystemTips.GetTipsContent("Quest_cs_Contribution"); //贡献度
        public string cs_TotalContribution = SystemTips.GetTipsContent("Quest_cs_TotalContribution");  //获得总贡献
        public string cs_TotalHonor = SystemTips.GetTipsContent("Quest_cs_TotalHonor");        //获得总声望

        public string cs_OpenWeb = SystemTips.GetTipsContent("Quest_cs_OpenWeb");        //打开XX界面
        public string cs_OpenComponent = SystemTips.GetTipsContent("Quest_cs_OpenComponent");        //打开XX组件
        public string cs_UseFunction = SystemTips.GetTipsContent("Quest_cs_UseFunction");        //使用XX功能
        public string cs_UseMusic = SystemTips.GetTipsContent("Quest_cs_UseMusic");    //使用XX活动歌曲
        public string cs_Lover = SystemTips.GetTipsContent("Quest_cs_Lover");       //拥有情侣
        public string cs_Married = SystemTips.GetTipsContent("Quest_cs_Married");       //已婚
        public string cs_UseCloth = SystemTips.GetTipsContent("Quest_cs_UseCloth");        //使用服饰线：XX
        public string cs_UseItem = SystemTips.GetTipsContent("Quest_cs_UseItem");       //使用道具：XX
        public string cs_ObtainItem = SystemTips.GetTipsContent("Quest_cs_ObtainItem");       //获得道具： 



        /// <summary>
        /// This is the only field set to empty instead of loaded from SystemTips.
        /// </summary>
        public string cs_MusicPre = string.Empty;     //游戏内容
        public string cs_MusicName = SystemTips.GetTipsContent("Quest_cs_MusicName");   //【曲目】
        public string cs_Item = SystemTips.GetTipsContent("Quest_cs_Item");   //【道具】
        public string cs_MusicScene = SystemTips.GetTipsContent("Quest_cs_MusicScene");   //【场景】
        public string cs_MusicDiff = SystemTips.GetTipsContent("Quest_cs_MusicDiff");   //【难度】
        public string cs_MusicModel = SystemTips.GetTipsContent("Quest_cs_MusicModel");   //【模式】
        public string cs_MusicPlayerCount = SystemTips.GetTipsContent("Quest_cs_MusicPlayerCount");   //【游戏人数】
        public string cs_MusicFriendCount = SystemTips.GetTipsContent("Quest_cs_MusicFriendCount");   //【好友人数】
        public string cs_MusicGroupCount = SystemTips.GetTipsContent("Quest_cs_MusicGroupCount");   //【音游团体人数】

        public string cs_MusicRank = SystemTips.GetTipsContent("Quest_cs_MusicRank");    //【名次】
        /// <summary>
        /// These templates are passed to String.Format with a single argument, so their
        /// placeholders may use only {0}.
        /// </summary>
        public string cs_MusicScore = SystemTips.GetTipsContent("Quest_cs_MusicScore");    //评分  
        public string cs_MusicPerfect = SystemTips.GetTipsContent("Quest_cs_MusicPerfect");   //Perfect 
        public string cs_MusicConPerfect = SystemTips.GetTipsContent("Quest_cs_MusicConPerfect");    //连续Perfect
        public string cs_MusicCombo = SystemTips.GetTipsContent("Quest_cs_MusicCombo");    //Combo
        public string cs_MusicMissMax = SystemTips.GetTipsContent("Quest_cs_MusicMissMax");    //Miss 

        public string cs_MusicHasLover = SystemTips.GetTipsContent("Quest_cs_MusicHasLover");   //拥有情侣
        public string cs_MusicEvalLevel = SystemTips.GetTipsContent("Quest_cs_MusicEvalLevel");   //曲目评测要求
        public string cs_MusicFree = SystemTips.GetTipsContent("Quest_cs_MusicFree");   //自由模式
        public string cs_MusicTeam = SystemTips.GetTipsContent("Quest_cs_MusicTeam");   //组队模式

        /// <summary>
        /// The mode names that GetModelString returns for the matching SongMode members.
        /// </summary>
        public string cs_HeartBeatMode = SystemTips.GetTipsContent("All_HeartBeatMode");   //心跳模式
        public string cs_RhythmMode = SystemTips.GetTipsContent("All_RhythmMode");   //节奏模式
        public string cs_OsuMode = SystemTips.GetTipsContent("All_OsuMode");   //经典模式
        public string cs_TraditionMode = SystemTips.GetTipsContent("All_TraditionMode");   //传统模式
        public string cs_TaikoMode = SystemTips.GetTipsContent("All_TaikoMode");   //太鼓模式
        public string cs_LevelEasy = SystemTips.GetTipsContent("Quest_Tip23");   //简单
        public string cs_LevelNormal = SystemTips.GetTipsContent("Quest_Tip24");   //中等
        public string cs_LevelHard = SystemTips.GetTipsContent("Quest_Tip25");   //困难
        public string cs_End = SystemTips.GetTipsContent("Quest_cs_End");   //结尾
        public string cs_EndAll = SystemTips.GetTipsContent("Quest_cs_EndAll");   //结尾
        public string cs_SceneLvYinShengYan = SystemTips.GetTipsContent("Quest_cs_SceneLvYinShengYan");   //绿荫笙雅
        public string cs_SceneShanYaoWuTai = SystemTips.GetTipsContent("Quest_cs_SceneShanYaoWuTai");   //珊瑶舞台
        public string cs_SceneMengHuanShaTan = SystemTips.GetTipsContent("Quest_cs_SceneMengHuanShaTan");   //梦幻沙滩
        public string cs_SceneAiLianXingChen = SystemTips.GetTipsContent("Quest_cs_SceneAiLianXingChen");   //爱恋星辰
        public string cs_SceneXingGuangLianYu = SystemTips.GetTipsContent("Quest_cs_SceneXingGuangLianYu");   //星光恋语
        public string cs_SceneWuYeQiuChang = SystemTips.GetTipsContent("Quest_cs_SceneWuYeQiuChang");   //午夜球场
        public string cs_SceneMengMengJinBi = SystemTips.GetTipsContent("Quest_cs_SceneMengMengJinBi");   //闹市金碧
        public string cs_SceneShengDanZhiYe = SystemTips.GetTipsContent("Quest_cs_SceneShengDanZhiYe");   //圣诞之夜

        public string cs_MusicAny = SystemTips.GetTipsContent("Quest_Tip11");   //任意

        /// <summary>
        /// The reward templates, each formatted by the matching reward class with its one amount.
        /// </summary>
        public string cs_RewardExp = SystemTips.GetTipsContent("Quest_cs_RewardExp");   //经验
        public string cs_RewardMoney = SystemTips.GetTipsContent("Quest_cs_RewardMoney");   //币
        public string cs_RewardHonor = SystemTips.GetTipsContent("Quest_cs_RewardHonor");   //声望
        public string cs_RewardContribution = SystemTips.GetTipsContent("Quest_cs_RewardContribution");   //贡献
        public string cs_RewardVip = SystemTips.GetTipsContent("Quest_cs_RewardVip");   //VIP值
        public string cs_RewardIntimacy = SystemTips.GetTipsContent("Quest_cs_RewardIntimacy");   //亲密度

        public CompleteString()
        {
        }

        /// <summary>
        /// Backing field for Instance; it stays null until Instance is first read.
        /// </summary>
        static CompleteString mInstance = null;

        /// <summary>
        /// Builds the shared object on first access and returns that same object on every later
        /// access, so all conditions and rewards format from one set of templates.
        /// </summary>
        public static CompleteString Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new CompleteString();
                }

                return mInstance;
            }
        }
    };
    #endregion
}
