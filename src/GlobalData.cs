/*
 * Holds network message data and effect bookkeeping. The decode methods read fields from a
 * NetReadBuffer in a fixed wire order, so each one must read exactly the fields, widths and order
 * the sender wrote. MailInfo extends MailBaseInfo: it decodes the base header first, then the body
 * and attached items, all from the same buffer. MailItem can also write itself back with a
 * matching encode. The effect and world-return classes have no decoding and only hold values that
 * other code assigns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One reward entry as it arrives from the network, filled only by doDecode.
/// </summary>
public class RewardItemElem
{
    public UInt16 m_nItemID;
    public UInt16 m_nCount;
    public Int32 m_nMatune;

    public RewardItemElem()
    {

    }
    /// <summary>
    /// Reads item id, count, then a signed 32-bit value, in that order. There is no null check, so
    /// a null buffer throws NullReferenceException.
    /// </summary>
    public void doDecode(NetReadBuffer DataIn)
    {
        m_nItemID = DataIn.GetUShort();
        m_nCount = DataIn.GetUShort();
        m_nMatune = DataIn.GetInt();
    }
}
public class CGameSettingData
{
    public Dictionary<byte, int> m_SomePlayerSetting = new Dictionary<byte, int>();
    public CGameSettingData()
    { }
    /// <summary>
    /// Clears the map, then reads a 16-bit count followed by that many byte-key/int-value pairs. A
    /// repeated key overwrites the earlier value, so the last pair wins. For example, count 2 with
    /// pairs (3,10) and (3,20) leaves {3:20}. A count of 0 leaves the map empty.
    /// </summary>
    public void doDecode(NetReadBuffer DataIn)
    {
        m_SomePlayerSetting.Clear();
        UInt16 clean_count = DataIn.GetUShort();
        for (int i = 0; i<clean_count; i++)
        {
            byte okey = DataIn.GetByte();
            int oValue = DataIn.GetInt();
            if (!m_SomePlayerSetting.ContainsKey(okey))
            {
                m_SomePlayerSetting.Add(okey, oValue);
            }
            else
            {
                m_SomePlayerSetting[okey] = oValue;
            }
        }
    }
}
/// <summary>
/// Has no decoder, so every field keeps its default (0, false or empty string) until other code
/// assigns it.
/// </summary>
public class BackToWorldData
{
    public UInt32       m_nRoleID = 0;
    public bool         m_bIsVIP = false;
    public UInt16       m_nVIPLevel = 0;
    public String       m_strTips = String.Empty;
    public String       m_strRoleName = String.Empty;

    public BackToWorldData()
    { }
}
//----------- 由effect构成的东西．ui people scene music etc．
public class EffectBase
{
	public EffectPart AttachPart;
	public GameObject EffectMain;
	public GameObject EffectAux;
	public string EffectName = string.Empty;
	public EffectBase()
	{ }
}
public class EffectElem:EffectBase
{
    public UInt16       GeneID;
    public int          EffectID;
    public int          EffectPriority;

    public EffectElem()
    { }
};

public class EffectElemTuanhui:EffectBase
{
	public UInt16 		nEffectId;
	public Transform 	tf;
	public Vector3		Pos = Vector3.zero;

	public EffectElemTuanhui()
    { }
}
public class MailItem
{
    public UInt16 m_nType;
    public UInt16 m_nCount;
    public Int32 m_nValiodTime;
    public byte m_nState;
    
    public MailItem()
    { }
   
    /// <summary>
    /// Writes the same four fields in the same order and widths that doDecode reads, so encoding
    /// then decoding restores them. A null buffer returns false and writes nothing.
    /// </summary>
    public bool doEncode(NetWriteBuffer DataOut)
    {
        if (DataOut != null)
        {
            DataOut.PutUShort(m_nType);
            DataOut.PutUShort(m_nCount);
            DataOut.PutInt(m_nValiodTime);
            DataOut.PutByte(m_nState);
            return true;
        }
        return false;
    }
   
    /// <summary>
    /// A null buffer returns false and leaves the fields unchanged.
    /// </summary>
    public bool doDecode(NetReadBuffer DataIn)
    {
        if (DataIn != null)
        {
            m_nType = DataIn.GetUShort();
            m_nCount = DataIn.GetUShort();
            m_nValiodTime = DataIn.GetInt();
            m_nState = DataIn.GetByte();
            return true;
        }
        return false;
    }
}
public class MailBaseInfo
{
    public Int64 m_nMailID;
    public String m_strSenderName = String.Empty;
    public String m_strTitle = String.Empty;
    public UInt32 m_nSendTime;
    public UInt32 m_nExpTime;
    public byte m_bRead;
    public byte m_nHasItem;
    public UInt32 m_nMoney;
    public UInt32 m_nSenderID;

    public MailBaseInfo()
    { }

    /// <summary>
    /// Follows the wire order, not the declaration order: money is read before expiry time.
    /// Reordering these reads would shift every later field. m_nHasItem decides whether MailInfo
    /// reads an item block afterwards.
    /// </summary>
    public virtual bool doDecode(NetReadBuffer DataIn)
    {
        if (DataIn != null)
        {
            m_nMailID = DataIn.GetInt64();
            m_strSenderName = DataIn.GetPerfixString();
            m_strTitle = DataIn.GetPerfixString();
            m_nSendTime = DataIn.GetUInt();
            m_bRead = DataIn.GetByte();
            m_nHasItem = DataIn.GetByte();
            m_nMoney = DataIn.GetUInt();
            m_nExpTime = DataIn.GetUInt();
            m_nSenderID = DataIn.GetUInt();
            return true;
        }
        return false;
    }
}

public class MailInfo:MailBaseInfo
{
    public String m_strContent = String.Empty;
    public XQHashtable m_mapItems = new XQHashtable();

    public MailInfo()
    { }

    /// <summary>
    /// Reads the base header first, then the content string. An item block follows only when the
    /// header's m_nHasItem is non-zero: a 16-bit count, then that many MailItem records read
    /// straight from the same buffer.
    /// </summary>
    public override bool doDecode(NetReadBuffer DataIn)
    {
        if (!base.doDecode(DataIn)) return false;
        if (DataIn != null)
        {
            m_strContent = DataIn.GetPerfixString();
            if (m_nHasItem > 0)
            {
                UInt16 count = DataIn.GetUShort();
                if (count > 0)
                {
                    for (UInt16 i = 0; i < count; ++i)
                    {
                        MailItem item = new MailItem();
                        if (item != null)
                        {
                            item.doDecode(DataIn);
                            // Items with type 0 are still decoded, which keeps the buffer position
                            // correct for any later reads, but they are not stored. Every other
                            // item is keyed by its type.
                            if (item.m_nType > 0)
                            {
                                m_mapItems.Add(item.m_nType, item);
                            }
                        }
                    }
                }
            }   
            return true;
        }
        return false;
    }
}
