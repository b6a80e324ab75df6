/*
 * Decodes one room player from a NetReadBuffer in a fixed field order and turns it into a
 * BriefAttr. There are two layouts, normal and lantern, which differ only in their middle fields.
 * Both end with the same two length-prefixed byte blobs, which become separate read buffers for
 * later decoding. The lantern layout never writes the team color or the dance group fields, so
 * they keep the values they already had, which are the defaults on a new object.
 */
using System;

/// <summary>
/// One player of a dance room as the server sends it. The item and gene blobs stay null when the
/// server sends none.
/// </summary>
public class RoomPlayerInfo
{
    public uint m_nRoleID;
    public string m_strRoleName = string.Empty;
    public bool m_bIsHost;
    public byte m_nRoleType;
    public byte m_nRolePos;
    public byte m_nRoleState;
    public byte m_nRoleTeamColor;
    public byte m_nSex;
    public byte m_nSkin;
    public string m_strDanceGroupName = string.Empty;
    public byte m_nDanceGroupPos;
    public ushort m_nDanceGroupBadge;
    public ushort m_nDanceGroupEffect;
    public bool m_bIsVIP;
    public ushort m_nVIPLevel;
    public bool m_bIsBoss;
    public NetReadBuffer m_ItemPacket;
    public NetReadBuffer m_GenePacket;

    /// <summary>
    /// The buffer carries no field tags, so these reads must stay in exactly this order and width;
    /// one added, dropped or moved read shifts every field after it.
    /// </summary>
    public void doDecode(NetReadBuffer DataIn)
    {
        m_nRoleID = DataIn.GetUInt();
        m_strRoleName = DataIn.GetPerfixString();
        m_bIsHost = DataIn.GetBool();
        m_nRoleType = DataIn.GetByte();
        m_nRolePos = DataIn.GetByte();
        m_nRoleState = DataIn.GetByte();
        m_nRoleTeamColor = DataIn.GetByte();
        m_nSex = DataIn.GetByte();
        m_nSkin = DataIn.GetByte();
        m_strDanceGroupName = DataIn.GetPerfixString();
        m_nDanceGroupPos = DataIn.GetByte();
        m_nDanceGroupBadge = DataIn.GetUShort();
        m_nDanceGroupEffect = DataIn.GetUShort();
        m_bIsVIP = DataIn.GetBool();
        m_nVIPLevel = DataIn.GetUShort();
        DecodePackets(DataIn);
    }

    /// <summary>
    /// Lantern dancers have no team and no dance group, but carry the boss flag.
    /// </summary>
    public void doDecode_Lantern(NetReadBuffer DataIn)
    {
        m_nRoleID = DataIn.GetUInt();
        m_strRoleName = DataIn.GetPerfixString();
        m_bIsHost = DataIn.GetBool();
        m_nRoleType = DataIn.GetByte();
        m_nRolePos = DataIn.GetByte();
        m_nRoleState = DataIn.GetByte();
        m_nSex = DataIn.GetByte();
        m_nSkin = DataIn.GetByte();
        m_bIsVIP = DataIn.GetBool();
        m_nVIPLevel = DataIn.GetUShort();
        // The boss flag comes after the VIP level and before the blobs, and only in this layout,
        // so doDecode never sets m_bIsBoss.
        m_bIsBoss = DataIn.GetBool();
        DecodePackets(DataIn);
    }

    private void DecodePackets(NetReadBuffer DataIn)
    {
        // The item blob is read first, then the gene blob. A null result leaves the field as it
        // was, so on a reused object an earlier blob is not cleared.
        byte[] item = DataIn.GetFixLenBytes();
        if (item != null)
        {
            m_ItemPacket = new NetReadBuffer(item);
        }
        byte[] gene = DataIn.GetFixLenBytes();
        if (gene != null)
        {
            m_GenePacket = new NetReadBuffer(gene);
        }
    }

    public BriefAttr GetBriefAttr()
    {
        BriefAttr attr = new BriefAttr();
        attr.m_nRoleID = m_nRoleID;
        attr.m_strRoleName = m_strRoleName;
        // Only the byte equal to Sex_Type.Male gives a boy; every other value counts as a girl.
        attr.m_bIsBoy = m_nSex == (byte)Sex_Type.Male;
        attr.m_nSkinColor = m_nSkin;
        attr.m_strDanceGroup = m_strDanceGroupName;
        attr.m_nDanceGroupPos = m_nDanceGroupPos;
        // The ushort badge and effect ids are cut to their low byte, so for example 300 becomes
        // 44.
        attr.m_nBadgeId = (byte)m_nDanceGroupBadge;
        attr.m_nEffectId = (byte)m_nDanceGroupEffect;
        attr.m_bIsVIP = m_bIsVIP;
        attr.m_nVIPLevel = m_nVIPLevel;
        return attr;
    }
}
