/*
 * Holds settings and text tables used across the program. SystemManager decodes settings from a
 * NetReadBuffer field by field in a fixed order and exposes them as public fields. It treats any
 * unlisted feature switch as off, and DestroySysData returns its fields to their defaults.
 * LoadingTipsMgr and SystemTipsMgr each read a text file into a static collection, preferring the
 * first directory and falling back to the second. One serves random tips, the other key=value
 * lookups. XQHashtable is a Hashtable that also records its keys in insertion order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class SystemManager
{
    /// <summary>
    /// Maps switch ID to on/off; filled by LoadSystemSetInfo and read through GetFunctionState.
    /// </summary>
    public Dictionary<ushort, bool> m_functionSwitchDic = new Dictionary<ushort, bool>();
    public bool m_RechargeOpen = false;        //充值功能是否开启
    public bool m_FirstRechargeOpen = false;    //首充是否开启
    public uint m_DanceGroupMinContri = 0;    //最小的舞团贡献度
    public ushort m_MinLevForCouple = 0;        //结成情侣的最小等级
    public int m_MinIntiForMarry = 0;        //结婚的最小亲密度
    public string m_GuideMusic = string.Empty;    //引导背景音乐;
    public int m_StudioActivityTime = 0;  //拍照活动时间
    public bool m_InvitationIsOpen = false;    //邀请码功能是否开启
    public PlayerMoveType m_DefPlayerMoveType = PlayerMoveType.None;//默认的玩家移动类型
    public bool m_bHideForIos = false;
    public List<String> m_LoadingAD = new List<String>(); // Loading界面的图片广告
    public List<HeartBeatEffectInfo> m_HeartBeatEffectInfo = new List<HeartBeatEffectInfo>();
    public int m_RequiredLevelToLive = 0;     //开启下阶段的等级需求
    public bool m_OpenCharge = false;    //是否上线充值功能
    public bool m_OpenLuckyDraw = false; //是否开启幸运转盘功能
    public bool m_OpenWedding = false; //是否开启婚礼功能
    public ushort m_VoteCard = 0;   // VoteCard value
    public ushort m_EncounterPhotoCard;    // 邂逅照卡
    public bool m_bEnableVoice = false;    //语音转文字功能開啟
    public ushort m_nUpdateLBSPosInterval = 1000;   // LBS位置上报间隔 ( 单位：秒 )
    public bool m_OpenLantern = false;  //孔明灯/幸运符活动
    public string m_strSocialShareText = string.Empty;   //分享文字
    public int m_nSocialShareRewardBindMCoin;

    /// <summary>
    /// Reads the buffer field after field, with only position telling the fields apart, so any
    /// added, removed or reordered read here must match the writer. Each list is preceded by a
    /// ushort count.
    /// </summary>
    public void LoadSystemSetInfo(NetReadBuffer DataIn)
    {
        this.m_functionSwitchDic.Clear();
        UInt16 size = DataIn.GetUShort();
        for (int i = 0; i < size; i++)
        {
            UInt16 id = DataIn.GetUShort();
            bool value = DataIn.GetBool();
            // Dictionary.Add throws on a repeated switch ID, which aborts the rest of the decode.
            this.m_functionSwitchDic.Add(id, value);
        }
        m_FirstRechargeOpen = DataIn.GetBool();
        m_RechargeOpen = DataIn.GetBool();
        m_DanceGroupMinContri = DataIn.GetUInt();
        m_MinLevForCouple = DataIn.GetUShort();
        m_MinIntiForMarry = DataIn.GetInt();
        m_StudioActivityTime = DataIn.GetInt();
        m_InvitationIsOpen = DataIn.GetBool();
        m_GuideMusic = DataIn.GetPerfixString();
        // The byte is cast straight to PlayerMoveType without a range check.
        m_DefPlayerMoveType = (PlayerMoveType)DataIn.GetByte();
        m_bHideForIos = DataIn.GetBool();
        // Lists are cleared before refilling, so a repeated load replaces their contents instead
        // of appending.
        m_LoadingAD.Clear();
        size = DataIn.GetUShort();
        for (int i = 0; i < size; i++)
        {
            string strUrl = DataIn.GetPerfixString();
            m_LoadingAD.Add(strUrl);
        }
        m_RequiredLevelToLive = DataIn.GetInt();
        m_OpenCharge = DataIn.GetBool();
        m_OpenLuckyDraw = DataIn.GetBool();
        m_OpenWedding = DataIn.GetBool();
        m_VoteCard = DataIn.GetUShort();
        m_HeartBeatEffectInfo.Clear();
        size = DataIn.GetUShort();
        for (int i = 0; i < size; i++)
        {
            HeartBeatEffectInfo heartbeatinfo = new HeartBeatEffectInfo();
            heartbeatinfo.doDecode(DataIn);
            this.m_HeartBeatEffectInfo.Add(heartbeatinfo);
        }
        m_EncounterPhotoCard = DataIn.GetUShort();
        m_bEnableVoice = DataIn.GetBool();
        m_nUpdateLBSPosInterval = DataIn.GetUShort();

        m_OpenLantern = DataIn.GetBool();

        m_strSocialShareText = DataIn.GetPerfixString();
        m_nSocialShareRewardBindMCoin = DataIn.GetInt();
    }
    /// <summary>
    /// Resets fields to their declared defaults, including the 1000 LBS interval.
    /// m_functionSwitchDic is left as is here; it is cleared at the start of LoadSystemSetInfo.
    /// </summary>
    public void DestroySysData()
    {
        m_RechargeOpen = false;
        m_FirstRechargeOpen = false;
        m_DanceGroupMinContri = 0;
        m_MinLevForCouple = 0;
        m_MinIntiForMarry = 0;
        m_StudioActivityTime = 0;
        m_InvitationIsOpen = false;
        m_GuideMusic = string.Empty;
        m_DefPlayerMoveType = PlayerMoveType.None;
        m_bHideForIos = false;
        m_LoadingAD.Clear();
        m_OpenCharge = false;
        m_OpenLuckyDraw = false;
        m_OpenWedding = false;
        m_VoteCard = 0;
        m_EncounterPhotoCard = 0;
        m_HeartBeatEffectInfo.Clear();
        m_bEnableVoice = false;
        m_nUpdateLBSPosInterval = 1000;
        m_OpenLantern = false;
        m_strSocialShareText = string.Empty;
        m_nSocialShareRewardBindMCoin = 0;
    }

    /// <summary>
    /// A switch absent from the dictionary reads as false, so any feature the settings never
    /// mention stays off.
    /// </summary>
    public bool GetFunctionState(FunctionSwitch function)
    {
        UInt16 id = (UInt16)function;
        if (this.m_functionSwitchDic.ContainsKey(id))
        {
            return m_functionSwitchDic[id];
        }
        else
        {
            return false;
        }
    }
}

/************************************************************************/
/*                            Loading提示管理器                            */
/************************************************************************/
public class LoadingTipsMgr
{
    /// <summary>
    /// Static, so tips from every LoadTip call accumulate for the life of the process; nothing in
    /// this class clears them.
    /// </summary>
    private static List<string> s_LoadingTipList = new List<string>();
    private static System.Random m_Random = new System.Random();
    // 读取提示
    public static void LoadTip(string outParentPath, string inParentPath, string fileName)
    {
        // Paths are joined by plain concatenation, so each parent path must already end with a
        // separator. The out path is tried first; the in path is used only when that file is
        // missing.
        string fileResPath = outParentPath + fileName;
        if (!System.IO.File.Exists(fileResPath))
        {
            fileResPath = inParentPath + fileName;
        }

        if (System.IO.File.Exists(fileResPath))
        {
            // The encoding name comes from GlobalFunc.GetCharsetType() and must be one
            // Encoding.GetEncoding recognises.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(fileResPath, Encoding.GetEncoding(GlobalFunc.GetCharsetType())))
            {
                char[] trimchars1 = new char[] { ' ', '\t' };
                char[] trimchars2 = new char[] { ' ', '\r', '\n', '\t' };
                string fileContent = null;
                while ((fileContent = reader.ReadLine()) != null)
                {
                    // Trailing spaces, tabs, CR and LF and leading spaces and tabs are removed,
                    // and lines left empty are skipped.
                    string str = fileContent.TrimEnd(trimchars2);
                    str = str.TrimStart(trimchars1);
                    if (str.Length > 0)
                    {
                        s_LoadingTipList.Add(str);
                    }
                }
                reader.Close();
            }
        }
        else
        {
            // Neither path had the file; only a warning is logged, and the list keeps its earlier
            // contents.
            UnityEngine.Debug.LogWarning("No exist " + fileName + " file.");
        }
    }

    // 随机出现提示
    public static string GetTipRandom()
    {
        int max = s_LoadingTipList.Count;
        if (max > 0)
        {
            // Next(max) returns 0 to max-1, so idx is always a valid index; with no tips loaded
            // the method returns string.Empty.
            int idx = m_Random.Next(max);
            return s_LoadingTipList[idx];
        }

        return string.Empty;
    }
}

/************************************************************************/
/*                              系统提示管理器                             */
/************************************************************************/
public class SystemTipsMgr
{
    /// <summary>
    /// Static key-to-text table. The first value loaded for a key is kept, and later ones from the
    /// same or another file are ignored.
    /// </summary>
    private static Dictionary<string, string> s_SysTipDic = new Dictionary<string, string>();

    // 读取提示
    public static void LoadSysTip(string outParentPath, string inParentPath, string fileName)
    {
        string fileResPath = outParentPath + fileName;
        if (!System.IO.File.Exists(fileResPath))
        {
            fileResPath = inParentPath + fileName;
        }

        if (System.IO.File.Exists(fileResPath))
        {
            using (System.IO.StreamReader reader = new System.IO.StreamReader(fileResPath, Encoding.GetEncoding(GlobalFunc.GetCharsetType())))
            {
                char[] trimchars1 = new char[] { ' ', '\t' };
                char[] trimchars2 = new char[] { ' ', '\r', '\n', '\t' };
                string fileContent = null;
                while ((fileContent = reader.ReadLine()) != null)
                {
                    string str = fileContent.TrimEnd(trimchars2);
                    str = str.TrimStart(trimchars1);
                    if (str.Length > 0)
                    {
                        // Splits at the first '=', so values may themselves contain '='; lines
                        // without '=' are ignored. Example: "Hello = Hi{#n}there" becomes key
                        // "Hello" and value "Hi", newline, "there".
                        int iPos = str.IndexOf("=");
                        if (iPos != -1)
                        {
                            string strKey = str.Substring(0, iPos);
                            strKey = strKey.TrimEnd(trimchars2);
                            strKey = strKey.TrimStart(trimchars1);
                            string strValue = str.Substring(iPos + 1);
                            strValue = strValue.TrimEnd(trimchars2);
                            strValue = strValue.TrimStart(trimchars1);
                            if (!s_SysTipDic.ContainsKey(strKey))
                            {
                                // Turns {#n} in a value into a real newline, so a one-line entry
                                // can display on several lines.
                                strValue = strValue.Replace("{#n}", "\n");
                                s_SysTipDic.Add(strKey, strValue);
                            }
                        }
                    }
                }
                reader.Close();
            }
        }
        else
        {
            UnityEngine.Debug.LogWarning("No exist " + fileName + " file.");
        }
    }

    // 读取提示
    public static string GetSysTip(string key)
    {
        if (s_SysTipDic.ContainsKey(key))
        {
            return s_SysTipDic[key];
        }

        // An unknown key comes back unchanged, so callers show the key itself instead of an empty
        // string.
        return key;
    }
}
/// <summary>
/// Mirrors its keys in list, in insertion order, and returns that list from Keys. Enumerating the
/// table itself still uses Hashtable's own enumerator and order.
/// </summary>
public class XQHashtable : Hashtable
{
    private ArrayList list = new ArrayList();
    public XQHashtable()
    {
    }
    public override void Add(object key, object value)
    {
        // Unlike Hashtable.Add, a repeated key is ignored instead of throwing, and the existing
        // value is kept.
        if (!this.Contains(key))
        {
            base.Add(key, value);
            list.Add(key);
        }
    }
    public override void Clear()
    {
        base.Clear();
        list.Clear();
    }
    /// <summary>
    /// Also drops the key from list; ArrayList.Remove deletes only the first equal element.
    /// </summary>
    public override void Remove(object key)
    {
        base.Remove(key);
        list.Remove(key);
    }
    public override object this[object key]
    {
        get
        {
            return base[key];
        }
        set
        {
            // Checks whether the key is new before assigning, so the setter appends to list only
            // for new keys and a replaced value keeps its place in the order.
            bool isNew = !this.Contains(key);
            base[key] = value;
            if (isNew)
            {
                list.Add(key);
            }
        }
    }
    public override ICollection Keys
    {
        get
        {
            // Returns the internal list itself, so callers see later additions and removals.
            return list;
        }
    }
    /// <summary>
    /// Orders Keys with ArrayList.Sort, which needs keys that can be compared with each other. It
    /// changes only the Keys order, not the stored entries.
    /// </summary>
    public void Sort()
    {
        list.Sort();
    }
}
