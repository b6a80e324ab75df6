/*
 * Loads the studio configuration from a binary stream into six keyed tables and answers lookups
 * over them. LoadStudioInfo reads the sections back to back: backgrounds, theme-to-background
 * links, single actions, group actions, theme-to-group-action links, then themes. Each section is
 * preceded by a ushort count. Each record goes to a Register method that drops ID 0 and repeated
 * IDs. Theme queries first walk a link table, then resolve each linked ID against the matching
 * main table. All data lives in the manager's private tables, so queries only return data after a
 * load has filled them.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One theme record; Load fills it from the stream and the manager keys it by m_ID.
/// </summary>
public class CStudioThemeInfo
{
    public string m_ThemeName;
    /// <summary>
    /// As a byte it spans 0–255, and RegisterStudioThemeInfo rejects 0, so registrable theme IDs
    /// are 1–255.
    /// </summary>
    public byte m_ID; // 直接ID
    public byte m_MaxPlayerCount;   // 舞台最大化人数
    public byte m_ThemeInviteeType; // 邀请类型
    public uint m_ThemeDefaultBG; //默认的拍照背景
    public ushort m_RequiredLevel; //打开的等级限制
    public ushort m_nRequiredItemType; //打开消耗的道具类型
    public ushort m_nRequiredItemCount; //打开消耗的道具数量
    public uint m_nDefaultTimeCount; //默认的开启时间
    public bool m_bCanRenew; //是否可续费
    public ushort m_nRenewRequiredItemType; //续费道具类型
    public ushort m_nRenewRequirtedItemCount; //续费道具数量
    public uint m_nRenewTimeCount; //续费时间
    public CStudioThemeInfo()
    {
        m_ThemeName = string.Empty;
    }
    /// <summary>
    /// Reads fields in exactly the order the stream stores them: the ID, a ushort name length
    /// followed by the name, then the remaining fields as declared. Changing the order or a field's
    /// width shifts every later read. It returns true unconditionally.
    /// </summary>
    public bool Load(ref XQFileStream file)
    {
        file.ReadByte(ref m_ID);
        // NameSzie carries the length that ReadString2 uses for the theme name that follows.
        ushort NameSzie = 0;
        file.ReadUShort(ref NameSzie);
        file.ReadString2(ref m_ThemeName, NameSzie);
        file.ReadByte(ref m_MaxPlayerCount);
        file.ReadByte(ref m_ThemeInviteeType);
        file.ReadUInt(ref m_ThemeDefaultBG);
        file.ReadUShort(ref m_RequiredLevel);
        file.ReadUShort(ref m_nRequiredItemType);
        file.ReadUShort(ref m_nRequiredItemCount);
        file.ReadUInt(ref m_nDefaultTimeCount);
        file.ReadBool(ref m_bCanRenew);
        file.ReadUShort(ref m_nRenewRequiredItemType);
        file.ReadUShort(ref m_nRenewRequirtedItemCount);
        file.ReadUInt(ref m_nRenewTimeCount);
        return true;
    }
};
/// <summary>
/// Owns the six tables filled by LoadStudioInfo; each XQHashtable maps a record's ID to the record.
/// </summary>
public class CStudioInfoManager
{
    private XQHashtable s_StudioBgInfo = new XQHashtable();//所有的拍照背景
    /// <summary>
    /// Link rows keyed by their own m_nID; each pairs a theme (m_bThemeID) with a background ID
    /// (m_nBGID) that is resolved against s_StudioBgInfo.
    /// </summary>
    private XQHashtable s_StudioThemeBgInfo = new XQHashtable();//主题中的拍照背景
    private XQHashtable s_StudioSingleActionInfo = new XQHashtable();//单人动作
    private XQHashtable s_StudioGroupActionInfo = new XQHashtable();//全部的多人动作
    /// <summary>
    /// Link rows keyed by m_ID; each pairs a theme (m_ThemeID) with a group-action ID
    /// (m_GroupActionID) that is resolved against s_StudioGroupActionInfo.
    /// </summary>
    private XQHashtable s_StudioThemeGroupActionInfo = new XQHashtable();//主题相关联的多人动作
    private XQHashtable s_StudioThemeInfo = new XQHashtable();//主题
    public CStudioInfoManager()
    {
    }
    //加载配置信息
    public bool LoadStudioInfo(XQFileStream file)
    {
        // Returns false without reading when the stream is null or not open. Otherwise the
        // sections are read back to back with only a ushort count before each, so their order here
        // must match the file. On success the stream is closed here, so the caller must not reuse
        // it.
        if (file != null && file.IsOpen())
        {
            ushort Num = 0;
            file.ReadUShort(ref Num);//拍照背景
            // Each table is cleared before its section is filled, so a reload replaces earlier
            // data instead of merging. Clearing does not touch the stream, so whether it comes
            // before or after the count read does not matter.
            this.ClearStudioBgInfo();
            for (ushort i = 0; i < Num; i++)
            {
                CStudioBGInfo item = new CStudioBGInfo();
                // Load runs before Register decides, so a record that Register drops (ID 0 or a
                // repeated ID) has still been consumed from the stream.
                item.Load(ref file);
                this.RegisterStudioBgInfo(item);
            }
            Num = 0;
            file.ReadUShort(ref Num);//主题中的拍照背景
            this.ClearStudioThemeBgInfo();
            for (ushort i = 0; i < Num; i++)
            {
                CStudioThemeBGInfo item = new CStudioThemeBGInfo();
                item.Load(ref file);
                this.RegisterStudioThemeBgInfo(item);
            }
            this.ClearStudioSingleActionInfo();//单人动作
            Num = 0;
            file.ReadUShort(ref Num);
            for (ushort i = 0; i < Num; i++)
            {
                CStudioSingleActionInfo item = new CStudioSingleActionInfo();
                item.Load(ref file);
                this.RegisterStudioSingleActionInfo(item);
            }
            Num = 0;
            file.ReadUShort(ref Num);//多人动作
            this.ClearStudioGroupActionInfo();
            for (ushort i = 0; i < Num; i++)
            {
                CStudioGroupActionInfo item = new CStudioGroupActionInfo();
                item.Load(ref file);
                this.RegisterStudioGroupActionInfo(item);
            }
            Num = 0;
            file.ReadUShort(ref Num);//主题相关联的多人动作
            this.ClearStudioThemeGroupActionInfo();
            for (ushort i = 0; i < Num; i++)
            {
                CStuidoThemeGroupInfo item = new CStuidoThemeGroupInfo();
                item.Load(ref file);
                this.RegisterStudioThemeGroupActionInfo(item);
            }
            Num = 0;
            file.ReadUShort(ref Num);//主题
            this.ClearStudioThemeInfo();
            for (ushort i = 0; i < Num; i++)
            {
                CStudioThemeInfo item = new CStudioThemeInfo();
                item.Load(ref file);
                this.RegisterStudioThemeInfo(item);
            }
            // Closing here gives the manager ownership of the stream once it reports success; on
            // the false path the stream is left as passed.
            file.Close();
            return true;
        }
        return false;
    }
    private void RegisterStudioBgInfo(CStudioBGInfo info)
    {
        // Skips null records, ID 0 and any ID already present, so the first record with a given ID
        // wins. The other Register methods apply the same rule to their own ID field.
        if (info != null && info.m_nBGID > 0 && !s_StudioBgInfo.ContainsKey(info.m_nBGID))
        {
            s_StudioBgInfo.Add(info.m_nBGID, info);
        }
    }
    private void ClearStudioBgInfo()
    {
        if (s_StudioBgInfo != null)
        {
            s_StudioBgInfo.Clear();
        }
    }
    private void RegisterStudioThemeBgInfo(CStudioThemeBGInfo info)
    {
        if (info != null && info.m_nID > 0 && !s_StudioThemeBgInfo.ContainsKey(info.m_nID))
        {
            s_StudioThemeBgInfo.Add(info.m_nID, info);
        }
    }
    private void ClearStudioThemeBgInfo()
    {
        if (s_StudioThemeBgInfo != null)
        {
            s_StudioThemeBgInfo.Clear();
        }
    }
    private void RegisterStudioSingleActionInfo(CStudioSingleActionInfo info)
    {
        if (info != null && info.m_ID > 0 && !s_StudioSingleActionInfo.ContainsKey(info.m_ID))
        {
            s_StudioSingleActionInfo.Add(info.m_ID, info);
        }
    }
    private void ClearStudioSingleActionInfo()
    {
        if (s_StudioSingleActionInfo != null)
        {
            s_StudioSingleActionInfo.Clear();
        }
    }
    private void RegisterStudioGroupActionInfo(CStudioGroupActionInfo info)
    {
        if (info != null && info.m_ID > 0 && !s_StudioGroupActionInfo.ContainsKey(info.m_ID))
        {
            s_StudioGroupActionInfo.Add(info.m_ID, info);
        }
    }
    private void ClearStudioGroupActionInfo()
    {
        if (s_StudioGroupActionInfo != null)
        {
            s_StudioGroupActionInfo.Clear();
        }
    }
    private void RegisterStudioThemeGroupActionInfo(CStuidoThemeGroupInfo info)
    {
        if (info != null && info.m_ID > 0 && !s_StudioThemeGroupActionInfo.ContainsKey(info.m_ID))
        {
            s_StudioThemeGroupActionInfo.Add(info.m_ID, info);
        }
    }
    private void ClearStudioThemeGroupActionInfo()
    {
        if (s_StudioThemeGroupActionInfo != null)
        {
            s_StudioThemeGroupActionInfo.Clear();
        }
    }
    private void RegisterStudioThemeInfo(CStudioThemeInfo info)
    {
        if (info != null && info.m_ID > 0 && !s_StudioThemeInfo.ContainsKey(info.m_ID))
        {
            s_StudioThemeInfo.Add(info.m_ID, info);
        }
    }
    private void ClearStudioThemeInfo()
    {
        if (s_StudioThemeInfo != null)
        {
            s_StudioThemeInfo.Clear();
        }
    }
    /// <summary>
    /// Scans the table comparing each record's m_ID with id as numbers instead of doing a keyed
    /// lookup. It returns the first match in the table's enumeration order, or null.
    /// GetStudioActionGroupByID performs the same scan.
    /// </summary>
    public CStudioGroupActionInfo GetGroupActionInfoByID(uint id)
    {
        foreach (DictionaryEntry item in s_StudioGroupActionInfo)
        {
            CStudioGroupActionInfo groupinfo = item.Value as CStudioGroupActionInfo;
            if (groupinfo.m_ID == id)
            {
                return groupinfo;
            }
        }
        return null;
    }
    //获取对应主题的动作组
    public List<CStudioGroupActionInfo> GetThemeGroupActionList(StudioType type)
    {
        // Each link whose m_ThemeID equals the theme contributes the group action stored under its
        // m_GroupActionID. Hashtable's indexer yields null for an absent key, so a link that does
        // not resolve adds a null entry.
        List<CStudioGroupActionInfo> themeactions = new List<CStudioGroupActionInfo>();
        foreach (DictionaryEntry item in s_StudioThemeGroupActionInfo)
        {
            CStuidoThemeGroupInfo group = item.Value as CStuidoThemeGroupInfo;
            // The cast to byte keeps only the low eight bits of the StudioType value, matching the
            // byte theme ID.
            if (group.m_ThemeID == (byte)type)
            {
                themeactions.Add((CStudioGroupActionInfo)s_StudioGroupActionInfo[group.m_GroupActionID]);
            }
        }
        return themeactions;
    }
    //获取某个主题共有几个拍照背景
    public int GetStudioBgCount(StudioType type)
    {
        // Counts link rows, not distinct backgrounds. For example, three rows with m_bThemeID
        // equal to (byte)type give 3 even if two of them point to the same m_nBGID.
        int count = 0;
        foreach (DictionaryEntry item in s_StudioThemeBgInfo)
        {
            CStudioThemeBGInfo bg = item.Value as CStudioThemeBGInfo;
            if (bg.m_bThemeID == (byte)type)
            {
                count++;
            }
        }
        return count;
    }
    //获取所有单人动作名称
    public List<string> GetSingleActionList()
    {
        // Adds one name per single-action record, in the table's enumeration order; unlike
        // GetGroupActionList, names are not deduplicated.
        List<string> actions = new List<string>();
        foreach (DictionaryEntry item in s_StudioSingleActionInfo)
        {
            CStudioSingleActionInfo info = item.Value as CStudioSingleActionInfo;
            actions.Add(info.m_AnimationName);
        }
        return actions;
    }
    //获取所有的多人动作
    public List<string> GetGroupActionList()
    {
        // Gathers the distinct, non-empty animation names over all four positions of every group
        // action. Example: groups with positions (A, A, "", "") and (A, B, "", "") yield [A, B].
        List<string> actions = new List<string>();
        foreach (DictionaryEntry item in s_StudioGroupActionInfo)
        {
            CStudioGroupActionInfo group = item.Value as CStudioGroupActionInfo;
            string loadanim = group.m_Pos1Ani;
            // Contains is a linear search, so the pass grows quadratically with the number of
            // names; the empty check keeps unused positions out.
            if (!actions.Contains(loadanim) && loadanim != string.Empty)
            {
                actions.Add(loadanim);
            }
            loadanim = group.m_Pos2Ani;
            if (!actions.Contains(loadanim) && loadanim != string.Empty)
            {
                actions.Add(loadanim);
            }
            loadanim = group.m_Pos3Ani;
            if (!actions.Contains(loadanim) && loadanim != string.Empty)
            {
                actions.Add(loadanim);
            }
            loadanim = group.m_Pos4Ani;
            if (!actions.Contains(loadanim) && loadanim != string.Empty)
            {
                actions.Add(loadanim);
            }
        }
        return actions;
    }
    //获取某个主题所有的背景
    public List<CStudioBGInfo> GetThemeListBGInfo(StudioType type)
    {
        // Resolves each theme link through GetStudioBGByID; a link whose m_nBGID has no background
        // adds null. The list length therefore equals GetStudioBgCount for the same type.
        List<CStudioBGInfo> list = new List<CStudioBGInfo>();
        foreach (DictionaryEntry item in s_StudioThemeBgInfo)
        {
            CStudioThemeBGInfo bg = item.Value as CStudioThemeBGInfo;
            if (bg.m_bThemeID == (byte)type)
            {
                list.Add(GetStudioBGByID(bg.m_nBGID));
            }
        }
        return list;
    }
    //根据背景里的ID获取BGInfo
    public CStudioBGInfo GetStudioBGByID(uint id)
    {
        // Scans every background comparing m_nBGID and returns the first match, or null.
        foreach (DictionaryEntry item in s_StudioBgInfo)
        {
            CStudioBGInfo bg = item.Value as CStudioBGInfo;
            if (bg.m_nBGID == id)
            {
                return bg;
            }
        }
        return null;
    }
    //获取多人动作组ID
    public CStudioGroupActionInfo GetStudioActionGroupByID(uint id)
    {
        foreach (DictionaryEntry item in s_StudioGroupActionInfo)
        {
            CStudioGroupActionInfo group = item.Value as CStudioGroupActionInfo;
            if (group.m_ID == id)
                return group;
        }
        return null;
    }
    //获取某个多人动作组的动作名称
    public List<string> GetStudioGroupActionListByID(int playerCount, uint id)
    {
        // Returns the animations of the first playerCount positions in order; for example, 3 gives
        // Pos1, Pos2, Pos3. A playerCount outside 1–4 or an unknown id gives an empty list. Empty
        // position names are still added as they are.
        List<string> list = new List<string>();
        CStudioGroupActionInfo group = GetStudioActionGroupByID(id);
        if (group != null)
        {
            switch (playerCount)
            {
                case 1:
                    {
                        list.Add(group.m_Pos1Ani);
                    }
                    break;
                case 2:
                    {
                        list.Add(group.m_Pos1Ani);
                        list.Add(group.m_Pos2Ani);
                    }
                    break;
                case 3:
                    {
                        list.Add(group.m_Pos1Ani);
                        list.Add(group.m_Pos2Ani);
                        list.Add(group.m_Pos3Ani);
                    }
                    break;
                case 4:
                    {
                        list.Add(group.m_Pos1Ani);
                        list.Add(group.m_Pos2Ani);
                        list.Add(group.m_Pos3Ani);
                        list.Add(group.m_Pos4Ani);
                    }
                    break;
            }
        }
        return list;
    }
    //获取拍照中每个位置的动作类型名字
    public string GetGroupActionNameByPos(uint id, byte pos)
    {
        // pos is zero-based here (0 gives Pos1 … 3 gives Pos4), unlike playerCount above, which
        // counts from 1. Any other pos or an unknown id gives string.Empty.
        CStudioGroupActionInfo group = GetStudioActionGroupByID(id);
        if (group != null)
        {
            switch (pos)
            {
                case 0:
                    {
                        return group.m_Pos1Ani;
                    }
                case 1:
                    {
                        return group.m_Pos2Ani;
                    }
                case 2:
                    {
                        return group.m_Pos3Ani;
                    }
                case 3:
                    {
                        return group.m_Pos4Ani;
                    }
            }
        }
        return string.Empty;
    }
    //根据主题ID获取主题
    public CStudioThemeInfo GetThemeInfoByID(uint themeId)
    {
        // m_ID is a byte widened to uint for the comparison, so a themeId above 255 never matches
        // and the result is null.
        foreach (DictionaryEntry item in s_StudioThemeInfo)
        {
            CStudioThemeInfo info = item.Value as CStudioThemeInfo;
            if (info.m_ID == themeId)
            {
                return info;
            }
        }
        return null;
    }
}
