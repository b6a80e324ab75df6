/*
 * Holds the player's VIP info and a table of per-level VIP privileges in a lazily created
 * singleton. Static helpers turn a VIP level into a sprite name or a name colour. LoadVIPData
 * decodes both the info and the table from one network buffer. The helpers read the privilege
 * table and the maximum level, so they return fallback results until that load has run.
 */
using System;
using UnityEngine;
public sealed class VIPData
{
    //VIP设置
    private ushort m_nVIPMaxLevel = 0;

    private XQHashtable m_MapVIPPrivilege = new XQHashtable();

    CVIPInfo m_vipInfo = new CVIPInfo();
    //VIP
    private static VIPData instance = null;
    private static readonly object padlock = new object();

    public VIPData()
    {
    }

    public static VIPData Instance
    {
        get
        {
            // Double-checked locking: the outer test skips the lock once the instance exists, and
            // the inner test keeps two threads from both creating it.
            if (instance == null)
            {
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new VIPData();
                    }
                }
            }
            return instance;
        }
    }

	public XQHashtable VIPPrivilegeData { get { return m_MapVIPPrivilege; } }

    public CVIPInfo VIPInfo { get { return m_vipInfo; } 
        set{
            m_vipInfo = value;
        } 
    }

    public ushort VIPMaxLevel {
        get{ return m_nVIPMaxLevel; }
    }

    /// <summary>
    /// Buffer layout is the VIP info first, then the max level, the entry count and that many
    /// privilege entries.
    /// </summary>
    public bool LoadVIPData(NetReadBuffer DataIn)
    {
        m_vipInfo.DoDecode(DataIn);
        LoadVIPPrivilege(DataIn);
        
        return true;
    }

    public CVIPPrivilegeInfo GetVIPPrivilegeInfoByLevel(ushort nLevel)
    {
        if(null !=m_MapVIPPrivilege
            && m_MapVIPPrivilege.Contains(nLevel))
        {
            return m_MapVIPPrivilege[nLevel] as CVIPPrivilegeInfo;
        }
        
        return null;
    }
    
    public void DestroyData()
    {
        this.Destroy();
    }

    private void Destroy()
    {
        if(null !=m_MapVIPPrivilege)
        {
            m_MapVIPPrivilege.Clear();   
        }
    }

    private bool LoadVIPPrivilege(NetReadBuffer DataIn)
    {
        // Clears earlier privileges so a reload does not keep stale levels.
        Destroy();

        m_nVIPMaxLevel = DataIn.GetUShort();

        ushort count = DataIn.GetUShort();
        for (ushort i = 0; i < count; i++)
        {
            CVIPPrivilegeInfo vipInfo = new CVIPPrivilegeInfo();
            vipInfo.DoDecode(DataIn);
            // Every entry is decoded, even one AddVIPPrivilege discards, so the buffer stays
            // aligned for the next entry.
            AddVIPPrivilege(vipInfo);
        }

        return true;
    }

    private void AddVIPPrivilege(CVIPPrivilegeInfo vipInfo)
    {
        // Entries with level 0, or with a level already present, are dropped; the first entry for
        // a level wins.
        if (null != vipInfo && vipInfo.m_nLevel > 0)
        {
            if (!m_MapVIPPrivilege.Contains(vipInfo.m_nLevel))
            {
                m_MapVIPPrivilege.Add(vipInfo.m_nLevel, vipInfo);
            }
        }
    }



    /// <summary>
    /// VIP名称精灵图集名获取
    /// </summary>
    /// <param name="nLevel"></param>
    /// <returns></returns>
    public static string GetVIPSpriteName(Boolean bValid, ushort nLevel)
    {
        string strFormat = "vip_{#1}";
        // The _1 variant is used only for an invalid VIP with a level above 0.
        if (!bValid && nLevel > 0)
        {
            strFormat = "vip_{#1}_1";
        }
        // Levels above the maximum are clamped, and before any load the maximum is 0, so every
        // level becomes 0. For example, with maximum 10, level 12 and bValid false, the _1 format
        // is filled with 10.
        if (nLevel > VIPData.Instance.VIPMaxLevel)
        {
            nLevel = VIPData.Instance.VIPMaxLevel;
        }
        return SystemTips.GetTipsContent(strFormat, new string[] { string.Empty, nLevel.ToString() });
    }

    public static Color GetVIPNameColor(ushort nVipLevel)
    {
        Color color = new Color(1, 1, 1, 1);
        return GetVIPNameColor(nVipLevel, color);
    }

    public static Color GetVIPNameColor(ushort nVipLevel, Color originColor)
    {
        // Goes through Instance, so the singleton is created on first use.
        CVIPPrivilegeInfo vipPrivilegeInfo = Instance.GetVIPPrivilegeInfoByLevel(nVipLevel);
        // Any level whose privilege sets a role name colour gets the same fixed red-orange. Other
        // levels, and any level before the table is loaded, keep the given colour.
        if (null != vipPrivilegeInfo && vipPrivilegeInfo.m_nRoleNameColor > 0)
        {
            return new Color(1f, 50f / 255f, 0f, 1f);
        }
        return originColor;
    }
}
