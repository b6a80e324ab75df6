/*
 * Keeps the latest announcement list sent by the server in static state that the whole client
 * shares. SerializeAnnounce replaces that state from an update message: it stores the version,
 * numbers each entry, and builds a full list plus a subset of the hot entries. Both lists hold the
 * same CAnnounceInfo instances that came in the message. Readers get the live lists through the
 * properties, so they change on the next update.
 */
using UnityEngine;
using System.Collections.Generic;

public class CAnnounceInfo
{
    public byte m_nIndex;
    public byte m_nAnnounceType;
    public string m_strAnnounceTitle;
    public string m_strAnnounceContent;
    public string m_strDate;
    public bool m_bIsHot;
    public byte m_nHyperlinkType;
    public List<string> m_listIcon = new List<string>();
}

public class AnnouncementData
{
    private static int m_nAnnounceVersion = 0;//公告版本
    private static List<CAnnounceInfo> m_listAnnounceInfo = new List<CAnnounceInfo>();//服务器广告列表
    private static List<CAnnounceInfo> m_listHotAnnounceInfo = new List<CAnnounceInfo>();//服务器热广告列表
    //===属性===
    public static int AnnounceVersion
    {
        get
        {
            return m_nAnnounceVersion;
        }
    }
    public static List<CAnnounceInfo> ListAnnounce
    {
        get
        {
            return m_listAnnounceInfo;
        }
    }
    public static List<CAnnounceInfo> ListHotAnnounce
    {
        get
        {
            return m_listHotAnnounceInfo;
        }
    }

    /// <summary>
    /// Clears both lists before filling them, so each message fully replaces the previous
    /// announcements.
    /// </summary>
    public static void SerializeAnnounce(GameMsg_S2C_UpdateAnnouncement msg)
    {
        m_nAnnounceVersion = msg.m_AnnounceVersion;
        m_listAnnounceInfo.Clear();
        m_listHotAnnounceInfo.Clear();
        for (int i = 0; i < msg.m_AnnounceList.Count; i++)
        {
            // Numbers entries 1, 2, 3… in the order the server sent them. The number is written
            // into the message's own object. The byte cast wraps, so a 256th entry gets 0.
            msg.m_AnnounceList[i].m_nIndex = (byte)(i + 1);
            m_listAnnounceInfo.Add(msg.m_AnnounceList[i]);
            if (msg.m_AnnounceList[i].m_bIsHot)
            {
                m_listHotAnnounceInfo.Add(msg.m_AnnounceList[i]);
            }
        }
        // Moves hot entries ahead of the rest. List.Sort does not keep the order of equal items,
        // so m_nIndex is the only record of the server order.
        m_listAnnounceInfo.Sort(SortAnnounce);
        m_listHotAnnounceInfo.Sort(SortAnnounce);
    }

    /// <summary>
    /// Returns -1 when only x is hot, 1 when only y is hot, and 0 otherwise. In the hot list every
    /// entry is hot, so every comparison there returns 0.
    /// </summary>
    private static int SortAnnounce(CAnnounceInfo x, CAnnounceInfo y)
    {
        if (x.m_bIsHot)
        {
            if (y.m_bIsHot)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }
        else
        {
            if (y.m_bIsHot)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
    }
}
