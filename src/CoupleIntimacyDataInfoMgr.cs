/*
 * Reads a table of intimacy levels from a binary stream: a ushort count, then a ushort level, a
 * uint required total, and a title preceded by its ushort length for each row. Rows whose level or
 * total is zero are dropped. Lookups return 0 or an empty title for levels that are not stored.
 */
using System.Collections.Generic;
using UnityEngine;

public class CoupleIntimacyDataInfoMgr
{
    Dictionary<ushort, CoupleIntimacyInfo> m_mapInti = new Dictionary<ushort, CoupleIntimacyInfo>();

    /// <summary>
    /// Load clears the table first, so a failed stream check leaves it empty. Dictionary.Add throws
    /// on a repeated level, which leaves only the rows before it loaded. The stream is not closed
    /// here.
    /// </summary>
    public bool Load(XQFileStream file)
    {
        Destroy();

        //	Check
        if (file == null || !file.IsOpen())
        {
            return false;
        }

        ushort nCount = 0;
        file.ReadUShort(ref nCount);

        if (nCount > 0)
        {
            ushort intiLevel = 0;
            uint intiExp = 0;
            string leveTitle = string.Empty;
            for (int i = 0; i < nCount; i++)
            {
                file.ReadUShort(ref intiLevel);
                file.ReadUInt(ref intiExp);
                ushort nLen = 0;
                file.ReadUShort(ref nLen);
                file.ReadString(ref leveTitle, nLen);

                if (intiLevel > 0 && intiExp > 0 && m_mapInti != null)
                {
                    CoupleIntimacyInfo info = new CoupleIntimacyInfo();
                    info.m_Intimacy = intiExp;
                    info.m_Title = leveTitle;
                    m_mapInti.Add(intiLevel, info);
                }
            }
        }
        return true;
    }

    public void Destroy()
    {
        if (m_mapInti != null)
        {
            m_mapInti.Clear();
        }
    }

    public uint GetTotleIntimacyByLev(ushort nLev)
    {
        uint intimacy = 0;
        if (m_mapInti != null && m_mapInti.ContainsKey(nLev))
        {
            intimacy = m_mapInti[nLev].m_Intimacy;
        }
        return intimacy;
    }

    public string GetTitleByLev(ushort nLev)
    {
        string title = string.Empty;
        if (m_mapInti != null && m_mapInti.ContainsKey(nLev))
        {
            title = m_mapInti[nLev].m_Title;
        }
        return title;
    }
};
