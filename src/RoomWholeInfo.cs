/*
 * Decodes a whole room from a NetReadBuffer in one fixed order: the room fields, the two
 * position-state blobs, then a ushort count followed by that many dancers, and again for the
 * audience. Each player is read with RoomPlayerInfo.doDecode, the normal layout, never the lantern
 * one. The player lists are only ever appended to, so decoding twice into the same object doubles
 * them.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Full state of a dance room: the room, the chosen music, the open or closed state of each
/// dancer and audience position, then the dancers and the audience.
/// </summary>
public class RoomWholeInfo
{
    public uint m_nRoomID;
    public string m_strRoomName = string.Empty;
    public string m_strRoomPwd = string.Empty;
    public bool m_bHasPwd;
    public byte m_nRoomType;
    public byte m_nRoomColor;
    public byte m_nScene;
    public short m_nMusic;
    public byte m_nMode;
    public byte m_nLevel;
    public byte m_nTeamMode;
    public byte[] m_szDancerPosState;
    public byte[] m_szAudiencePosState;
    /// <summary>
    /// Dancers and audience keep the order the server sends them in. A count of 0 leaves a list
    /// empty.
    /// </summary>
    public List<RoomPlayerInfo> m_lstDancer = new List<RoomPlayerInfo>();
    public List<RoomPlayerInfo> m_lstAudience = new List<RoomPlayerInfo>();

    public void doDecode(NetReadBuffer DataIn)
    {
        m_nRoomID = DataIn.GetUInt();
        m_strRoomName = DataIn.GetPerfixString();
        m_strRoomPwd = DataIn.GetPerfixString();
        m_bHasPwd = DataIn.GetBool();
        m_nRoomType = DataIn.GetByte();
        m_nRoomColor = DataIn.GetByte();
        m_nScene = DataIn.GetByte();
        m_nMusic = DataIn.GetShort();
        m_nMode = DataIn.GetByte();
        m_nLevel = DataIn.GetByte();
        m_nTeamMode = DataIn.GetByte();
        m_szDancerPosState = DataIn.GetFixLenBytes();
        m_szAudiencePosState = DataIn.GetFixLenBytes();
        // The same count variable is reused for the audience count read after the dancer loop, so
        // each loop must finish before the next read.
        ushort count = DataIn.GetUShort();
        for (int i = 0; i < count; i++)
        {
            RoomPlayerInfo player = new RoomPlayerInfo();
            player.doDecode(DataIn);
            m_lstDancer.Add(player);
        }
        count = DataIn.GetUShort();
        for (int i = 0; i < count; i++)
        {
            RoomPlayerInfo player = new RoomPlayerInfo();
            player.doDecode(DataIn);
            m_lstAudience.Add(player);
        }
    }
}
