/*
 * Holds quest groups and quest documents in two hashtables keyed by ID, together with an ID
 * generator whose group and quest bases are stored with them. There are two stream layouts.
 * ReadQuest and SaveQuest keep the groups inline in the given stream, but write each quest body to
 * its own file named by a path prefix plus the quest ID, with only the ID written inline. ReadDoc
 * and WriteDoc put everything inline in one stream. Both layouts start with the group base, then
 * the quest base, then a group count and the groups, then a quest count. ReadDoc loads only once
 * per instance, guarded by a flag.
 */
using System;
using UnityEngine;

// 剧情管理器
public class CQuestMan
{
    #region data members
    /// <summary>
    /// Its GroupIDBase and QuestIDBase are the first two values in every stream this class reads or
    /// writes.
    /// </summary>
    private QuestEditor.LogicScripts.CQuestIDGenerator m_IDGenerator = new QuestEditor.LogicScripts.CQuestIDGenerator();
    #endregion

    #region public properties
    public QuestEditor.LogicScripts.CQuestIDGenerator IDGenerator
    {
        set { this.m_IDGenerator = value; }
        get { return this.m_IDGenerator; }
    }

    /// <summary>
    /// Exposes the group table itself, so assigning a new table changes what every read, write and
    /// lookup here works on.
    /// </summary>
    public XQHashtable TGroup
    {
        set { this.s_Group = value; }
        get { return this.s_Group; }
    }

    public XQHashtable TQuest
    {
        set { this.s_Quest = value; }
        get { return this.s_Quest; }
    }
    #endregion

    #region private data members
    /// <summary>
    /// Set at the end of the first ReadDoc. Once it is true, later ReadDoc calls return true
    /// without reading anything. Clear does not reset it.
    /// </summary>
    private bool m_bDynamicInit = false;
    private XQHashtable s_Group = new XQHashtable();
    private XQHashtable s_Quest = new XQHashtable();
    #endregion

    #region constructor & destructor
    public CQuestMan()
    {

    }
    #endregion

    #region public methods
    // 获取剧情
    public QuestEditor.LogicScripts.CQuestDoc GetQuest(ushort nQuestID)
    {
        // An ID that is not in the table gives null, so callers must check the result before using
        // it.
        if (this.s_Quest.Contains(nQuestID))
            return (QuestEditor.LogicScripts.CQuestDoc)this.s_Quest[nQuestID];

        return null;
    }

    // 清除
    public void Clear()
    {
        this.s_Group.Clear();
        this.s_Quest.Clear();
    }

    // 读剧情
    public void ReadQuest(ref XQFileStream pfs, string strPath)
    {
        // Emptying both tables first means a read replaces earlier content instead of merging with
        // it.
        this.Clear();
        ushort _value = 0;
        // 取剧情生成ID
        pfs.ReadUShort(ref _value);
        if (this.m_IDGenerator != null)
        {
            // The group base comes first in the stream and the quest base second, the same order
            // SaveQuest and WriteDoc write them in.
            this.m_IDGenerator.GroupIDBase = _value;
            pfs.ReadUShort(ref _value);
            this.m_IDGenerator.QuestIDBase = _value;
        }
        // 取剧情限定组
        UInt16 nTGroup = 0;
        pfs.ReadUShort(ref nTGroup);
        if (nTGroup > 0)
        {
            this.s_Group.Clear();
            for (int i = 0; i < nTGroup; i++)
            {
                QuestEditor.LogicScripts.CQuestGroup pData = new QuestEditor.LogicScripts.CQuestGroup();
                if (pData != null)
                {
                    pData.ReadDoc(ref pfs);
                    // Groups are keyed by the GroupID read from their own record, not by loop
                    // position.
                    this.s_Group.Add(pData.GroupID, pData);
                }
            }
        }
        // Sort runs even when the count was 0 and nothing was read.
        this.s_Group.Sort();
        // 取剧情数据
        UInt16 nTQuest = 0;
        pfs.ReadUShort(ref nTQuest);
        if (nTQuest > 0)
        {
            this.s_Quest.Clear();
            UInt16 nID = 0;
            for (int i = 0; i < nTQuest; i++)
            {
                // In this layout each quest entry in the main stream is only its ID. An ID of 0 is
                // still consumed but skipped, and no file is opened for it.
                pfs.ReadUShort(ref nID);
                if (nID > 0)
                {
                    QuestEditor.LogicScripts.CQuestDoc pData = new QuestEditor.LogicScripts.CQuestDoc();
                    if (pData != null)
                    {
                        XQFileStream XQfile = new XQFileStream();
                        // The file name is the path prefix followed by the decimal ID; for
                        // example, prefix "quest/" and ID 42 give "quest/42". A quest whose file
                        // does not open is left out of the table without any error.
                        string strFilename = strPath + nID.ToString();
                        if (XQfile != null && XQfile.Open(strFilename))
                        {
                            pData.ReadDoc(ref XQfile);
                            // The key is the QuestID read from inside the file, not the ID that
                            // was used to build the file name.
                            this.s_Quest.Add(pData.QuestID, pData);
                            XQfile.Close();
                        }
                    }
                }
            }
        }
        this.s_Quest.Sort();
    }

    // 保存剧情
    public void SaveQuest(ref XQFileStream pfs, string strPath)
    {
        // Writes the header in the order ReadQuest expects: group base first, then quest base.
        pfs.WriteUShort(this.m_IDGenerator.GroupIDBase);
        pfs.WriteUShort(this.m_IDGenerator.QuestIDBase);
        // 取剧情限定组
        UInt16 nTGroup = (UInt16)this.s_Group.Count;
        pfs.WriteUShort((UInt16)this.s_Group.Count);
        if (nTGroup > 0)
        {
            this.s_Group.Sort();
            // Sorting before enumerating Keys means groups are written in the order Sort leaves
            // the table in.
            foreach (UInt16 nKey in this.s_Group.Keys)
            {
                QuestEditor.LogicScripts.CQuestGroup pData = (QuestEditor.LogicScripts.CQuestGroup)this.s_Group[nKey];
                if (pData != null)
                {
                    pData.WriteDoc(ref pfs);
                }
            }
        }
        // 取剧情数据
        UInt16 nTQuest = (UInt16)this.s_Quest.Count;
        pfs.WriteUShort(nTQuest);
        if (nTQuest > 0)
        {
            this.s_Quest.Sort();
            foreach (UInt16 nID in this.s_Quest.Keys)
            {
                QuestEditor.LogicScripts.CQuestDoc pData = (QuestEditor.LogicScripts.CQuestDoc)this.s_Quest[nID];
                if (pData != null)
                {
                    XQFileStream XQfile = new XQFileStream();
                    // Each quest body goes to its own file, named by the path prefix plus its
                    // QuestID. Only the ID goes into the main stream, which is what ReadQuest
                    // reads back.
                    string strFilename = strPath + pData.QuestID.ToString();
                    if (XQfile != null && XQfile.OpenOverWrite(strFilename))
                    {
                        pfs.WriteUShort(pData.QuestID);
                        // The quest writes into its own file stream, and Save stores that stream
                        // before Close.
                        pData.WriteDoc(ref XQfile);
                        XQfile.Save();
                        XQfile.Close();
                    }
                }
            }
        }
    }
    #endregion

    #region System methods
    /// <summary>
    /// Writes the same header and groups as SaveQuest, but each quest's full record goes inline
    /// into pfs with no ID prefix and no separate file. ReadDoc expects this layout.
    /// </summary>
    public void WriteDoc(ref XQFileStream pfs)
    {
        pfs.WriteUShort(this.m_IDGenerator.GroupIDBase);
        pfs.WriteUShort(this.m_IDGenerator.QuestIDBase);
        // 取剧情限定组
        UInt16 nTGroup = (UInt16)this.s_Group.Count;
        pfs.WriteUShort((UInt16)this.s_Group.Count);
        if (nTGroup > 0)
        {
            this.s_Group.Sort();
            foreach (UInt16 nKey in this.s_Group.Keys)
            {
                QuestEditor.LogicScripts.CQuestGroup pData = (QuestEditor.LogicScripts.CQuestGroup)this.s_Group[nKey];
                if (pData != null)
                {
                    pData.WriteDoc(ref pfs);
                }
            }
        }
        // 取剧情数据
        UInt16 nTQuest = (UInt16)this.s_Quest.Count;
        pfs.WriteUShort(nTQuest);
        if (nTQuest > 0)
        {
            this.s_Quest.Sort();
            foreach (UInt16 nID in this.s_Quest.Keys)
            {
                QuestEditor.LogicScripts.CQuestDoc pData = (QuestEditor.LogicScripts.CQuestDoc)this.s_Quest[nID];
                if (pData != null)
                {
                    pData.WriteDoc(ref pfs);
                }
            }
        }
    }

    /// <summary>
    /// Reads the all-inline layout that WriteDoc produces, but only on the first call. After that
    /// it returns true without touching pfs, so the stream position does not move. The result is
    /// always true.
    /// </summary>
    public bool ReadDoc(ref XQFileStream pfs)
    {
        if (false == this.m_bDynamicInit)
        {
            this.Clear();
            ushort _value = 0;
            // 取剧情生成ID
            pfs.ReadUShort(ref _value);
            if (this.m_IDGenerator != null)
            {
                this.m_IDGenerator.GroupIDBase = _value;
                pfs.ReadUShort(ref _value);
                this.m_IDGenerator.QuestIDBase = _value;
            }
            // 取剧情限定组
            UInt16 nTGroup = 0;
            pfs.ReadUShort(ref nTGroup);
            if (nTGroup > 0)
            {
                this.s_Group.Clear();
                for (int i = 0; i < nTGroup; i++)
                {
                    QuestEditor.LogicScripts.CQuestGroup pData = new QuestEditor.LogicScripts.CQuestGroup();
                    if (pData != null)
                    {
                        pData.ReadDoc(ref pfs);
                        this.s_Group.Add(pData.GroupID, pData);
                    }
                }
            }
            this.s_Group.Sort();
            // 取剧情数据
            UInt16 nTQuest = 0;
            pfs.ReadUShort(ref nTQuest);
            if (nTQuest > 0)
            {
                this.s_Quest.Clear();
                for (int i = 0; i < nTQuest; i++)
                {
                    QuestEditor.LogicScripts.CQuestDoc pData = new QuestEditor.LogicScripts.CQuestDoc();
                    if (pData != null)
                    {
                        // Quest records are read back to back from the same stream here, unlike
                        // ReadQuest, which reads an ID and opens a file per quest.
                        pData.ReadDoc(ref pfs);
                        this.s_Quest.Add(pData.QuestID, pData);
                    }
                }
            }
            this.s_Quest.Sort();
            // Setting the flag only after everything has loaded makes this a one-time
            // initialisation for the instance.
            this.m_bDynamicInit = true;
        }
        return true;
    }
    #endregion
}
