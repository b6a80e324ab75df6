/*
 * Holds loaders for several tables in XQFileStream binary data, plus the small record classes they
 * fill. Each loader reads a ushort record count, then per record fixed-width numbers and strings,
 * each string preceded by a ushort length. Results are indexed by ID, and the lookups return null,
 * 0 or empty for unknown keys. CEffectInfoMgr reads six such sections back to back from one
 * stream, so the section order and field order must match the data exactly. CSkinInfo reads its
 * own single record.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Maps each wedding type byte to its record and also keeps the records in file order for listing.
/// </summary>
public class WeddingRoomDataInfoMgr
{
    Dictionary<byte, WeddingRoomSceneInfo> m_mapInti = new Dictionary<byte, WeddingRoomSceneInfo>();
    List<WeddingRoomSceneInfo> m_InfoList = new List<WeddingRoomSceneInfo>();

    /// <summary>
    /// Both tables are cleared first, so a null or closed stream returns false and leaves them
    /// empty. Each record is a type byte, then an icon, a type name and a room name. The stream is
    /// not closed here.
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
            // Despite its name, this holds the record's type byte, which becomes both
            // m_nWeddingType and the map key.
            byte count = 0;
            string iconName = string.Empty; 
            string roomType = string.Empty;
            string roomName = string.Empty; 
            for (int i = 0; i < nCount; i++)
            {
                file.ReadByte(ref count);
                ushort nLen = 0;
                file.ReadUShort(ref nLen);
                file.ReadString(ref iconName, nLen);
                file.ReadUShort(ref nLen);
                file.ReadString(ref roomType, nLen);
                file.ReadUShort(ref nLen);
                file.ReadString(ref roomName, nLen);

                WeddingRoomSceneInfo info = new WeddingRoomSceneInfo();
                info.m_nWeddingType = count;
                info.m_strWeddingIcon = iconName;
                // The file's second string goes to m_strWeddingName and the third to
                // m_strRoomName.
                info.m_strWeddingName = roomType;
                info.m_strRoomName = roomName;
                // Dictionary.Add throws on a repeated type byte before the list add runs, so that
                // record reaches neither table.
                m_mapInti.Add(count, info);
                m_InfoList.Add(info);
            }
        }
        return true;
    }

    public void Destroy()
    {
        // The map and m_InfoList are both cleared, so a reload starts from empty.
        if (m_mapInti != null)
        {
            m_mapInti.Clear();
        }
        if (m_InfoList != null)
        {
            m_InfoList.Clear();
        }
    }

    /// <summary>
    /// Returns the live list, not a copy; changes affect the manager, and the next Load clears it.
    /// </summary>
    public List<WeddingRoomSceneInfo> GetAllWeddingRoomType()
    {
        return m_InfoList;
    }

	public WeddingRoomSceneInfo GetWeddingRoomInfo(byte type)
    {
		WeddingRoomSceneInfo retInfo = null;
        if (m_mapInti.ContainsKey(type))
            retInfo = m_mapInti[type];
        return retInfo;
    }
};

public class ExpDataInfoMgr
{
    Dictionary<ushort, int> m_mapExp = new Dictionary<ushort, int>();

    /// <summary>
    /// Rows with level 0 or experience 0 or less are skipped, e.g. (5, 1200) is stored but (6, 0)
    /// is dropped, so GetExpByLev(6) returns 0. A repeated level throws from Dictionary.Add. The
    /// stream is closed only when reading reaches the end.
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
            ushort level = 0;
            int expValue = 0;
            for (int i = 0; i < nCount; i++)
            {
                file.ReadUShort(ref level);
                file.ReadInt(ref expValue);

                if (level > 0 && expValue > 0 && m_mapExp != null)
                {
                    m_mapExp.Add(level, expValue);
                }
            }
        }

        file.Close();

        return true;
    }

    public void Destroy()
    {
        if (m_mapExp != null)
        {
            m_mapExp.Clear();
        }
    }

    /// <summary>
    /// Returns 0 for any level that is missing; stored values are always positive, so 0 means no
    /// entry.
    /// </summary>
    public int GetExpByLev(ushort nLev)
    {
        int exp = 0;
        if (m_mapExp != null && m_mapExp.ContainsKey(nLev))
        {
            exp = m_mapExp[nLev];
        }
        return exp;
    }
};

/// <summary>
/// One record from the first section of CEffectInfoMgr.Load, filled field by field in the order
/// declared.
/// </summary>
public class EffectInfo
{
    public ushort m_nEffectID;
    public string m_strEffectName;
    public ushort m_nBonIndex;
    public int m_param1;
    public int m_param2;
};

/// <summary>
/// A record from the second section; the four colour channels are kept as the ints read.
/// </summary>
public class ChatPapawInfo
{
	public ushort	m_nPapawID;
	public string	m_strBGAtlasName;
	public string	m_strGBSpriteName;
	public int  m_ColorR;
    public int  m_ColorG;
    public int  m_ColorB;
    public int  m_ColorA;
}

/// <summary>
/// An atlas name and a sprite name, always read in that order.
/// </summary>
public class AtlasSprite
{
    public string m_AtalasName;
    public string m_SpriteName;
}
/// <summary>
/// A record from the third section; its four sprites are read in the order foreground, background,
/// text background, room background.
/// </summary>
public class CRoomBadgeInfo
{
    public ushort m_RoomBadgeID;
    public AtlasSprite m_Foreground;
    public AtlasSprite m_Background;
    public AtlasSprite m_TxtBackground;
    public AtlasSprite m_RoomBackground;
}

/// <summary>
/// Fields shared by both group record kinds. m_nType is not read from the data: the loader sets 1
/// for badges and 2 for effects.
/// </summary>
public class CTuanhuiInfoBase
{
    public ushort m_nType;
    public ushort m_nId;
    public string m_name;
    public string m_spriteName;
    public string m_atlasName;
}
// 团徽
public class CTuanhuiBadgeInfo : CTuanhuiInfoBase
{
    /// <summary>
    /// Read between the base strings and nParam1. Effect records have no such field, so the two
    /// sections differ by this one ushort.
    /// </summary>
    public ushort m_nUnlockLevel;    
    public int nParam1;
    public int nParam2;
    public int nParam3;
    public int nParam4;
    public int nParam5;
    public int nParam6;    
    public int nParam7;
    public int nParam8;
    public int nParam9;
}
// 团特效
public class CTuanhuiEffectInfo : CTuanhuiInfoBase
{
    public int nParam1;
    public int nParam2;
    public int nParam3;
    public int nParam4;
    public int nParam5;
    public int nParam6;
    public int nParam7;
    public int nParam8;
    public int nParam9;
}

public class ChatHornInfo
{
    public byte m_HornType;
    public ushort m_HornItemID;
    public string m_HornBtnIcon;
    public string m_HornContentEffect;
}

/// <summary>
/// Loads six kinds of display data from one stream and looks them up by ID or type.
/// </summary>
public class CEffectInfoMgr 
{
    Dictionary<ushort, EffectInfo> m_mapEffectInfo = new Dictionary<ushort, EffectInfo>();
    Dictionary<ushort, ChatPapawInfo> m_mapChatPapawInfo = new Dictionary<ushort, ChatPapawInfo>();
    Dictionary<ushort, CRoomBadgeInfo> m_DicRoomBadgeInfo = new Dictionary<ushort, CRoomBadgeInfo>();
    /// <summary>
    /// Distinct background atlas names of the records in m_mapChatPapawInfo, in first-seen order.
    /// </summary>
    List<string> m_EffectPapowAtlases = new List<string>();

    Dictionary<ushort, CTuanhuiBadgeInfo> m_tuanhuiBadgeInfo = new Dictionary<ushort, CTuanhuiBadgeInfo>();
    Dictionary<ushort, CTuanhuiEffectInfo> m_tuanhuiEffectInfo = new Dictionary<ushort, CTuanhuiEffectInfo>();

    Dictionary<byte, ChatHornInfo> m_mapChatHornInfo = new Dictionary<byte, ChatHornInfo>();
    /// <summary>
    /// Keeps every horn record in file order, while m_mapChatHornInfo keeps only the first per
    /// type.
    /// </summary>
    List<ChatHornInfo> m_listChatHornInfo = new List<ChatHornInfo>();

    /// <summary>
    /// Load does not clear anything first, so a second Load adds to the tables and, because each
    /// section keeps the first record per key, existing entries win. The sections are effects,
    /// records for m_mapChatPapawInfo, room badges, horns, group badges and group effects. Each is
    /// a ushort count followed by its records. Returns false only for a null or closed stream, and
    /// closes the stream once all six sections are read.
    /// </summary>
    public bool Load(XQFileStream file)
    {
        //	Check
        if (file == null || !file.IsOpen())
        {
            return false;
        }

        ushort nCount = 0;
        file.ReadUShort(ref nCount);

        if (nCount > 0)
        {
            for (int i = 0; i < nCount; i++)
            {
                EffectInfo item = new EffectInfo();
                if (item != null)
                {
                    file.ReadUShort(ref item.m_nEffectID);
                    ushort len = 0;
                    file.ReadUShort(ref len);
                    file.ReadString(ref item.m_strEffectName, len);
                    file.ReadUShort(ref item.m_nBonIndex);
                    file.ReadInt(ref item.m_param1);
                    file.ReadInt(ref item.m_param2);

                    // Duplicate IDs are still read in full so the stream stays aligned for the
                    // next record; only the first is stored.
                    if (m_mapEffectInfo != null && !m_mapEffectInfo.ContainsKey(item.m_nEffectID))
                    {
                        m_mapEffectInfo.Add(item.m_nEffectID, item);
                    }
                }
            }
        }

        file.ReadUShort(ref nCount);
        if (nCount > 0)
        {
            for (int i = 0; i < nCount; i++)
            {
                ChatPapawInfo item = new ChatPapawInfo();
                file.ReadUShort(ref item.m_nPapawID);

                ushort len = 0;
                file.ReadUShort(ref len);
                file.ReadString(ref item.m_strBGAtlasName, len);
                file.ReadUShort(ref len);
                file.ReadString(ref item.m_strGBSpriteName, len);
                file.ReadInt(ref item.m_ColorR);
                file.ReadInt(ref item.m_ColorG);
                file.ReadInt(ref item.m_ColorB);
                file.ReadInt(ref item.m_ColorA);

                if (m_mapChatPapawInfo != null && !m_mapChatPapawInfo.ContainsKey(item.m_nPapawID))
                {
                    m_mapChatPapawInfo.Add(item.m_nPapawID, item);
                }

                // The atlas is recorded even when the record itself was dropped as a duplicate ID.
                if (!m_EffectPapowAtlases.Contains(item.m_strBGAtlasName))
                {
                    m_EffectPapowAtlases.Add(item.m_strBGAtlasName);
                }
            }
        }

        nCount = 0;
        file.ReadUShort(ref nCount);
        if (nCount > 0)
        {
            for (int i = 0; i < nCount; i++)
            {
                CRoomBadgeInfo item = new CRoomBadgeInfo();
                ushort len = 0;
                if (item != null)
                {
                    // Each of the four sprite pairs below is an atlas name then a sprite name,
                    // each with its own length prefix.
                    file.ReadUShort(ref item.m_RoomBadgeID);

                    AtlasSprite AS = new AtlasSprite();
                    file.ReadUShort(ref len);
                    file.ReadString(ref AS.m_AtalasName, len);
                    file.ReadUShort(ref len);
                    file.ReadString(ref AS.m_SpriteName, len);
                    item.m_Foreground = AS;
                    AS = null;

                    AS = new AtlasSprite();
                    file.ReadUShort(ref len);
                    file.ReadString(ref AS.m_AtalasName, len);
                    file.ReadUShort(ref len);
                    file.ReadString(ref AS.m_SpriteName, len);
                    item.m_Background = AS;
                    AS = null;

                    AS = new AtlasSprite();
                    file.ReadUShort(ref len);
                    file.ReadString(ref AS.m_AtalasName, len);
                    file.ReadUShort(ref len);
                    file.ReadString(ref AS.m_SpriteName, len);
                    item.m_TxtBackground = AS;
                    AS = null;

                    AS = new AtlasSprite();
                    file.ReadUShort(ref len);
                    file.ReadString(ref AS.m_AtalasName, len);
                    file.ReadUShort(ref len);
                    file.ReadString(ref AS.m_SpriteName, len);
                    item.m_RoomBackground = AS;

                    if (m_DicRoomBadgeInfo != null && !m_DicRoomBadgeInfo.ContainsKey(item.m_RoomBadgeID))
                    {
                        m_DicRoomBadgeInfo.Add(item.m_RoomBadgeID, item);
                    }
                }
            }
        }

        file.ReadUShort(ref nCount);
        if (nCount > 0)
        {
            for (int i = 0; i < nCount; i++)
            {
                ChatHornInfo item = new ChatHornInfo();
                file.ReadByte(ref item.m_HornType);
                file.ReadUShort(ref item.m_HornItemID);

                ushort len = 0;
                file.ReadUShort(ref len);
                file.ReadString(ref item.m_HornBtnIcon, len);
                file.ReadUShort(ref len);
                file.ReadString(ref item.m_HornContentEffect, len);

                if (m_mapChatHornInfo != null && !m_mapChatHornInfo.ContainsKey(item.m_HornType))
                {
                    m_mapChatHornInfo.Add(item.m_HornType, item);
                }

                // Every horn record is added, so GetAllChatHornInfo can hold more entries than
                // there are distinct types.
                if (m_listChatHornInfo != null)
                {
                    m_listChatHornInfo.Add(item);
                }
            }
        }

        nCount = 0;
        file.ReadUShort(ref nCount);
        if (nCount > 0)
        {
            // 读取团徽信息
            ushort len = 0;
            for (ushort i = 0; i < nCount; i++)
            {
                CTuanhuiBadgeInfo info = new CTuanhuiBadgeInfo();
                // Marks a badge record; the value is set here, not read.
                info.m_nType = 1;
                // baseinfo
                file.ReadUShort(ref info.m_nId);
                file.ReadUShort(ref len);
                file.ReadString(ref info.m_name, len);
                file.ReadUShort(ref len);
                file.ReadString(ref info.m_spriteName, len);
                file.ReadUShort(ref len);
                file.ReadString(ref info.m_atlasName, len);

                file.ReadUShort(ref info.m_nUnlockLevel);                
                file.ReadInt(ref info.nParam1);
                file.ReadInt(ref info.nParam2);
                file.ReadInt(ref info.nParam3);
                file.ReadInt(ref info.nParam4);
                file.ReadInt(ref info.nParam5);
                file.ReadInt(ref info.nParam6);                
                file.ReadInt(ref info.nParam7);
                file.ReadInt(ref info.nParam8);
                file.ReadInt(ref info.nParam9);

                // The first record per ID wins; later duplicates have already been read, which
                // keeps the stream aligned.
                if (!m_tuanhuiBadgeInfo.ContainsKey(info.m_nId))
                {
                    m_tuanhuiBadgeInfo.Add(info.m_nId, info);
                }
            }
        }

        nCount = 0;
        file.ReadUShort(ref nCount);
        if (nCount > 0)
        {
            // 读取团特效信息
            ushort len = 0;
            for (ushort i = 0; i < nCount; i++)
            {
                CTuanhuiEffectInfo info = new CTuanhuiEffectInfo();
                // Marks an effect record; unlike badges, no unlock level follows the base fields.
                info.m_nType = 2;
                // baseinfo
                file.ReadUShort(ref info.m_nId);
                file.ReadUShort(ref len);
                file.ReadString(ref info.m_name, len);
                file.ReadUShort(ref len);
                file.ReadString(ref info.m_spriteName, len);
                file.ReadUShort(ref len);
                file.ReadString(ref info.m_atlasName, len);

                file.ReadInt(ref info.nParam1);
                file.ReadInt(ref info.nParam2);
                file.ReadInt(ref info.nParam3);
                file.ReadInt(ref info.nParam4);
                file.ReadInt(ref info.nParam5);
                file.ReadInt(ref info.nParam6);
                file.ReadInt(ref info.nParam7);
                file.ReadInt(ref info.nParam8);
                file.ReadInt(ref info.nParam9);

                if (!m_tuanhuiEffectInfo.ContainsKey(info.m_nId))
                {
                    m_tuanhuiEffectInfo.Add(info.m_nId, info);
                }
            }
        }

        file.Close();

        return true;
    }

    /// <summary>
    /// Clears only the effect, m_mapChatPapawInfo and horn tables. Room badges, both group tables
    /// and the atlas list keep their contents.
    /// </summary>
    public void Destroy()
    {
        if (m_mapEffectInfo != null)
        {
            m_mapEffectInfo.Clear();
        }

        if (m_mapChatPapawInfo != null)
        {
            m_mapChatPapawInfo.Clear();
        }

        if (m_mapChatHornInfo != null)
        {
            m_mapChatHornInfo.Clear();
        }

        if (m_listChatHornInfo != null)
        {
            m_listChatHornInfo.Clear();
        }
    }

    public EffectInfo GetEffectInfoByID(ushort nEffectID)
    {
        EffectInfo retInfo = null;
        if (m_mapEffectInfo != null && m_mapEffectInfo.ContainsKey(nEffectID))
            retInfo = m_mapEffectInfo[nEffectID];
        return retInfo;
    }

    public ChatPapawInfo GetPapawInfoByID(ushort id)
    {
        ChatPapawInfo retInfo = null;
        if (m_mapChatPapawInfo != null && m_mapChatPapawInfo.ContainsKey(id))
        {
            retInfo = m_mapChatPapawInfo[id];
        }
        return retInfo;
    }

    /// <summary>
    /// The byte ID is widened to the ushort key, so only badge IDs 0 to 255 can be looked up here.
    /// </summary>
    public CRoomBadgeInfo GetRoomBadgeInfoByID(byte id)
    {
        CRoomBadgeInfo retinfo = null;
        if (m_DicRoomBadgeInfo != null && m_DicRoomBadgeInfo.ContainsKey(id))
        {
            retinfo = m_DicRoomBadgeInfo[id];
        }
        return retinfo;
    }

    /// <summary>
    /// Live list, which Destroy does not clear.
    /// </summary>
    public List<string> GetEffectPapowAtlases()
    {
        return m_EffectPapowAtlases;
    }

    /// <summary>
    /// Returns the live dictionary; changes made by callers change the manager's data.
    /// </summary>
    public Dictionary<ushort, CTuanhuiBadgeInfo> GetTuanhuiBadgeInfoList()
    {
        return m_tuanhuiBadgeInfo;
    }
    public CTuanhuiBadgeInfo GetTuanhuiBadgeInfoById(ushort id)
    {
        if (m_tuanhuiBadgeInfo != null && m_tuanhuiBadgeInfo.ContainsKey(id))
        {
            return m_tuanhuiBadgeInfo[id];
        }
        return null;
    }
    public Dictionary<ushort, CTuanhuiEffectInfo> GetTuanhuiEffectInfoList()
    {
        return m_tuanhuiEffectInfo;
    }
    public CTuanhuiEffectInfo GetTuanhuiEffectInfoById(ushort id)
    {
        if (m_tuanhuiEffectInfo != null && m_tuanhuiEffectInfo.ContainsKey(id))
        {
            return m_tuanhuiEffectInfo[id];
        }
        return null;
    }

    public ChatHornInfo GetChatHornInfoByType(byte type)
    {
        ChatHornInfo retInfo = null;
        if (m_mapChatHornInfo != null && m_mapChatHornInfo.ContainsKey(type))
        {
            retInfo = m_mapChatHornInfo[type];
        }

        return retInfo;
    }

    /// <summary>
    /// Live list, cleared by Destroy.
    /// </summary>
    public List<ChatHornInfo> GetAllChatHornInfo()
    {
        return m_listChatHornInfo;
    }
};

/// <summary>
/// m_strParam starts as an empty string rather than null.
/// </summary>
public class GeneInfo
{
    public ushort m_nGeneID;
    public string m_strParam = string.Empty;
    public int m_nParam1;
    public int m_nParam2;
};

public class CSkinInfo
{
    public ushort m_nType;
    public string m_strName;
    public byte m_nR;
    public byte m_nG;
    public byte m_nB;
    public byte m_nA;

    /// <summary>
    /// Reads a ushort type and a name preceded by its ushort length, then one byte each for R, G, B
    /// and A. Returns true without checking the stream.
    /// </summary>
    public bool Load(ref XQFileStream file)
    {
        file.ReadUShort(ref m_nType);

        ushort length = 0;
        file.ReadUShort(ref length);
        file.ReadString(ref m_strName, length);

        file.ReadByte(ref m_nR);
        file.ReadByte(ref m_nG);
        file.ReadByte(ref m_nB);
        file.ReadByte(ref m_nA);

        return true;
    }
};
