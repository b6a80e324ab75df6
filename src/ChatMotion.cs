/*
 * Reads chat motion records from a binary stream and indexes them by motion ID. The data starts
 * with a ushort count. Each record is a short ID, then a sprite name and an atlas name, each
 * preceded by a ushort length. LoadMotion clears the ID map, reads every record, closes the stream
 * and then sorts the map. Records with ID -1 are skipped, and for a repeated ID the first record
 * is kept. Distinct atlas names are collected in a separate list that reloads do not clear.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CChatMotionInfo 
{
    public short MotionID = -1;
    public string SpriteName = "a";
    public string AtlasName = "a";

    /// <summary>
    /// A name of exactly one character is turned into an empty string, whatever that character is.
    /// Returns true without checking the stream.
    /// </summary>
    public bool Load(ref XQFileStream file)
    {
        file.ReadShort(ref MotionID);

        ushort nLen = 0;
        file.ReadUShort(ref nLen);
        file.ReadString(ref SpriteName, nLen);
        if (SpriteName.Length == 1)
        {
            SpriteName = string.Empty;
        }

        file.ReadUShort(ref nLen);
        file.ReadString(ref AtlasName, nLen);
        if (AtlasName.Length == 1)
        {
            AtlasName = string.Empty;
        }

        return true;
    }
};

public class CChatMotionMgr
{
    XQHashtable motionMap = new XQHashtable();
    /// <summary>
    /// Distinct atlas names in first-seen order, across every load.
    /// </summary>
    List<string> m_MotionAtlas = new List<string>();

    /// <summary>
    /// Returns null for an ID that is not loaded.
    /// </summary>
    public CChatMotionInfo GetMotionByID(short id)
    {
        if (motionMap.Contains(id))
        {
            return (CChatMotionInfo)motionMap[id];
        }

        return null;
    }

    /// <summary>
    /// Names come out in the order motionMap.Values enumerates them, and duplicate names are kept.
    /// </summary>
    public List<string> GetSpriteNames()
    {
        List<string> tmpList = new List<string>();
        foreach (CChatMotionInfo info in motionMap.Values)
        {
            tmpList.Add(info.SpriteName);
        }
        return tmpList;
    }

    public List<short> GetMotionIDs()
    {
        List<short> ret = new List<short>();
        foreach (short key in motionMap.Keys)
        {
            ret.Add(key);
        }
        return ret;
    }

    /// <summary>
    /// The map is cleared before the stream check, so a null or closed stream returns false and
    /// leaves no motions loaded.
    /// </summary>
    public bool LoadMotion(XQFileStream file)
    {
        DestroyMotion();

        //	Check
        if (file == null || !file.IsOpen())
        {
            return false;
        }

        ushort nCount = 0;
        file.ReadUShort(ref nCount);

        for (ushort i = 0; i < nCount; i++)
        {
            CChatMotionInfo item = new CChatMotionInfo();
            item.Load(ref file);

            RegistMotionInfo(item);
        }

        file.Close();

        motionMap.Sort();

        return true;
    }

    /// <summary>
    /// Only the map is cleared, so m_MotionAtlas keeps atlas names from earlier loads.
    /// </summary>
    private void DestroyMotion()
    {
        motionMap.Clear();
    }

    /// <summary>
    /// An ID of -1 is ignored, atlas included. A repeated ID keeps the first record, but its atlas
    /// name is still added.
    /// </summary>
    private void RegistMotionInfo(CChatMotionInfo motionInfo)
    {
        if (motionInfo == null || motionInfo.MotionID == -1)
        {
            return;
        }

        //	Add to hashtable
        if (!motionMap.Contains(motionInfo.MotionID))
        {
            motionMap.Add(motionInfo.MotionID, motionInfo);
        }

        if (!m_MotionAtlas.Contains(motionInfo.AtlasName))
            m_MotionAtlas.Add(motionInfo.AtlasName);
    }

    public List<string> GetMotionAtlases()
    {
        return m_MotionAtlas;
    }
};
