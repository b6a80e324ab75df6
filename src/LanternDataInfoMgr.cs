/*
 * Reads lantern-riddle NPC records from a binary file stream and finds them by ID.
 * LoadLanternDataInfo reads a ushort record count, then has each LanternNpcData read its own
 * fields from the same stream in a fixed order, so that order must match the file layout exactly.
 * CItemAniInfo reads its fields with the same length-prefixed string pattern, but the manager here
 * does not use it. The manager closes the stream once loading ends.
 */
using System;
using System.Collections.Generic;

public class CItemAniInfo
{
    public CItemAniInfo()
    {

    }

    /// <summary>
    /// Reads a ushort type, a move-state byte, then three strings, each preceded by a ushort
    /// length; the one length variable is reused for each string.
    /// </summary>
    public bool Load(ref XQFileStream file)
    {
        file.ReadUShort(ref m_nType);
        file.ReadByte(ref m_MoveState);
        UInt16 length = 0;
        file.ReadUShort(ref length);
        file.ReadString(ref m_strPlayerIdleAni, length);
        file.ReadUShort(ref length);
        file.ReadString(ref m_strPlayerMoveAni, length);
        file.ReadUShort(ref length);
        file.ReadString(ref m_strWingMoveAni, length);

        return true;
    }

    public System.UInt16 m_nType = 0;
    public System.Byte m_MoveState = 0;
    public System.String m_strPlayerIdleAni = null;
    public System.String m_strPlayerMoveAni = null;
    public System.String m_strWingMoveAni = null;
}

/// <summary>
/// 灯谜NPC类
/// </summary>
public class LanternNpcData
{
    public byte m_NpcID;
    public string m_NpcName = string.Empty;
    public byte m_NpcSex;
    public ushort m_NpcSkin;
    public ushort m_Hair;
    public ushort m_Face;
    public ushort m_Body;
    public ushort m_Gloves;
    public ushort m_Leg;
    public ushort m_Cap;
    public ushort m_Facial;
    public ushort m_Shoulders;
    public ushort m_Wing;
    public ushort m_LeftHand;
    public ushort m_RightHand;
    public ushort m_Wrist;
    public ushort m_Hip;
    public ushort m_Socks;
    public ushort m_Feet;
    public ushort m_Trans;

    /// <summary>
    /// Reads the ID byte, a ushort-length-prefixed name, the sex byte, then seventeen ushorts in
    /// field order; reordering any read would misalign this record and every later one.
    /// </summary>
    public bool Load(ref XQFileStream file)
    {
        file.ReadByte(ref m_NpcID);
        UInt16 length = 0;
        file.ReadUShort(ref length);
        file.ReadString(ref m_NpcName, length);

        file.ReadByte(ref m_NpcSex);
        file.ReadUShort(ref m_NpcSkin);
        file.ReadUShort(ref m_Hair);
        file.ReadUShort(ref m_Face);
        file.ReadUShort(ref m_Body);
        file.ReadUShort(ref m_Gloves);
        file.ReadUShort(ref m_Leg);
        file.ReadUShort(ref m_Cap);
        file.ReadUShort(ref m_Facial);
        file.ReadUShort(ref m_Shoulders);
        file.ReadUShort(ref m_Wing);
        file.ReadUShort(ref m_LeftHand);
        file.ReadUShort(ref m_RightHand);
        file.ReadUShort(ref m_Wrist);
        file.ReadUShort(ref m_Hip);
        file.ReadUShort(ref m_Socks);
        file.ReadUShort(ref m_Feet);
        file.ReadUShort(ref m_Trans);

        return true;
    }
}

public class LanternDataInfoMgr
{
    /// <summary>
    /// Keeps records in file order; each successful load replaces the whole list.
    /// </summary>
    List<LanternNpcData> m_NpcList = new List<LanternNpcData>();

    // 加载灯谜数据文件
    public bool LoadLanternDataInfo(XQFileStream file)
    {
        // A null or unopened stream leaves the current list untouched and returns false.
        if (null != file && file.IsOpen())
        {
            UInt16 npcCount = 0;
            file.ReadUShort(ref npcCount);

            // Clearing here makes a reload replace the old records rather than append to them.
            m_NpcList.Clear();
            for (int i = 0; i < npcCount; ++i)
            {
                LanternNpcData npc = new LanternNpcData();
                npc.Load(ref file);
                m_NpcList.Add(npc);
            }

            // The stream is closed here, so the caller must not read more from it after this call.
            file.Close();
            return true;
        }

        return false;
    }

    // 根据ID获取灯谜NPC数据
    public LanternNpcData GetLanternNpcInfoByID(byte id)
    {
        // Linear scan that returns the first record with a matching ID, so the earliest loaded
        // duplicate wins; it returns null if nothing matches or the list is empty.
        LanternNpcData info = null;
        foreach (var iter in m_NpcList)
        {
            if (iter.m_NpcID == id)
            {
                info = iter;
                break;
            }
        }

        return info;
    }
}
