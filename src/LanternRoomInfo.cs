/*
 * Decodes a room's settings followed by a counted list of dancers, each read with
 * RoomPlayerInfo.doDecode_Lantern. m_RoomType starts at 7 until decoding overwrites it.
 */
using System;
using System.Collections.Generic;

public class LanternRoomInfo
{
    public byte m_RoomType = 7;
    public byte m_SceneID;
    public Int16 m_SongID;
    public byte m_Mode;
    public byte m_Level;
    public byte m_SelfRoomType;
    public byte m_DanceModeType;
    public bool m_IsHost;

    public List<RoomPlayerInfo> m_Dancer = new List<RoomPlayerInfo>();

    public void doDecode(NetReadBuffer DataIn)
    {
        m_RoomType = DataIn.GetByte();
        m_SceneID = DataIn.GetByte();
        m_SongID = DataIn.GetShort();// 歌曲ID
        m_Mode = DataIn.GetByte();// 模式
        m_Level = DataIn.GetByte();// 等级
        m_SelfRoomType = DataIn.GetByte();// 房间类型，DanceRoomType
        // The host flag comes before the dance mode byte in the stream. Swapping these reads would
        // shift every field after them.
        m_IsHost = DataIn.GetBool();
        m_DanceModeType = DataIn.GetByte();
        UInt16 uiDancerNum = DataIn.GetUShort();// 舞者数量
        for (int num = 0; num < uiDancerNum; ++num)
        {
            RoomPlayerInfo player = new RoomPlayerInfo();
            player.doDecode_Lantern(DataIn);
            m_Dancer.Add(player);
        }
    }
}
