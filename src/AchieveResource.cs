/*
 * Reads achievement definitions from a binary stream into an ID-keyed table.
 * CAchieveInfoManager.Load reads a record count and has each CAchieveInfo read its own record
 * field by field in a fixed order. Each record is then registered unless its ID is zero or already
 * present.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AchieveRewardInfo
{
    public ushort m_nItemID;
    public ushort m_nCount;
}

public class CAchieveInfo
{
    public ushort m_nAchievementID;
    public ushort m_nClassID;
    public ushort m_nSeriesID;
    public string m_strAchievementName;
    public byte m_nLevel;
    public ushort m_nTitleID;
    public string m_strDetail;
    public string m_strIcon;
    public ushort m_nHandlerID;
    public uint m_nCount;
    public uint m_nScore;
    public uint m_nRewardMoney;
    public uint m_nRewardExp;
    public List<AchieveRewardInfo> m_ListRewardList = new List<AchieveRewardInfo>();
    public byte m_nAnnouncement;
    /// <summary>
    /// Reads one record in exact stream order. Each string is preceded by a ushort byte length,
    /// read into the shared length variable. The reward list is a ushort count followed by that
    /// many item-ID and count pairs. Reordering any read shifts every later field. Always returns
    /// true.
    /// </summary>
    public bool Load(ref XQFileStream file)
    {
        ushort length = 0;
        file.ReadUShort(ref this.m_nAchievementID);
        file.ReadUShort(ref this.m_nClassID);
        file.ReadUShort(ref this.m_nSeriesID);
        file.ReadUShort(ref length);
        file.ReadString(ref this.m_strAchievementName, (int)length);
        file.ReadByte(ref this.m_nLevel);
        file.ReadUShort(ref this.m_nTitleID);
        file.ReadUShort(ref length);
        file.ReadString(ref this.m_strDetail, (int)length);
        file.ReadUShort(ref length);
        file.ReadString(ref this.m_strIcon, (int)length);
        file.ReadUShort(ref this.m_nHandlerID);
        file.ReadUInt(ref this.m_nCount);
        file.ReadUInt(ref this.m_nScore);
        file.ReadUInt(ref this.m_nRewardMoney);
        ushort ListRewardCount = 0;
        file.ReadUShort(ref ListRewardCount);
        for (int i = 0; i < (int)ListRewardCount; i++)
        {
            if (this.m_ListRewardList != null)
            {
                AchieveRewardInfo rewardinfo = new AchieveRewardInfo();
                if (rewardinfo != null)
                {
                    file.ReadUShort(ref rewardinfo.m_nItemID);
                    file.ReadUShort(ref rewardinfo.m_nCount);
                    this.m_ListRewardList.Add(rewardinfo);
                }
            }
        }
        file.ReadByte(ref this.m_nAnnouncement);
        return true;
    }
}

public class CAchieveInfoManager
{
    private XQHashtable s_InfoMap = new XQHashtable();

    public ushort m_nCount;

    public bool Load(XQFileStream file)
    {
        // The table is cleared before the file check, so a null or closed file leaves it empty and
        // returns false.
        this.Destroy();
        if (file != null && file.IsOpen())
        {
            ushort count = 0;
            file.ReadUShort(ref count);
            // Holds the count from the file, not the number registered: with 5 records where two
            // share ID 7, m_nCount is 5 and the table holds 4.
            this.m_nCount = count;
            for (ushort i = 0; i < count; i++)
            {
                CAchieveInfo achieveinfo = new CAchieveInfo();
                // Every record is read even when RegistAchieveInfo then rejects it, which keeps
                // the stream aligned for the next record.
                achieveinfo.Load(ref file);
                this.RegistAchieveInfo(achieveinfo);
            }
            file.Close();
            this.s_InfoMap.Sort();
            return true;
        }
        return false;
    }

    public CAchieveInfo GetByID(ushort nAchieveID)
    {
        if (this.s_InfoMap != null && this.s_InfoMap.Contains(nAchieveID))
        {
            return (CAchieveInfo)this.s_InfoMap[nAchieveID];
        }
        return null;
    }

    /// <summary>
    /// Returns the manager's own table, so a later Load also empties what callers hold.
    /// </summary>
    public XQHashtable GetAllAchieve()
    {
        return this.s_InfoMap;
    }

    private void RegistAchieveInfo(CAchieveInfo achieveinfo)
    {
        // ID 0 is never registered, and for duplicate IDs the first record read wins.
        if (achieveinfo != null && achieveinfo.m_nAchievementID > 0 && !this.s_InfoMap.Contains(achieveinfo.m_nAchievementID))
        {
            this.s_InfoMap.Add(achieveinfo.m_nAchievementID, achieveinfo);
        }
    }

    private void Destroy()
    {
        if (this.s_InfoMap != null)
        {
            this.s_InfoMap.Clear();
        }
    }
}
