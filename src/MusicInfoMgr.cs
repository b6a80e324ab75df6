/*
 * Defines music, model and studio records. Each record fills its fields either from an
 * XQFileStream or from a NetReadBuffer, always in a fixed order that must match the data source.
 * Strings read from a file are preceded by a ushort length. CMusicStage passes its own music ID to
 * its CMusicEX, which then reads only one more byte from the same stream. CStudioBGInfo and
 * CStudioThemeBGInfo both carry a background ID field, and CStuidoThemeGroupInfo carries a group
 * action ID alongside the same ID and theme fields.
 */
using System;
using System.Collections.Generic;

public class CModelInfo
{
    public byte m_nModelID;
    public string m_strModelName = "a";
    public string m_strChooseMusicIcon = "a";
    public bool Load(ref XQFileStream file)
    {
        file.ReadByte(ref m_nModelID);

        UInt16 len = 0;
        file.ReadUShort(ref len);
        file.ReadString(ref m_strModelName, len);
        // A one-character result is replaced with string.Empty: a stored "a" comes back empty,
        // while "ab" is kept. The icon string below gets the same treatment.
        if (m_strModelName.Length == 1)
        {
            m_strModelName = string.Empty;
        }
        file.ReadUShort(ref len);
        file.ReadString(ref m_strChooseMusicIcon, len);
        if (m_strChooseMusicIcon.Length == 1)
        {
            m_strChooseMusicIcon = string.Empty;
        }
        return true;
    }
}
#region 音乐系统
public class CMusicBoard
{
    /// <summary>
    /// New takes precedence over Hot, so with both flags set this returns New; with neither set it
    /// returns None.
    /// </summary>
    public SongBoard Board
    {
        get
        {
            if (m_bNew)
                return SongBoard.New;
            if (m_bHot)
                return SongBoard.Hot;
            return SongBoard.None;
        }
    }

    public UInt16 m_nMusicID = 0;
    private bool m_bNew = false;
    private bool m_bHot = false;

    /// <summary>
    /// Reads a ushort ID, then the new and hot flags as two bools, in that order.
    /// </summary>
    public void Load(NetReadBuffer DataIn)
    {
        m_nMusicID=DataIn.GetUShort();
        m_bNew = DataIn.GetBool();
        m_bHot = DataIn.GetBool();
    }
}

public class GuideMusicInfo
{
    public byte m_Mode = 0;
    public List<UInt16> m_ListSongID = new List<ushort>();

    /// <summary>
    /// Reads a mode byte, then a ushort count followed by that many ushort song IDs. IDs are
    /// appended, so loading twice into one object accumulates both lists.
    /// </summary>
    public void Load(NetReadBuffer DataIn)
    {
        m_Mode = DataIn.GetByte();
        UInt16 count = DataIn.GetUShort();
        for (int i = 0; i < count;i++ )
        {
            UInt16 ID = DataIn.GetUShort();
            m_ListSongID.Add(ID);
        }
    }
}
public class CMusicEX
{
    public System.UInt16 m_nMusicID = 0;
    public System.Byte m_nStar = 0;

    /// <summary>
    /// The music ID comes from the caller, not the stream; only the star byte is read from the
    /// file.
    /// </summary>
    public bool Load(ushort musicID, ref XQFileStream file)
    {
        m_nMusicID = musicID;
        file.ReadByte(ref m_nStar);

        return true;
    }
}
public class CMusicStage
{
    public System.UInt16 m_nMusicID = 0;
    public System.Byte m_nModeID = 0;
    public System.Byte m_nLevel = 0;

    public CMusicEX m_InfoEX = new CMusicEX();
    /// <summary>
    /// Reads the music ID, mode and level, then hands the same stream to m_InfoEX, which reads the
    /// next byte; its result becomes this method's result.
    /// </summary>
    public bool Load(ref XQFileStream file)
    {
        file.ReadUShort(ref m_nMusicID);
        file.ReadByte(ref m_nModeID);
        file.ReadByte(ref m_nLevel);
        return m_InfoEX.Load(m_nMusicID, ref file);
    }
}
#endregion

public class CStudioBGInfo
{
    public UInt32 m_nBGID;

    public string m_strName = "a";
    public string m_strTexture = "a";
    public UInt16 m_nRequiredItemType;
    public UInt16 m_nRequiredItemCount;

    /// <summary>
    /// Layout: uint ID, two ushort-length-prefixed strings for name and texture, then the required
    /// item type and count as ushorts.
    /// </summary>
    public bool Load(ref XQFileStream file)
    {
        file.ReadUInt(ref m_nBGID);

        UInt16 len = 0;
        file.ReadUShort(ref len);
        file.ReadString(ref m_strName, len);
        file.ReadUShort(ref len);
        file.ReadString(ref m_strTexture, len);

        file.ReadUShort(ref m_nRequiredItemType);
        file.ReadUShort(ref m_nRequiredItemCount);

        return true;
    }

    public override string ToString()
    {
        return String.Format("m_nBGID: {0},Name: {1},Texture: {2}",m_nBGID,m_strName,m_strTexture);
    }
}

public class CStudioThemeBGInfo
{
    public UInt32 m_nID;

    public byte m_bThemeID;

    public UInt32 m_nBGID;

    /// <summary>
    /// Fixed nine-byte record: uint ID, theme byte, uint background ID.
    /// </summary>
    public bool Load(ref XQFileStream file)
    {
        file.ReadUInt(ref m_nID);
        file.ReadByte(ref m_bThemeID);
        file.ReadUInt(ref m_nBGID);

        return true;
    }

    public override string ToString()
    {
        return String.Format("ID: {0},ThemeID: {1},BGID: {2}", m_nID, m_bThemeID, m_nBGID);
    }
}

public class CStudioSingleActionInfo
{
    /* 单个动作信息 */
    public UInt32 m_ID;
    public string m_Name = string.Empty;
    public string m_AnimationName = string.Empty;

    /// <summary>
    /// Both strings are read with ReadString2 rather than ReadString, which the background and
    /// model records use, so the reader must match how this file stores its strings.
    /// </summary>
    public bool Load(ref XQFileStream file)
    {
        file.ReadUInt(ref m_ID);
        UInt16 length = 0;
        file.ReadUShort(ref length);
        file.ReadString2(ref m_Name, length);
        file.ReadUShort(ref length);
        file.ReadString2(ref m_AnimationName, length);

        return true;
    }
}

public class CStudioGroupActionInfo
{
    /* 组合动作信息 */
    public UInt32 m_ID;
    public ushort m_nConsumeItemID;
    public ushort m_nConsumeItemCount;
    public string m_Pos1Ani = string.Empty;
    public string m_Pos2Ani = string.Empty;
    public string m_Pos3Ani = string.Empty;
    public string m_Pos4Ani = string.Empty;
    public string m_Icon = string.Empty;
    public string m_Atlas = string.Empty;

    /// <summary>
    /// The six length-prefixed strings (four position animations, icon, atlas) are read before the
    /// consume item ID and count, even though those fields are declared first. The file layout
    /// follows the read order, not the declaration order.
    /// </summary>
    public bool Load(ref XQFileStream file)
    {
        file.ReadUInt(ref m_ID);
        UInt16 length = 0;
        file.ReadUShort(ref length);
        file.ReadString2(ref m_Pos1Ani, length);
        file.ReadUShort(ref length);
        file.ReadString2(ref m_Pos2Ani, length);
        file.ReadUShort(ref length);
        file.ReadString2(ref m_Pos3Ani, length);
        file.ReadUShort(ref length);
        file.ReadString2(ref m_Pos4Ani, length);
        file.ReadUShort(ref length);
        file.ReadString2(ref m_Icon, length);
        file.ReadUShort(ref length);
        file.ReadString2(ref m_Atlas, length);
        file.ReadUShort(ref m_nConsumeItemID);
        file.ReadUShort(ref m_nConsumeItemCount);
        return true;
    }
}

public class CStuidoThemeGroupInfo
{
    public UInt32 m_ID;

    public byte m_ThemeID;

    public UInt32 m_GroupActionID;

    /// <summary>
    /// Same uint, byte, uint layout as CStudioThemeBGInfo, but the second uint holds a group action
    /// ID.
    /// </summary>
    public bool Load(ref XQFileStream file)
    {
        file.ReadUInt(ref m_ID);
        file.ReadByte(ref m_ThemeID);
        file.ReadUInt(ref m_GroupActionID);

        return true;
    }
}
