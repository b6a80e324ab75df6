/*
 * Plain data classes for wedding rooms, each decoding itself from a NetReadBuffer by reading
 * fields in the exact order the server writes them, so reordering a read shifts every field after
 * it. The brief info describes a room in a list, and the whole info describes a joined room with
 * its guests. Each guest is decoded as a WeddingRoomPlayer, which can be turned into a BriefAttr
 * so the general player code can use it.
 */
using System.Collections.Generic;
using UnityEngine;

//分场景信息
public class WeddingRoomSceneInfo
{
    public byte m_nWeddingType = 0;
    public string m_strWeddingIcon = string.Empty;
    public string m_strWeddingName = string.Empty;
    public string m_strRoomName = string.Empty;
}

//婚礼简要信息
public class WeddingRoomBriefInfo
{
    public uint m_nRoomID = 0;
    public string m_strRoomName = string.Empty;
    public bool m_bHasPwd = false;
    public byte m_nWeddingType = 0;
    /// <summary>
    /// Fixed at 8 entries; DoDecode reads exactly this many bytes, so the array length is part of
    /// the wire format.
    /// </summary>
    public byte[] m_szPlayerSex = new byte[8];
    public uint m_nGroomID = 0;
    public string m_strGroomName = string.Empty;
    public uint m_nBrideID = 0;
    public string m_strBrideName = string.Empty;

    public void DoDecode(NetReadBuffer DataIn)
    {
        m_nRoomID = DataIn.GetUInt();
        m_strRoomName = DataIn.GetPerfixString();
        m_bHasPwd = DataIn.GetBool();
        m_nWeddingType = DataIn.GetByte();
        for (int i = 0; i < m_szPlayerSex.Length; i++)
        {
            m_szPlayerSex[i] = DataIn.GetByte();
        }
        m_nGroomID = DataIn.GetUInt();
        m_strGroomName = DataIn.GetPerfixString();
        m_nBrideID = DataIn.GetUInt();
        m_strBrideName = DataIn.GetPerfixString();
    }
}

//婚礼完整信息
public class WeddingRoomWholeInfo
{
    public uint m_nRoomID = 0;
    public string m_strRoomName = string.Empty;
    public uint m_nGroomID = 0;
    public uint m_nBrideID = 0;
    public bool m_bHasPwd = false;
    public string m_strRoomPwd = string.Empty;
    public bool m_bIsHost = false;
    public byte m_nWeddingType = 0;
    public float m_nWeddingTimeRemain = 0.0f;
    public List<WeddingRoomPlayer> m_GuestList = new List<WeddingRoomPlayer>();

    public void DoDecode(NetReadBuffer DataIn)
    {
        m_nRoomID = DataIn.GetUInt();
        m_strRoomName = DataIn.GetPerfixString();
        m_nGroomID = DataIn.GetUInt();
        m_nBrideID = DataIn.GetUInt();
        m_bHasPwd = DataIn.GetBool();
        m_strRoomPwd = DataIn.GetPerfixString();
        m_bIsHost = DataIn.GetBool();
        m_nWeddingType = DataIn.GetByte();
        // The remaining time arrives as an unsigned integer and is kept as a float.
        uint time = DataIn.GetUInt();
        m_nWeddingTimeRemain = (float)time;

        // Guests are appended without clearing the list, so decoding the same instance a second
        // time would keep the first set of guests as well.
        ushort nPlayerCount = DataIn.GetUShort();
        for (int i = 0; i < nPlayerCount; i++)
        {
            WeddingRoomPlayer player = new WeddingRoomPlayer();
            player.DoDecode(DataIn);
            m_GuestList.Add(player);
        }
    }
}

//单个玩家信息
public class WeddingRoomPlayer
{
    public uint m_RoleId = 0;
    public string m_RoleName = string.Empty;
    public byte m_RoleSex = 0;
    public byte m_RoleSkin = 0;
    public string m_DanceGroupName = string.Empty;
    public byte m_DanceGroupPos = 0;
    public ushort m_nDnaceGroupBadge = 0;
    public ushort m_nDanceGroupEffect = 0;
    public bool m_IsHost = false;
    public byte m_PlayerType = 0;
    public bool m_bIsVIP = false;
    public ushort m_nVIPLevel = 0;
    public byte m_nMoveType = 0;
    public float m_fOrient = 0.0f;
    public float m_fPosX = 0.0f;
    public float m_fPosY = 0.0f;
    public float m_fPosZ = 0.0f;
    public NetReadBuffer m_ItemPacket = null;
    public NetReadBuffer m_GenePacket = null;
    public NewPlayer m_Player = null;

    public void DoDecode(NetReadBuffer DataIn)
    {
        m_RoleId = DataIn.GetUInt();
        m_RoleName = DataIn.GetPerfixString();
        m_RoleSex = DataIn.GetByte();
        m_RoleSkin = DataIn.GetByte();
        m_DanceGroupName = DataIn.GetPerfixString();
        m_DanceGroupPos = DataIn.GetByte();
        m_nDnaceGroupBadge = DataIn.GetUShort();
        m_nDanceGroupEffect = DataIn.GetUShort();
        m_IsHost = DataIn.GetBool();
        m_PlayerType = DataIn.GetByte();
        m_bIsVIP = DataIn.GetBool();
        m_nVIPLevel = DataIn.GetUShort();
        m_nMoveType = DataIn.GetByte();
        m_fOrient = DataIn.GetFloat();
        m_fPosX = DataIn.GetFloat();
        m_fPosY = DataIn.GetFloat();
        m_fPosZ = DataIn.GetFloat();

        // The item and gene blocks are wrapped in their own buffers for later decoding; if
        // GetFixLenBytes returns null, the packet field stays null.
        byte[] item = DataIn.GetFixLenBytes();
        if (item != null)
            m_ItemPacket = new NetReadBuffer(item);
        byte[] gene = DataIn.GetFixLenBytes();
        if (gene != null)
            m_GenePacket = new NetReadBuffer(gene);
    }

    //将WeddingRoom中的玩家数据转换原BriefAttr数据，这样可以重用Player部分的代码
    public BriefAttr GetBriefAttr()
    {
        BriefAttr brief = new BriefAttr();
        brief.m_nRoleID = m_RoleId;
        brief.m_strRoleName = m_RoleName;
        // A sex value of 1 means boy; any other value maps to girl.
        brief.m_bIsBoy = (m_RoleSex == 1) ? true : false;
        brief.m_nSkinColor = m_RoleSkin;
        brief.m_strDanceGroup = m_DanceGroupName;
        brief.m_nDanceGroupPos = m_DanceGroupPos;
        // Badge and effect IDs are narrowed to a byte, so values above 255 wrap; for example, 300
        // becomes 44.
        brief.m_nBadgeId = (byte)m_nDnaceGroupBadge;
        brief.m_nEffectId = (byte)m_nDanceGroupEffect;
        brief.m_bIsVIP = m_bIsVIP;
        brief.m_nVIPLevel = m_nVIPLevel;
        // Position, orientation, move type, the host flag and the item and gene packets are not
        // carried into the BriefAttr.
        return brief;
    }
}
