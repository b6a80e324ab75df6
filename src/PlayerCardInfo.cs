/*
 * Holds the data for a player's profile card: identity, level and appearance, VIP status, online
 * line and room, dance group, partner details, and lists of achievements, equipment and wishes.
 * Items and genes are kept as NetReadBuffer objects rather than parsed fields. This class has no
 * decoding method, so its fields are filled by whoever builds it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerCardInfo
{
    public UInt32 m_nRoleID;
    public string m_strName;
    public Byte m_nSex;
    public Byte m_bSkin;
    public UInt16 m_nLev;
    public UInt32 m_nExp;
    public string m_strBirthDay;
    public Byte m_nConstellation;
    public string m_strSign;
    public UInt32 m_nRenQi;
    public UInt16 m_nTitle;
    public UInt32 m_nSocial;
    public Byte m_bVip;
    public Byte m_nVipLev;

    public UInt32 m_nIntegral;
    public UInt32 m_nMoney;
    public Int32 m_nLineId;
    public string m_strLineName;
    public UInt16 m_nRoomId;
    public Byte m_nState;
    public UInt32 m_nDanceGroupId;
    public String m_strDanceGroup;

    public UInt32 m_nCoupleRoleId;							// 伴侣的角色ID
    public string m_strCoupleRoleName;						// 伴侣的名字
    public UInt32 m_nCoupleDate;							// 结为伴侣的日期
    public UInt32 m_nWeddingDate;							// 举办婚礼的日期

    public List<UInt32> m_ListAch = new List<uint>();
    public List<UInt16> m_ListEquip = new List<UInt16>();
    public List<UInt16> m_ListDesire = new List<ushort>();
    /// <summary>
    /// These buffers stay undecoded here, so whoever reads them must know their layout.
    /// </summary>
    public NetReadBuffer m_ItemPacket;
    public NetReadBuffer m_GenePacket;

}
