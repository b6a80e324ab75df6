/*
 * Two-level static mail cache keyed by mail id. baseMails holds the summary of every known mail,
 * and mails holds the full contents of those fetched so far. Init rebuilds the cache from a
 * hashtable of summaries and may seed one full mail. AddMail and RemoveMail also update baseMails,
 * which keeps the two maps consistent; AddMail passes a MailInfo as a MailBaseInfo. The new-mail
 * count is tracked apart from both maps.
 */
using System;
using System.Collections.Generic;

public class MailData
{
    //mail cache
    private static Dictionary<long, MailInfo> mails = new Dictionary<long, MailInfo>();
    //lazy mail cache
    private static Dictionary<long, MailBaseInfo> baseMails = new Dictionary<long, MailBaseInfo>();
    private static ushort m_nNewMailCount = 0;

    public static void Init(XQHashtable baseMailMap)
    {
        Init(null, baseMailMap);
    }

    /// <summary>
    /// Clears both maps first. Two summaries with the same m_nMailID make Dictionary.Add throw
    /// ArgumentException. The seeded full mail goes into mails only and is not added to baseMails.
    /// </summary>
    public static void Init(MailInfo first, XQHashtable baseMailMap)
    {
        ClearMailCache();
        if (first != null)
        {
            mails.Add(first.m_nMailID, first);
        }
        
        foreach (MailBaseInfo base_mail in baseMailMap.Values)
        {
            baseMails.Add(base_mail.m_nMailID, base_mail);
        }
    }

    //得到信的基本内容
    public static MailBaseInfo GetBaseMail(long mailId)
    {
        if (baseMails.ContainsKey(mailId))
        {
            return baseMails[mailId];
        }
        else
        {
            return null;
        }
    }
    //得到信的详细内容
    public static MailInfo GetMail(long mailId)
    {
        if (mails.ContainsKey(mailId))
        {
            return mails[mailId];
        }
        else
        {
            return null;
        }
    }

    public static void AddBaseMail(long id, MailBaseInfo baseInfo)
    {
        if (baseInfo != null)
        {
            // The indexer overwrites an existing entry instead of throwing as Add does in Init.
            baseMails[id] = baseInfo;
        }
    }

    public static void AddMail(long id, MailInfo mail)
    {
        AddBaseMail(id, mail);
        if (mail != null)
        {
            mails[id] = mail;
        }
    }

    public static void RemoveBaseMail(long id)
    {
        baseMails.Remove(id);
    }

    public static void RemoveMail(long id)
    {
        RemoveBaseMail(id);
        mails.Remove(id);
    }

    //得到所有的邮箱信息
    public static Dictionary<long, MailBaseInfo> GetBaseMails()
    {
        // Returns the live dictionary, so any change a caller makes alters the cache.
        return baseMails;
    }

    //得到所有邮件的信息
    public static Dictionary<long, MailInfo> GetMails()
    {
        return mails;
    }

    //得到所有邮件，时间排序
    public static List<MailBaseInfo> GetBaseMailsSorted()
    {
        List<MailBaseInfo> result = new List<MailBaseInfo>();
        foreach (MailBaseInfo mail in baseMails.Values)
        {
            result.Add(mail);
        }
        result.Sort(CompareBySendTime);

        return result;
    }

    private static int CompareBySendTime(MailBaseInfo left, MailBaseInfo right)
    {
        // Larger send time sorts first, so the list runs newest first: times 100, 300, 200 become
        // 300, 200, 100.
        if (left.m_nSendTime > right.m_nSendTime)
        {
            return -1;
        }
        else if (left.m_nSendTime < right.m_nSendTime)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }

    public static int CalMatureTime(int mTime)
    {
        DateTime sendT = GlobalFunc.GetDateTimeByInt32From1970(mTime);
        DateTime nowT = DateTime.Now;
        TimeSpan t = nowT - sendT;
        // Counts down from 15 by whole elapsed days in local time, clamped at 0. Sent 3 days 5
        // hours ago gives 15 - 3 = 12, and sent 20 days ago gives -5, which becomes 0.
        int matureTime = 15 - t.Days;
        return matureTime >= 0 ? matureTime : 0;
    }

    public static void ClearMailCache()
    {
        mails.Clear();
        baseMails.Clear();
    }

    public static void UpdateNewMailCount(ushort mailCount)
    {
        m_nNewMailCount = mailCount;
    }

    public static bool HasUnReadMail()
    {
        // Reflects only the last count passed to UpdateNewMailCount, not the cached maps.
        return m_nNewMailCount > 0 ? true : false;
    }
}
